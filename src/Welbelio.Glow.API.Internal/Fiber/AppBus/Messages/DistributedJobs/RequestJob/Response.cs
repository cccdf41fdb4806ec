/*
 * Reply to a job request, holding a success flag and the job description handed out.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SDK.Fiber.FiberMsg
    {
        [Key(0)]
        public bool IsSuccess { get; set; }
        [Key(1)]
        public AppJobDesc Job { get; set; }
    }
}
