/*
 * Request message for adding a job to a named queue within an app scope. MessagePack writes it as
 * an array ordered by the Key numbers.
 */
using MessagePack;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SDK.Fiber.FiberMsg
    {
        [Key(0)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Queue { get; set; }
        [Key(1)]
        public SDK.GlowAppScope Scope { get; set; }
        [Key(2)]
        public AppJobDesc Job { get; set; }
        /// <summary>
        /// A null RunAt leaves the run time unset, while a value carries its own UTC offset.
        /// </summary>
        [Key(3)]
        public DateTimeOffset? RunAt { get; set; }
    }
}
