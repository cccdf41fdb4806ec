/*
 * Management command for a single job chosen by Guid, carrying an action plus a bool and a long
 * argument.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob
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
        public Guid JobId { get; set; }
        [Key(3)]
        public Actions Action { get; set; }
        [Key(4)]
        public bool ActionData_Bool { get; set; }
        [Key(5)]
        public long ActionData_Long { get; set; }

        /// <summary>
        /// Implicit numbering gives Delete 1, Cancel 2 and ReRun 3, while None is 0, the value an
        /// unset Action takes. Reordering the members changes what a sent number means.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum Actions
        {
            None = 0,
            Delete,
            Cancel,
            ReRun,
        }
    }
}
