/*
 * Asks for a job from a queue and scope for a given deployment id, packed as a positional
 * MessagePack array.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SDK.Fiber.FiberMsg
    {
        [Key(0)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Queue { get; set; }
        [Key(1)]
        public GlowAppScope Scope { get; set; }
        [Key(2)]
        public long DeploymentId { get; set; }
    }
}
