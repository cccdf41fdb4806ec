/*
 * Reply to a count request, holding a success flag and the 64-bit count, written as a MessagePack
 * map with string keys.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.CountJobs
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SDK.Fiber.FiberMsg
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("Count")]
        public long Count { get; set; }
    }
}
