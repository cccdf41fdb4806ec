/*
 * Reply to a lock request, holding a success flag, a message and whether the lock was taken. It
 * can be sent through MessagePack or through the IFastMessage path.
 */
using MessagePack;
using Welbelio.SPChannel;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SDK.Fiber.FiberMsg, IFastMessage
    {
        [Key(0)]
        public bool IsSuccess { get; set; }
        [Key(1)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Message { get; set; }
        [Key(2)]
        public bool LockAcquired { get; set; }

        [IgnoreMember]
        int IFastMessage.Length
        {
            // Length is one byte for each bool plus the counted UTF-8 bytes of Message, so a
            // message counted at 10 bytes reports 12.
            get
            {
                return
                    1 + //IsSuccess
                    Message.CountStringWritingUTF8Bytes() + //Message
                    1 //LockAcquired
                    ;
            }
        }

        /// <summary>
        /// The buffer carries no field tags, so Pack must write the fields in exactly the order
        /// UnPack reads them.
        /// </summary>
        public void Pack(ref int offset, Span<byte> buffer)
        {
            buffer.WriteBoolean(ref offset, this.IsSuccess);
            buffer.WriteStringUTF8(ref offset, this.Message);
            buffer.WriteBoolean(ref offset, this.LockAcquired);
        }

        public void UnPack(ref int offset, ReadOnlySpan<byte> buffer)
        {
            this.IsSuccess = buffer.ReadBoolean(ref offset);
            this.Message = buffer.ReadStringUTF8(ref offset);
            this.LockAcquired = buffer.ReadBoolean(ref offset);
        }
    }
}
