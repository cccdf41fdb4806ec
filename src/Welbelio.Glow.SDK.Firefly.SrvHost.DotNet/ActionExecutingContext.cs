/*
 * Gives action filters the current action context and the arguments the action will be called
 * with.
 */
using System.Collections.Generic;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    internal sealed class ActionExecutingContext : IActionFilterContext
    {
        public IActionContext ActionContext { get; internal set; }
        public IDictionary<string, object> ActionArguments { get; internal set; }
    }
}
