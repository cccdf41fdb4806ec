/*
 * Starts the service host. Main times startup, runs FireflyProgram's pre-initialization, builds
 * the host with the orbital core services factory, resolves the fiber hub and manager up front,
 * post-initializes, and then registers modules through a context that holds the service provider,
 * a new ActionRegistry and the configuration. One StartupLifetime instance is passed into
 * host-builder creation and post-initialization, marked complete once modules are registered, and
 * disposed after host.Run returns. Nested classes hold per-module action statistics and per-client
 * runner state, reachable from a process-wide concurrent map keyed by string.
 */
using MessagePack;
using MessagePack.Formatters;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Firefly.Annotations;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.MessagePackResolvers;
using Welbelio.VFSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Text.Json;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    using Welbelio.Glow.API.Internal;
    using Welbelio.Glow.SDK;
    using Welbelio.Glow.SDK.AspAdapter;
    using Welbelio.Glow.SDK.Firefly.Abstractions;
    using Welbelio.Glow.SDK.Firefly.AspHost;
    using Welbelio.Glow.SDK.Firefly.SrvHost;
    using Welbelio.Glow.SDK.Fiber;
    using Welbelio.Glow.SDK.Fiber.Abstractions;
    using Welbelio.Glow.SDK.ModelValidation;
    using Welbelio.Glow.SDK.Photons.Abstractions;
    using Welbelio.SPChannel;
    using Welbelio.SPChannel.Abstractions;
    using Polly;
    using System.Buffers;
    using System.Buffers.Binary;
    using System.Diagnostics;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using Walrus = Welbelio.Glow.SDK.Firefly.SrvHost.Walrus;

    [HideApiDocumentation]
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Started before any host work, so the printed figure covers pre-initialization,
            // building, post-initialization and module registration, but not the run itself.
            var sw = Stopwatch.StartNew();
            // The using declaration disposes it only when Main exits, which is after host.Run has
            // returned.
            using var lt = new StartupLifetime();
            FireflyProgram.PreInitializeHost(args);
            var builder = FireflyProgram.InitializeHostBuilder(args, lt);
            builder.builder.UseOrbitalCoreServicesFactory();

            var host = builder.builder.Build();

            // These discarded lookups force both services to be constructed before
            // PostInitializeHost; GetRequiredService throws if either is not registered, which
            // ends startup at this point.
            _ = host.Services.GetRequiredService<IFiberHub>();
            _ = host.Services.GetRequiredService<IFiberManager>();
            FireflyProgram.PostInitializeHost(host, lt);

            var cfg = (IConfiguration?)builder.configuration;
            var registerContext = new FireflyModuleRegisterContext(host.Services, new ActionRegistry(), cfg);
            // Registration comes after PostInitializeHost and before Complete, so modules are
            // registered against the fully built provider.
            FireflyProgram.RegisterModules(registerContext);

            lt.Complete();
            Console.WriteLine("Startup completed in {0} ms", sw.ElapsedMilliseconds);

            // Blocks until the host shuts down.
            host.Run();
        }

        sealed class StartupLifetime : IDisposable
        {
            public void Dispose()
            {
            }

            public void Complete()
            {

            }
        }
        class ActionInfo
        {
            public string ClientId = null!;
            public string Action = null!;
            public int Count = 0;
            public int Failures = 0;

            public double Duration = 0;
            public double LastDuration = 0;
        }
        class ModuleInfo
        {
            /// <summary>
            /// A ConcurrentDictionary allows entries to be added and read from several threads
            /// without external locks.
            /// </summary>
            public ConcurrentDictionary<string, ActionInfo> ActionStatistics = new ConcurrentDictionary<string, ActionInfo>();
        }
        class OperationRuntimeInfo
        {
            public bool IsActive = false;
            public DateTime? LastPingedOn = null;
            public Walrus.ConnectionManager.RunningLoginData LoginData;
        }
        class RemoteClientRegistrations
        {
            public IChannel Channel;
            public ConcurrentDictionary<string, OperationRuntimeInfo> Runners = new ConcurrentDictionary<string, OperationRuntimeInfo>();
        }
        /// <summary>
        /// Static, so one map is shared by the whole process and keeps its entries for the process
        /// lifetime.
        /// </summary>
        readonly static ConcurrentDictionary<string, ModuleInfo> s_handledRequestsByModuleMap = new ConcurrentDictionary<string, ModuleInfo>();
    }
}
