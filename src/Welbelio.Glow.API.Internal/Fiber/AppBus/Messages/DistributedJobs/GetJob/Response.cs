/*
 * Reply to a get request, holding a success flag and the job description, written as a MessagePack
 * map with string keys.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJob
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SDK.Fiber.FiberMsg
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("Job")]
        public AppJobDesc Job { get; set; }
    }
}
