/*
 * Reply to a lock refresh, holding a success flag, a message and a list of validity entries.
 * Unlike the lock messages, it only implements MessagePack serialization and not IFastMessage.
 */
using MessagePack;
using Welbelio.SPChannel;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SDK.Fiber.FiberMsg
    {
        [Key(0)]
        public bool IsSuccess { get; set; }
        [Key(1)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Message { get; set; }
        [Key(2)]
        public List<RefreshResponse> RefreshResponses { get; set; }

        /// <summary>
        /// Each entry holds only an IsValid flag.
        /// </summary>
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class RefreshResponse
        {
            [Key(0)]
            public bool IsValid { get; set; }
        }
    }
}
