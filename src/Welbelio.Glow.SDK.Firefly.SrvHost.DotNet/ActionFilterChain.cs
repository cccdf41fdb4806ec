/*
 * Runs a list of action filters in order and then the action itself through the tail delegate,
 * which receives the stored module info, action info and parameters. _RunAsync starts at index 0,
 * and each filter moves the shared index forward by calling InvokeNextAsync. Once the index
 * reaches the end of the list, the tail runs. A null filter entry ends the chain with a null
 * result, and so does a missing tail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    public sealed class ActionFilterChain : IActionFilterChain
    {
        private readonly IActionFilterContext context;
        private readonly List<IActionFilter> chain;

        int current;

        readonly Func<Program.ModuleInfo, Program.ActionInfo, IActionContext, Dictionary<string, object>, ValueTask<object>> tail;

        readonly Program.ModuleInfo tail_moduleInfo;
        readonly Program.ActionInfo tail_ActionInfo;
        readonly Dictionary<string, object> tail_methodParams;


        internal ActionFilterChain(IActionFilterContext context, List<IActionFilter> Chain, Func<Program.ModuleInfo, Program.ActionInfo, IActionContext, Dictionary<string, object>, ValueTask<object>> tail, Program.ModuleInfo tail_moduleInfo, Program.ActionInfo tail_ActionInfo, Dictionary<string, object> tail_methodParams)
        {
            chain = Chain;
            this.context = context;
            current = 0;
            this.tail = tail;
            this.tail_moduleInfo = tail_moduleInfo;
            this.tail_ActionInfo = tail_ActionInfo;
            this.tail_methodParams = tail_methodParams;
        }

        /// <summary>
        /// For example, with two filters, _RunAsync calls filter 0, whose InvokeNextAsync moves to
        /// 1 and calls filter 1. That filter's call moves to 2, which is not below Count, so the
        /// tail runs. A filter that never calls InvokeNextAsync stops the chain there.
        /// </summary>
        internal ValueTask<object> _RunAsync() // called by apphost
        {
            current = 0;

            if ((chain == null || chain.Count <= 0))
            {
                if (tail != null)
                    return tail(tail_moduleInfo, tail_ActionInfo, context.ActionContext, tail_methodParams);

                return new(null);
            }

            return chain[0]?.InvokeAsync(this, context) ?? new(null);
        }

        public ValueTask<object> InvokeNextAsync()
        {
            // Each call moves the index forward by one, so calling this twice from one filter
            // skips the next filter.
            int c = Interlocked.Increment(ref current);

            if ((chain == null || c >= chain.Count))
            {
                if (tail != null)
                    return tail(tail_moduleInfo, tail_ActionInfo, context.ActionContext, tail_methodParams);

                return new(null);
            }

            return chain[c]?.InvokeAsync(this, context) ?? new(null);
        }
    }
}
