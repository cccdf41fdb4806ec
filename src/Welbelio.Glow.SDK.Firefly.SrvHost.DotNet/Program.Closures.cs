/*
 * Gives Program small helper classes whose methods read their inputs from instance fields or from
 * Program's shared static state. StaticCallbacks turns stopped Activity objects into records on
 * the current FireflyLogger context, tests module and IncludeModuleAttribute types, and drives
 * background worker lifecycle calls through serviceLifetime. Its other methods snapshot and reset
 * per-endpoint metrics into ServicePing module descriptors, and freeze or dispose queue consumers
 * while swallowing their exceptions. The remaining classes each hold a few fields for one job:
 * passing a request to OnRx, cancelling a token source, creating and starting the system and
 * service fibers, matching a build, and loading a service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Welbelio;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Firefly;
using ServicePing = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    [HideApiDocumentation]
    public static partial class Program
    {
        [Serializable]
        private sealed partial class StaticCallbacks
        {
            /// <summary>
            /// Does nothing when there is no current logger context. If the stopped activity is the
            /// context's trace activity, only its events are merged into ctx.Events. Any other
            /// activity becomes one ActivityInfo, carrying its own events, that is appended to
            /// ctx.Activities.
            /// </summary>
            internal void OnActivityStopped(Activity activity)
            {
                var ctx = FireflyLogger.GetCurrentContext() ?? null;
                if (ctx is null) return;
                // The lazy list creation below also happens inside the lock, so two activities
                // stopping together on one context cannot each create a list and lose the other's
                // entries.
                lock (ctx) // Use a lock to ensure thread safety while modifying the context
                {
                    // This is a reference comparison, so the trace activity itself is never added
                    // to ctx.Activities.
                    if (activity == ctx.TraceActivity)
                    {
                        // Copy trace activity's events to current activity.
                        if (activity.Events?.Any() is true)
                        {
                            // The list is only created once there is at least one event, so
                            // ctx.Events stays null for a context whose trace activity had no
                            // events.
                            ctx.Events ??= new System.Collections.Generic.List<FireflyLoggerContext.EventInfo>();
                            foreach (var ev in activity.Events)
                            {
                                // Every copied event is recorded at LogLevel.Trace, and Tags is
                                // left null rather than set to an empty dictionary when the event
                                // has no tags.
                                ctx.Events!.Add(new FireflyLoggerContext.EventInfo()
                                {
                                    Name = ev.Name,
                                    TimestampTicks = ev.Timestamp.Ticks,
                                    Type = LogLevel.Trace,
                                    Tags = ev.Tags?.Any() is true ? ev.Tags.ToDictionaryEx() : null!
                                });
                            }
                        }
                    }
                    else
                    {
                        // Created on the first non-trace activity, so Activities stays null until
                        // one stops.
                        ctx.Activities ??= new System.Collections.Generic.List<FireflyLoggerContext.ActivityInfo>();
                        // Name prefers DisplayName and falls back to OperationName, the timestamp
                        // is the UTC start time in ticks, and Duration is read now that the
                        // activity has stopped.
                        var a = new FireflyLoggerContext.ActivityInfo()
                        {
                            Name = activity.DisplayName ?? activity.OperationName,
                            TimestampTicks = activity.StartTimeUtc.Ticks,
                            Duration = activity.Duration,
                            Tags = activity.TagObjects?.Any() is true ? activity.TagObjects.ToDictionaryEx() : null!
                        };
                        // Shortens the ASP.NET Core hosting request activity name, so
                        // "Microsoft.AspNetCore.Hosting.HttpRequestIn" is stored as
                        // "HttpRequestIn" while every other name is kept as is.
                        if (a.Name == "Microsoft.AspNetCore.Hosting.HttpRequestIn") a.Name = "HttpRequestIn";

                        // Unlike the trace-activity branch, these events go onto the ActivityInfo
                        // itself, not onto ctx.Events.
                        if (activity.Events?.Any() is true)
                        {
                            a.Events ??= new System.Collections.Generic.List<FireflyLoggerContext.EventInfo>();
                            foreach (var ev in activity.Events)
                            {
                                a.Events!.Add(new FireflyLoggerContext.EventInfo()
                                {
                                    Name = ev.Name,
                                    TimestampTicks = ev.Timestamp.Ticks,
                                    Type = LogLevel.Trace,
                                    Tags = ev.Tags?.Any() is true ? ev.Tags.ToDictionaryEx() : null!
                                });
                            }
                        }
                        // Added only after it is fully filled, so entries appear in the order the
                        // activities stopped.
                        ctx.Activities.Add(a);
                    }
                }
            }
            /// <summary>
            /// A null name becomes "unknown", and the parent context comes from the photon id's
            /// trace-parent header. The result is null when TraceActivitySource is null.
            /// </summary>
            internal Activity? StartTraceActivity(string name, ActivityKind kind, PhotonId photonId)
            {
                return TraceActivitySource?.StartActivity(name ?? "unknown", kind, photonId.ToTraceParentHeader());
            }
            /// <summary>
            /// True only for non-abstract classes assignable to FireflyModule; IsModuleClass below
            /// applies the same test.
            /// </summary>
            internal bool IsModuleType(Type t)
            {
                return t.IsClass && !t.IsAbstract && typeof(FireflyModule).IsAssignableFrom(t);
            }
            internal bool IsModuleClass(Type t)
            {
                return t.IsClass && !t.IsAbstract && typeof(FireflyModule).IsAssignableFrom(t);
            }
            internal Type GetAttributeType(Attribute a)
            {
                return a.GetType();
            }
            /// <summary>
            /// Matches any constructed IncludeModuleAttribute&lt;T&gt;. The IsGenericType check
            /// runs first because GetGenericTypeDefinition throws on a non-generic type.
            /// </summary>
            internal bool IsIncludeModuleAttributeType(Type a)
            {
                return a.IsGenericType && typeof(IncludeModuleAttribute<>) == a.GetGenericTypeDefinition();
            }
            internal Type GetIncludeAttributeType(Attribute a)
            {
                return a.GetType();
            }
            internal bool IsIncludeModuleType(Type a)
            {
                return a.IsGenericType && typeof(IncludeModuleAttribute<>) == a.GetGenericTypeDefinition();
            }
            /// <summary>
            /// Expects a constructed generic type such as IncludeModuleAttribute&lt;X&gt; and
            /// returns X; a type with no generic arguments would fail on the index.
            /// </summary>
            internal Type GetIncludedModuleType(Type a)
            {
                return a.GenericTypeArguments[0];
            }
            internal void StopApplication()
            {
                serviceLifetime.StopApplication();
            }
            /// <summary>
            /// The startup hooks receive ApplicationStopping, so they can observe cancellation once
            /// shutdown begins. The stopping hooks further down pass CancellationToken.None
            /// instead, and __StopAsync takes no token.
            /// </summary>
            internal Task InitializeWorker(FireflyBackgroundWorker worker)
            {
                return worker.__InitializeAsync(serviceLifetime.ApplicationStopping);
            }
            internal Task OnWorkerStarting(FireflyBackgroundWorker worker)
            {
                return worker.OnStartingAsync(serviceLifetime.ApplicationStopping);
            }
            internal Task StartWorker(FireflyBackgroundWorker worker)
            {
                return worker.__StartAsync(serviceLifetime.ApplicationStopping);
            }
            /// <summary>
            /// Guards GetMiddleware, which dereferences _Middleware with the null-forgiving
            /// operator.
            /// </summary>
            internal bool HasMiddleware(GlowApplication app)
            {
                return app._Middleware is not null;
            }
            internal IEnumerable<MiddlewareDescriptor> GetMiddleware(GlowApplication app)
            {
                return app._Middleware!;
            }
            /// <summary>
            /// True only when ApiTypes exists and holds at least one type; GetApiTypes relies on
            /// this check having passed.
            /// </summary>
            internal bool HasApiTypes(KeyValuePair<string, ModuleInfo> kv)
            {
                return kv.Value.ApiTypes is not null && kv.Value.ApiTypes!.Count > 0;
            }
            internal List<Type> GetApiTypes(KeyValuePair<string, ModuleInfo> kv)
            {
                return kv.Value.ApiTypes!;
            }
            internal void CollectGarbage(Task a)
            {
                try
                {
                    // Forces a blocking, compacting collection of every generation. Aggressive
                    // mode demands both of those flags, and any exception is ignored.
                    GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true);
                }
                catch { }
            }
            /// <summary>
            /// Only endpoints with metrics data are reported. Each counter is read and reset
            /// atomically, so a ping covers the increments since the previous call. For example, a
            /// request counter of 7 is sent as 7 and left at 0, and increments racing with the
            /// exchange count toward the next ping. Missing percentiles fall back to their default
            /// value.
            /// </summary>
            internal ServicePing.Request.ModuleDescriptor CreateModuleDescriptor(ModuleInfo m)
            {
                var r = new ServicePing.Request.ModuleDescriptor() { 
                    Name = m.Name,
                    Actions = m.Endpoints.Values.Where(a => a.HasMetricsData).Select(a => new ServicePing.Request.ModuleDescriptor.ActionDescriptor()
                    {
                        Name= a.Name,
                        RequestCount = Interlocked.Exchange(ref a.Metrics_RequestCounter, 0),
                        RequestDuration = a.Metrics_RequestDuration.GetPercentiles1().GetValueOrDefault(),
                        ResponseStatusCodes_000 = Interlocked.Exchange(ref a.Metrics_ResponseStatusCodes_000, 0),
                        ResponseStatusCodes_2xx = Interlocked.Exchange(ref a.Metrics_ResponseStatusCodes_2xx, 0),
                        ResponseStatusCodes_4xx = Interlocked.Exchange(ref a.Metrics_ResponseStatusCodes_4xx, 0),
                        ResponseStatusCodes_5xx = Interlocked.Exchange(ref a.Metrics_ResponseStatusCodes_5xx, 0),
                        DBQueryDuration = a.Metrics_DBQueryDuration.GetPercentiles1().GetValueOrDefault()
                    }).ToListOrNull()
                };
                return r;
            }
            internal async Task FreezeConsumer(IQueueConsumer c)
            {
                // Exceptions are swallowed so a consumer that fails to freeze does not fault the
                // caller awaiting this task.
                try { await c.Freeze(); } catch { }
            }
            internal Task OnWorkerStopping(FireflyBackgroundWorker worker)
            {
                return worker.OnStoppingAsync(System.Threading.CancellationToken.None);
            }
            internal Task StopWorker(FireflyBackgroundWorker worker)
            {
                return worker.__StopAsync();
            }
            internal Task OnWorkerStopped(FireflyBackgroundWorker worker)
            {
                return worker.OnStoppedAsync(System.Threading.CancellationToken.None);
            }
            internal async Task DisposeConsumer(IQueueConsumer c)
            {
                // Disposal errors are swallowed in the same way, letting the caller continue with
                // the remaining consumers.
                try { await c.DisposeAsyncSafe(); } catch { }
            }
        }

        /// <summary>
        /// Passes the stored request and token to OnRx, with default values for its first and last
        /// arguments.
        /// </summary>
        private sealed class RxClosure
        {
            public PhotonInteropRequest fiberReq;
            public CancellationToken cancellationToken;

            internal Task<FiberMsg> InvokeOnRx()
            {
                return OnRx(default!, fiberReq, cancellationToken, default!);
            }
        }

        /// <summary>
        /// Reuses the request and token of the outer RxClosure and adds the inline handler context
        /// as OnRx's last argument.
        /// </summary>
        private sealed class InlineRxClosure
        {
            public InlineFiberHandlerContext inlineHandlerCtx;
            public RxClosure outer;

            internal Task<FiberMsg> InvokeOnRx()
            {
                return OnRx(default!, outer.fiberReq, outer.cancellationToken, inlineHandlerCtx);
            }
        }

        private sealed class CancelClosure
        {
            public CancellationTokenSource cts;

            /// <summary>
            /// Cancel failures are ignored; for example, a source that was already disposed throws
            /// ObjectDisposedException.
            /// </summary>
            internal void Cancel()
            {
                try { cts.Cancel(); } catch { }
            }
        }

        private sealed class FiberStartClosure
        {
            /// <summary>
            /// Forwarded unchanged as IsP2PEnabled, so null is passed through as null.
            /// </summary>
            public bool? enableP2P;

            /// <summary>
            /// Under debugging with a tunnel connection, a new system fiber over the tunnel
            /// replaces any existing one and is not started here. Otherwise the fiber, named
            /// "Glow.System" with id 0, is authenticated from Registry.Configs, optionally given
            /// the docker-bridge host and then started.
            /// </summary>
            internal async Task StartSystemFiberAsync()
            {
                if (IsDebugging && DebugTunnelConnection is not null)
                {
                    Registry.SystemFiberMQ = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber("Glow.System", 0, Registry.FiberProtocol, Registry.EntityId, Registry.EntityType, Program.DebugTunnelConnection);
                }
                else
                {
                    // Otherwise an existing system fiber is reused and only a missing one is
                    // created, fenced to the quantum space id.
                    Registry.SystemFiberMQ ??= new Welbelio.Glow.Fiber.Kaleidoscope.Fiber("Glow.System", 0, Registry.FiberProtocol, Registry.EntityId, Registry.EntityType, Registry.Configs.KaleidoscopeConnectionString,
                        AuthKeyId: Registry.Configs.EntityAuthKeyId,
                        AuthKey: Registry.Configs.EntityAuthSignature,
                        ServerPublicKey: Registry.Configs.ServerPublicKey!,
                        ServerPublicKeySalt: Registry.Configs.ServerPublicKeySalt!,
                        loglevel: LogLevel.Warning,
                        IsP2PEnabled: enableP2P,
                        QuantumSpaceFence: Program.QuantumSpaceId,
                        ServiceName: Program.ServiceName);

                    // If docker-bridge is enabled, add the dockerbridge host as an extra host for this fiber.
                    if (Program.arg_UseDockerBridge) Registry.SystemFiberMQ?.ExtraHosts?.Add(("welbelio.glow.dockerbridge.localhost", 15010));

                    // Start is bounded by TimeoutAfter with TimespanEx.Seconds_10, and it also
                    // runs when an existing fiber was kept rather than created.
                    await Registry.SystemFiberMQ.StartAsync().TimeoutAfter(TimespanEx.Seconds_10);
                }

                // The error is traced before throwing, so startup aborts with the failure
                // recorded.
                if (Registry.SystemFiberMQ is null) { DebugEx.TraceError("*** ERROR : Could not create system fiber."); throw new System.Exception("Could not create system fiber."); }
            }

            /// <summary>
            /// Follows the same debug and normal paths as the system fiber, but the fiber is named
            /// by QuantumSpace and uses QuantumSpaceId instead of 0, and it is stored in
            /// Registry.FiberMQ.
            /// </summary>
            internal async Task StartServiceFiberAsync()
            {
                if (IsDebugging && DebugTunnelConnection is not null)
                {
                    Registry.FiberMQ = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber(Program.QuantumSpace!, Program.QuantumSpaceId, Registry.FiberProtocol, Registry.EntityId, Registry.EntityType, Program.DebugTunnelConnection);
                }
                else
                {
                    Registry.FiberMQ ??= new Welbelio.Glow.Fiber.Kaleidoscope.Fiber(Program.QuantumSpace!, Program.QuantumSpaceId, Registry.FiberProtocol, Registry.EntityId, Registry.EntityType, Registry.Configs.KaleidoscopeConnectionString,
                       AuthKeyId: Registry.Configs.EntityAuthKeyId,
                       AuthKey: Registry.Configs.EntityAuthSignature,
                       ServerPublicKey: Registry.Configs.ServerPublicKey!,
                       ServerPublicKeySalt: Registry.Configs.ServerPublicKeySalt!,
                       loglevel: LogLevel.Warning,
                       IsP2PEnabled: enableP2P,
                       QuantumSpaceFence: Program.QuantumSpaceId,
                       ServiceName: Program.ServiceName);

                    // If docker-bridge is enabled, add the dockerbridge host as an extra host for this fiber.
                    if (Program.arg_UseDockerBridge) Registry.FiberMQ?.ExtraHosts?.Add(("welbelio.glow.dockerbridge.localhost", 15010));

                    await Registry.FiberMQ.StartAsync().TimeoutAfter(TimespanEx.Seconds_10);
                }

                if (Registry.FiberMQ is null) { DebugEx.TraceError("*** ERROR : Could not create fiber."); throw new System.Exception("Could not create fiber."); }
            }
        }

        /// <summary>
        /// Holds one build value so that MatchesBuild can serve as a predicate; a descriptor
        /// matches only when its Build equals the stored value.
        /// </summary>
        private sealed class BuildFilterClosure
        {
            public Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds build;

            internal bool MatchesBuild(Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor b)
            {
                return b.Build == build;
            }
        }

        private sealed partial class LoadServiceClosure
        {
            public List<GlowApplication> allApps;

            public List<GlowApplication> allInteropApps;

            public Assembly asm;

            /// <summary>
            /// Maps each Type to the list of attributes gathered for it.
            /// </summary>
            public Dictionary<Type, List<Attribute>> serviceGroupedAttributes;
        }
    }
}
