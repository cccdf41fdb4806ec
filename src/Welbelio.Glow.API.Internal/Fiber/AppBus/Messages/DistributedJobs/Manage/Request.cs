/*
 * Queue-level management command carrying an action plus a bool and a long argument whose meaning
 * depends on that action.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage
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
        public Actions Action { get; set; }
        [Key(3)]
        public bool ActionData_Bool { get; set; }
        [Key(4)]
        public long ActionData_Long { get; set; }

        /// <summary>
        /// The values are implicit, so Enable is 1, Disable 2, Pause 3 and Continue 4. Inserting a
        /// member shifts every later number and changes what it means on the wire.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum Actions
        {
            None = 0,
            Enable,
            Disable,
            Pause,
            Continue
        }
    }
}
