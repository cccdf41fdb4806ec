/*
 * Request to take a named lock in a scope for an owner code, with an optional expiry. It can be
 * sent through MessagePack or through the IFastMessage path, and on that path Pack and UnPack must
 * handle the fields in the same order.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SDK.Fiber.FiberMsg, IFastMessage
    {
        [Key(0)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Name { get; set; }
        [Key(1)]
        public GlowAppScope Scope { get; set; }
        [Key(2)]
        public int OwnerCode { get; set; }
        [Key(3)]
        public TimeSpan? AbsoluteExpiration { get; set; }

        [IgnoreMember]
        int IFastMessage.Length
        {
            get
            {
                return
                    Name.CountStringWritingUTF8Bytes() + 1 + //NAme
                    4 + //OwnerCode
                    1 + 8 //AbsoluteExpiration
                    ;
            }
        }

        public void Pack(ref int offset, Span<byte> buffer)
        {
            buffer.WriteStringUTF8(ref offset, this.Name);
            // Scope is written as a single byte, so only values that fit in a byte survive the
            // round trip.
            buffer.WriteByte(ref offset, (byte)this.Scope);
            buffer.WriteInt32(ref offset, this.OwnerCode);
            buffer.WriteBoolean(ref offset, this.AbsoluteExpiration != null);
            if (this.AbsoluteExpiration != null)
                buffer.WriteInt64(ref offset, this.AbsoluteExpiration.Value.Ticks);
        }

        public void UnPack(ref int offset, ReadOnlySpan<byte> buffer)
        {
            this.Name = buffer.ReadStringUTF8(ref offset);
            this.Scope = (GlowAppScope)buffer.ReadByte(ref offset);
            this.OwnerCode = buffer.ReadInt32(ref offset);

            var _HasVal2 = buffer.ReadBoolean(ref offset);
            // The eight tick bytes are read only when the preceding flag was true, matching Pack's
            // conditional write.
            if (_HasVal2)
                this.AbsoluteExpiration = new TimeSpan(buffer.ReadInt64(ref offset));
        }
    }
}
