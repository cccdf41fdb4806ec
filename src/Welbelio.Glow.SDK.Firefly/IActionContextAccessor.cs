/*
 * Supplies the current action context per instance or statically through a registered callback.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly
{
    public interface IActionContextAccessor
    {
        /// <summary>
        /// While unset, GetContext returns null.
        /// </summary>
        protected internal static Func<IActionContext>? contextDetectorCB;

        public static IActionContext? GetContext()
            => contextDetectorCB?.Invoke();

        /// <summary>Current context for action being executed.</summary>
        public IActionContext? Context { get; }
    }

}
