/*
 * Reply to an add request, holding a success flag, a text message and the job's Guid. MessagePack
 * packs it as an array in Key order.
 */
using MessagePack;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add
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
        public Guid JobId { get; set; }
    }
}
