/*
 * Builds a per-request list of middleware instances from runtime descriptors and runs them one
 * after another, sharing one action context. Each middleware moves the run forward by calling
 * InvokeNextAsync, which advances a shared index until the list is exhausted and the tail delegate
 * (router and action) runs. Instances come from the descriptor when it carries one, otherwise they
 * are created through dependency injection and then wired. InvokeGlowApplicationAsync runs an
 * application's own chain in a nested instance with the same context and tail, and disposes it
 * afterwards. Disposal releases only instances this chain created, not those taken from
 * descriptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.Helpers;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    /// <summary>
    /// IMiddlewareChain implementation that runs an app-specific chain (if present) and then invokes Router->Action.
    /// </summary>
    public sealed class MiddlewareChain : IMiddlewareChain, IAsyncDisposable
    {
        /// <summary>
        /// Shared by every middleware and the tail; its Services provider is also used to construct
        /// middleware.
        /// </summary>
        private readonly IActionContext context;

        // Optional per-app chains (app -> middleware descriptors)
        private readonly IReadOnlyDictionary<IGlowApplication, List<Program.MiddlewareRuntimeDescriptor>>? appChains;
        /// <summary>
        /// Also consulted during disposal, to tell descriptor-owned instances apart from ones this
        /// chain created.
        /// </summary>
        private readonly List<Program.MiddlewareRuntimeDescriptor>? appChain;

        // tail delegate executed after all middleware (runs Router + Action)
        private readonly Func<IActionContext, ValueTask>? tail;

        /// <summary>
        /// Filled in descriptor order by the constructor; stays null when appChain is null or
        /// empty, which sends runs straight to the tail.
        /// </summary>
        internal List<(IMiddleware Instance, IReadOnlyList<IMiddlewareMetadata> Metadata)>? chain;
        /// <summary>
        /// Index of the middleware now running. With two entries, the first InvokeNextAsync moves 0
        /// to 1 and runs the second; the next moves to 2, which is not below Count, so the tail
        /// runs.
        /// </summary>
        private int current;

        internal MiddlewareChain(IActionContext context, IReadOnlyDictionary<IGlowApplication, List<Program.MiddlewareRuntimeDescriptor>>? appChains, List<Program.MiddlewareRuntimeDescriptor>? appChain, Func<IActionContext, ValueTask>? tail)
        {
            this.appChains = appChains;
            this.appChain = appChain;
            this.context = context;
            current = 0;
            this.tail = tail;

            // Building here means a construction or wiring failure surfaces from the constructor,
            // before anything runs.
            buildAppScopedChain();
        }

        private void buildAppScopedChain()
        {
            if(appChain != null)
            {
                foreach (var mw in appChain)
                {
                    try
                    {
                        IMiddleware? instance;
                        // A descriptor-supplied instance is reused across chains, which is why
                        // DisposeAsync skips it.
                        if (mw.Instance != null)
                        {
                            instance = mw.Instance;
                        }
                        else if (mw.HasOptions)
                        {
                            // Options is handed in as an extra constructor argument; the remaining
                            // parameters are resolved from context.Services.
                            instance = ActivatorUtilities.CreateInstance(context.Services, mw.Type, mw.Options!) as IMiddleware;
                        }
                        else
                        {
                            instance = ActivatorUtilities.CreateInstance(context.Services, mw.Type) as IMiddleware;
                        }
                        // Wiring runs for reused and newly created instances alike.
                        Wiring.SetupWiring(instance, mw.Type, context.Services);
                        if (chain == null)
                            chain = new List<(IMiddleware Instance, IReadOnlyList<IMiddlewareMetadata> Metadata)>();
                        chain.Add((instance, mw.Metadata));
                    }
                    catch (Exception ex)
                    {
                        // A middleware that fails to construct or wire is logged and the error is
                        // rethrown, so the chain does not run without it.
                        context?.Logger?.LogError(ex, "Could not instantiate middleware of type {Type}", mw.Type);
                        throw;
                    }
                }
            }
        }

        internal ValueTask _RunAsync()
        {
            // Resetting makes the first InvokeNextAsync target index 1, even if this chain ran
            // before.
            current = 0;
            if (chain is { Count: > 0 })
            {
                var current = chain[0];
                // A null Instance completes at once, so neither later middleware nor the tail
                // runs.
                return current.Instance?.InvokeAsync(this, context, current.Metadata) ?? ValueTask.CompletedTask;
            }
            // no middleware; invoke tail directly
            if (tail is not null)
                return tail(context);
            return ValueTask.CompletedTask;
        }

        public ValueTask InvokeNextAsync()
        {
            // Incremented before the lookup because current still points at the middleware making
            // this call.
            current++;

            if (chain == null || current >= chain.Count)
            {
                if (tail is not null)
                    return tail(context);
                return ValueTask.CompletedTask;
            }

            var next = chain[current];
            return next.Instance?.InvokeAsync(this, context, next.Metadata) ?? ValueTask.CompletedTask;
        }

        public ValueTask InvokeGlowApplicationAsync(IGlowApplication? app)
        {
            // With no application or no per-app map, nothing runs, not even the tail.
            if (app is null || appChains is null) return ValueTask.CompletedTask;
            if (!appChains.TryGetValue(app, out var chain) || chain is null) return ValueTask.CompletedTask;

            // safe async local function — capture needed locals
            return RunnerAsync(context, app, appChains, chain, tail);

            // As a static local function it captures nothing; everything it needs arrives as
            // parameters.
            static async ValueTask RunnerAsync(IActionContext context, IGlowApplication app, IReadOnlyDictionary<IGlowApplication, List<Program.MiddlewareRuntimeDescriptor>> appChains, List<Program.MiddlewareRuntimeDescriptor> appChain, Func<IActionContext, ValueTask>? tail)
            {
                // The nested chain receives the same tail, so the router and action run after the
                // application's middleware.
                var newChain = new MiddlewareChain(context, appChains, appChain, tail);
                try
                {
                    await newChain._RunAsync().ConfigureAwait(false);
                }
                finally
                {
                    // Disposal sits in finally, so it happens even when the run throws.
                    await newChain.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// Disposes every instance the chain created, leaving a reused descriptor Instance alone, and
        /// prefers async disposal when both interfaces are implemented.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (chain is not null)
            {
                foreach (var item in chain)
                {
                    // Matching by reference against descriptor Instances leaves shared middleware
                    // alive for later requests.
                    if (appChain != null && appChain.Any(d => ReferenceEquals(d.Instance, item.Instance)))
                        continue;
                    if (item.Instance is IAsyncDisposable ad)
                        await ad.DisposeAsync();
                    else if (item.Instance is IDisposable d)
                        d.Dispose();
                }
            }
        }
    }
}
