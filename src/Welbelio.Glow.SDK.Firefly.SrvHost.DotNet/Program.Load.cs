// Loading the service: its assembly, service class, configuration, services (app services, model
// binders, formatters, validator), pipelines and modules, then the fiber consumers, workers and
// timers that keep it running. Also the parent-process and stdin monitors Main starts.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.SrvHost;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;
using FireflyFiberConstants = Welbelio.Glow.API.Internal.Fiber.Firefly.Constants;
using CommonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public static partial class Program
{
    private sealed partial class LoadServiceClosure
    {
        /// <summary>
        /// The root pipelines the service's Configure and ConfigureInterop build.
        /// </summary>
        public GlowApplication glowRootApp = new();
        public GlowApplication glowRootAppInterop = new();
    }

    /// <summary>The hologram build this host runs: its OS and architecture, else its OS's AnyCpu, else AnyCpu.</summary>
    static SDK.HologramDescriptors.ServiceBuildDescriptor? pickBuild(SDK.HologramDescriptors.HologramServiceDescriptor? service)
    {
        var os = OperatingSystem.IsWindows() ? "Win" : "Linux";
        var order = new List<SDK.HologramDescriptors.Firefly.ServiceBuilds>();
        if (Enum.TryParse<SDK.HologramDescriptors.Firefly.ServiceBuilds>(os + "_" + System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture, true, out var exact))
            order.Add(exact);
        order.Add(Enum.Parse<SDK.HologramDescriptors.Firefly.ServiceBuilds>(os + "_AnyCpu"));
        order.Add(SDK.HologramDescriptors.Firefly.ServiceBuilds.AnyCpu);
        foreach (var build in order)
        {
            var match = service?.Builds?.FirstOrDefault(new BuildFilterClosure { build = build }.MatchesBuild);
            if (match is not null)
                return match;
        }
        return null;
    }

    /// <summary>
    /// Loads and starts the service named on the command line. False when it cannot be loaded
    /// (the reason is logged); in file-sync-only mode it returns once the service files are
    /// loadable, without starting anything.
    /// </summary>
    internal static async Task<bool> LoadService()
    {
        var closure = new LoadServiceClosure();
        var callbacks = new StaticCallbacks();
        // the FireflySrv debugger sets the hologram's version, not the one read from the arguments
        if (IsDebugging && Hologram is not null)
            DeploymentVersion = Hologram.DeploymentVersion;

        // Files (Configs.SyncFiles, as Firefly runs it): the build of this platform is fetched from
        // Lighthouse into the service directory; files already there with the right size and hash stay.
        if (Registry.Configs?.SyncFiles == true && !IsDebugging)
        {
            var build = pickBuild(Hologram?.Services?.FirstOrDefault(s => string.Equals(s.Name, ServiceName, StringComparison.OrdinalIgnoreCase)));
            if (build is null)
            {
                sysLogger.LogError("No build of {service} for this platform in the hologram", ServiceName);
                return false;
            }
            await new FiberStartClosure().StartSystemFiberAsync();
            if (!await Welbelio.Glow.Base.Entities.Firefly.FileSyncTools.SyncFiles(Registry.SystemFiberMQ!, QuantumSpaceId, DeploymentId, ServiceName!, build.Build, build.Files ?? [], ServiceAssemblyDirectory!, CancellationToken.None))
            {
                sysLogger.LogError("File sync of {service} (build {build}) failed", ServiceName, build.Build);
                return false;
            }
        }

        // Assembly
        if (string.IsNullOrWhiteSpace(ServiceAssemblyFilePath) || !System.IO.File.Exists(ServiceAssemblyFilePath))
        {
            sysLogger.LogError("Service assembly not found: {path}", ServiceAssemblyFilePath);
            return false;
        }

        var serviceDir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(ServiceAssemblyFilePath))!;
        AssemblyLoadContext.Default.Resolving += (ctx, name) =>
        {
            var candidate = System.IO.Path.Combine(serviceDir, name.Name + ".dll");
            return System.IO.File.Exists(candidate) ? ctx.LoadFromAssemblyPath(candidate) : null;
        };
        closure.asm = AssemblyLoadContext.Default.LoadFromAssemblyPath(System.IO.Path.GetFullPath(ServiceAssemblyFilePath));
        serviceInfo.Assembly = closure.asm;
        serviceInfo.Assemblies.Add(closure.asm);
        serviceInfo.ServiceSchemaDescriptor = ServiceDescriptor!;
        serviceInfo.IsProduction = Hologram?.QuantumSpaceType != QuantumSpaceTypes.Development;

        var serviceMainType = closure.asm.GetTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(FireflyService).IsAssignableFrom(t));
        if (serviceMainType is null)
        {
            sysLogger.LogError("No FireflyService class found in {assembly}", closure.asm.FullName);
            return false;
        }

        if (arg_only_filesync)
            return true;

        serviceInfo.ServiceMainType = serviceMainType;
        var serviceMain = (FireflyService)Activator.CreateInstance(serviceMainType, nonPublic: true)!;
        serviceInfo.ServiceMain = serviceMain;
        serviceMain._State = FireflyServiceStates.Starting;
        serviceMain.DeploymentDirectoryPath = ServiceAssemblyDirectory!;
        serviceMain.DataPath = ServiceDatabaseDir!;
        // Data protection: the service's key ring in its own data folder, the space's in the folder
        // above it (Firefly's data/<space id>/), which every service of the space shares.
        var dataDir = System.IO.Path.GetFullPath(ServiceDatabaseDir!);
        serviceMain.ServiceDataProtectionProvider = serviceInfo.ServiceDataProtectionProvider =
            new DataProtectionProvider(System.IO.Path.Combine(dataDir, "DataProtection-Keys"), $"Glow:{QuantumSpaceId}:{ServiceName}");
        serviceMain.QuantumSpaceDataProtectionProvider = serviceInfo.QuantumSpaceDataProtectionProvider =
            new DataProtectionProvider(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(dataDir.TrimEnd(System.IO.Path.DirectorySeparatorChar))!, "DataProtection-Keys"), $"Glow:{QuantumSpaceId}");
        // What the service and its modules read of where they run (ServiceName, EnvironmentName, ...).
        var hostingEnv = new Microsoft.Extensions.Hosting.Internal.HostingEnvironment { EnvironmentName = getEnvironmentNameFromHologram(Hologram) ?? Environments.Production, ApplicationName = ServiceName!, ContentRootPath = serviceDir, ContentRootFileProvider = new Microsoft.Extensions.FileProviders.PhysicalFileProvider(serviceDir) };
        serviceMain.Info = new Firefly.Info.InfoContainer(
            new Firefly.Info.FireflyInfo(Registry.EntityId, Registry.VersionStr, IsDebugging),
            new Firefly.Info.QuantumSpaceInfo(QuantumSpace!, QuantumSpaceId, Hologram?.QuantumSpaceType ?? default, Hologram?.QuantumSpaceDataSeed),
            new Firefly.Info.HologramInfo(Hologram?.CompilerVersion!, Hologram?.CompileTimestamp ?? default),
            new Firefly.Info.ServiceInfo(ServiceName!, hostingEnv, null!, new Firefly.Info.GitInfo()),
            new Firefly.Info.GitInfo(),
            new Firefly.Info.DeploymentInfo(DeploymentId, DeploymentVersion, Hologram?.DeploymentTimestamp ?? default));
        serviceMain.__Initialize();

        // Fibers and logging
        var fiberStart = new FiberStartClosure();
        await fiberStart.StartSystemFiberAsync();
        await fiberStart.StartServiceFiberAsync();
        Registry.EntityLoggingService ??= new Welbelio.Glow.Base.Logging.EntityLoggingService(Registry.SystemFiberMQ, false);
        FireflyLoggerContext._StartActivity = callbacks.StartTraceActivity;
        ActivitySource.AddActivityListener(new ActivityListener
        {
            ShouldListenTo = _ => true,
            Sample = (ref ActivityCreationOptions<ActivityContext> _) => ActivitySamplingResult.AllData,
            ActivityStopped = callbacks.OnActivityStopped,
        });

        // Configuration
        var configBuilder = new ConfigurationBuilder();
        configBuilder.Add(new HologramConfigurationSource(ServiceDescriptor!));
        serviceMain.__ConfigurationBuilder(configBuilder);
        var configuration = configBuilder.Build();
        serviceInfo.Configurations = configuration;
        serviceMain.Configuration = configuration;
        flattenConfiguration(null!, configuration, serviceInfo.ConfigurationLookup, 0);

        var operationsDir = System.IO.Path.Combine(ServiceDatabaseDir ?? serviceDir, "operations");
        System.IO.Directory.CreateDirectory(operationsDir);
        dbOperations = new Welbelio.Tools.FolderBasedObjectStorage(operationsDir);

        // Services
        var services = new ServiceCollection();
        services.AddSingleton<IConfiguration>(configuration);
        services.AddLogging(lb =>
        {
            lb.ClearProviders();
            lb.AddProvider(new FireflyLoggerProvider());
            serviceMain.__ConfigureLogging(lb);
        });
        services.AddSingleton<IHostApplicationLifetime>(serviceLifetime);
        services.AddSingleton<FireflyService>(serviceMain);
        services.AddSingleton(serviceMainType, serviceMain);
        services.AddSingleton<IJsonSerializer, Welbelio.Glow.SDK.Serialization.Json.JsonSerializer>();
        services.AddSingleton<IMsgPackSerializer, Welbelio.Glow.SDK.Serialization.MsgPack.MsgPackSerializer>();
        services.AddSingleton<IActionContextAccessor, ActionContextAccessor>();
        services.AddScoped<IActionContext, ActionContext>();
        services.AddScoped<IModelValidator, ModelValidator>();
        services.AddSingleton<AppCacheService>();
        services.AddSingleton<IAppCacheService>(sp => sp.GetRequiredService<AppCacheService>());
        services.AddSingleton<AppFeatureFlagsService>();
        services.AddSingleton<IAppFeatureFlagsService>(sp => sp.GetRequiredService<AppFeatureFlagsService>());
        services.AddSingleton<AppMutexService>();
        services.AddSingleton<IAppMutexService>(sp => sp.GetRequiredService<AppMutexService>());
        services.AddSingleton<AppJobService>();
        services.AddSingleton<IAppJobService>(sp => sp.GetRequiredService<AppJobService>());
        services.AddSingleton<AppStateMachineService>();
        services.AddSingleton<IAppStateMachineService>(sp => sp.GetRequiredService<AppStateMachineService>());
        services.AddSingleton<IPushService, PushService>();
        services.AddSingleton<IServiceTagManager, ServiceTagManager>();
        services.AddSingleton<IIncidentReportService>(new IncidentReportService(Report));
        services.AddSingleton<IStickyOperationService>(new OperationService(Operations, StartOperationCB!));
        services.AddSingleton<IInteropService>(new InteropService(interop_CallAsync, interop_SendMessage));
        addModelBinders(services);
        FireflyExtensions.WebSocketConnectionFactory = (ctx, upgradeSocket, options) => new WebSocketConnection(ctx, async () => (await upgradeSocket())!, options);
        services.AddHealthChecks();
        await serviceMain.__ConfigureServices(services);

        var provider = serviceMain.__BuildServiceProvider(services);
        DepInj_ServiceProvider = provider;
        serviceMain.Services = provider;
        serviceInfo.HealthCheckService = provider.GetService<HealthCheckService>()!;
        AppCacheService = provider.GetRequiredService<AppCacheService>();
        AppFeatureFlagService = provider.GetRequiredService<AppFeatureFlagsService>();
        serviceMain.AppFeatureFlags = AppFeatureFlagService;
        serviceMain.ServiceTags = provider.GetRequiredService<IServiceTagManager>();
        AppFeatureFlagService.initFromServiceMain(serviceMainType, ServiceDescriptor, provider);
        sysLogger = provider.GetRequiredService<ILoggerFactory>().CreateLogger("Welbelio.Glow.Firefly.SrvHost");

        // Pipelines
        serviceMain.__Configure(closure.glowRootApp);
        serviceMain.__ConfigureInterop(closure.glowRootAppInterop);
        closure.allApps = collectApps(closure.glowRootApp);
        closure.allInteropApps = collectApps(closure.glowRootAppInterop);
        closure.serviceGroupedAttributes = serviceMainType.GetCustomAttributes(true).As<Attribute>()
            .Concat(closure.asm.GetCustomAttributes())
            .GroupBy(a => a.GetType()).ToDictionary(g => g.Key, g => g.ToList());
        serviceInfo.GlobalMiddleware = (buildModuleMiddlewares(closure.allApps, closure.serviceGroupedAttributes) ?? new()).ToFrozenEx();
        serviceInfo.GlobalInteropMiddleware = (buildModuleMiddlewares(closure.allInteropApps, closure.serviceGroupedAttributes) ?? new()).ToFrozenEx();
        serviceInfo.RootAppChain = serviceInfo.GlobalMiddleware.TryGetOrDefault(closure.glowRootApp);
        serviceInfo.RootAppInteropChain = serviceInfo.GlobalInteropMiddleware.TryGetOrDefault(closure.glowRootAppInterop);

        // Modules: every module class of the service assembly and the modules they include
        var moduleTypes = new HashSet<Type>(closure.asm.GetTypes().Where(callbacks.IsModuleType));
        foreach (var t in moduleTypes.ToList())
            foreach (var a in t.GetCustomAttributes(true).As<Attribute>().Select(callbacks.GetAttributeType).Where(callbacks.IsIncludeModuleType))
                moduleTypes.Add(callbacks.GetIncludedModuleType(a));
        foreach (var moduleType in moduleTypes)
            closure.LoadModule(moduleType);
        serviceInfo.Modules.Freeze();

        // Fiber consumers
        var fiber = Registry.FiberMQ!;
        var serviceExchange = Welbelio.Glow.API.Internal.Fiber.Firefly.NameConstructor.ExchangeName(ServiceName!);
        PersonalConsumer = fiber.RegisterConsumer(
            serviceExchange,
            Welbelio.Glow.API.Internal.Fiber.Firefly.NameConstructor.QueueName(serviceExchange, DeploymentVersion),
            [fiber.BuildRoutingKey(DeploymentVersion, CommonConstants.TopicSharedToken),
             fiber.BuildRoutingKey(DeploymentVersion, CommonConstants.TopicEntityIdToken, Registry.EntityID_ServiceHost_RoutingKey)],
            true, QueueTypes.AsyncQueue, rxRequest);

        var interopKeys = new List<string> { fiber.BuildRoutingKey(DeploymentVersion, CommonConstants.TopicEntityIdToken, Registry.EntityID_ServiceHost_RoutingKey) };
        foreach (var apiKey in InteropLookup.Keys)
        {
            var key = apiKey.StartsWith("api:", StringComparison.Ordinal) ? apiKey.Substring(4) : apiKey;
            interopKeys.Add(fiber.BuildRoutingKey(DeploymentVersion, CommonConstants.TopicSharedToken, key));
            interopKeys.Add(fiber.BuildRoutingKey(DeploymentVersion, CommonConstants.TopicBroadcastToken, key));
        }
        if (fiber.RegisterConsumer(FireflyFiberConstants.InteropExchangeName,
                Welbelio.Glow.API.Internal.Fiber.Firefly.NameConstructor.QueueName(FireflyFiberConstants.InteropExchangeName + "-" + ServiceName, DeploymentVersion),
                interopKeys.ToArray(), true, QueueTypes.AsyncQueue, rxRequest) is { } interopConsumer)
            s_ExternalConsumers.Add(interopConsumer);

        var systemFiber = Registry.SystemFiberMQ!;
        string[] entityKeys = [systemFiber.BuildRoutingKey(CommonConstants.TopicBroadcastToken, true),
                               systemFiber.BuildRoutingKey(CommonConstants.TopicBroadcastToken, Registry.EntityType, true),
                               systemFiber.BuildRoutingKey(CommonConstants.TopicEntityIdToken, Registry.EntityId, true),
                               systemFiber.BuildRoutingKey(CommonConstants.TopicEntityIdToken, Registry.EntityID_ServiceHost_RoutingKey, true)];
        // The service bus: Lighthouse addresses one service of an entity as (Firefly, entity id,
        // service) (CollectThreadStack) and all of them as (broadcast, Firefly) (ConnectivityInfo).
        if (systemFiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.ServiceBus.Constants.ExchangeName,
                $"{Welbelio.Glow.API.Internal.Fiber.ServiceBus.Constants.ExchangeName} => {Registry.EntityID_ServiceHost}",
                [.. entityKeys, systemFiber.BuildRoutingKey(Registry.EntityType, Registry.EntityId, ServiceName!, true)],
                false, QueueTypes.OrderedBroadcastQueue, ServiceBusHandlers.Bus.OnRx!) is { } entityConsumer)
            s_ExternalConsumers.Add(entityConsumer);
        if (systemFiber.RegisterConsumer(Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
                $"{Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName} => {Registry.EntityID_ServiceHost}", entityKeys,
                false, QueueTypes.AsyncQueue, AnnouncementBusHandlers.Bus.OnRx!) is { } announcementConsumer)
            s_ExternalConsumers.Add(announcementConsumer);

        // Start
        await _restoreOperations();
        await provider.GetRequiredService<AppJobService>().StartAsync();
        await provider.GetRequiredService<AppStateMachineService>().StartAsync();
        await serviceMain.__OnStartingAsync(serviceLifetime.ApplicationStopping);
        foreach (var hosted in provider.GetServices<IHostedService>())
        {
            serviceInfo.HostedServices.Add(hosted);
            await hosted.StartAsync(serviceLifetime.ApplicationStopping);
        }
        foreach (var worker in provider.GetServices<FireflyBackgroundWorker>())
        {
            serviceInfo.WorkerServices.Add(worker);
            await callbacks.InitializeWorker(worker);
            await callbacks.OnWorkerStarting(worker);
            await callbacks.StartWorker(worker);
        }
        await serviceMain.__OnStartAsync(serviceLifetime.ApplicationStopping);
        serviceMain._State = FireflyServiceStates.Running;
        try { serviceLifetime._ApplicationStarted.Cancel(); } catch { }
        await serviceMain.__OnStartedAsync(serviceLifetime.ApplicationStopping);

        operationTimeoutMonitor = new PeriodicWorker(operationTimeoutPeriodicWork, TimespanEx.FromSeconds(10));
        pingTimer = new Timer(static s => _ = __HandlePingTimer(s!), new object(), TimeSpan.Zero, (TimeSpan)Welbelio.Glow.API.Internal.Lighthouse.Constants.PingInterval);

        ConsoleWriteLine($"Service {ServiceName} started ({serviceInfo.Modules.Count} modules)");
        return true;
    }

    /// <summary>
    /// The queue consumers' callback for requests to this service.
    /// </summary>
    private static Task<FiberMsg> rxRequest(IFiber fiber, FiberMsg msg, CancellationToken cancellationToken, IHandlerContext ctx)
        => OnRx(fiber, msg, cancellationToken, ctx);

    /// <summary>
    /// The application and every branch its Map middleware built, depth first.
    /// </summary>
    private static List<GlowApplication> collectApps(GlowApplication root)
    {
        var apps = new List<GlowApplication>();
        var pending = new Stack<GlowApplication>();
        pending.Push(root);
        while (pending.Count > 0)
        {
            var app = pending.Pop();
            if (apps.Contains(app)) continue;
            apps.Add(app);
            foreach (var mw in app._Middleware)
                if (mw.Options is Welbelio.Glow.SDK.Firefly.Middleware.MapOptions { Branch: GlowApplication branch })
                    pending.Push(branch);
        }
        return apps;
    }

    /// <summary>
    /// The model binders and body formatters, registered for the parameter shapes GenericBinder
    /// and the action loader ask for.
    /// </summary>
    private static void addModelBinders(IServiceCollection services)
    {
        services.TryAddSingleton<IInputFormatterJsonSerializer, JsonInputFormatterSerializer>();
        services.TryAddSingleton<IOutputFormatterJsonSerializer, OutputFormatterJsonSerializer>();
        services.TryAddSingleton(typeof(IInputFormatter<>), typeof(InputFormatter<>));
        services.TryAddSingleton(typeof(IOutputFormatter<>), typeof(OutputFormatter<>));
        services.TryAddSingleton(typeof(IModelBinder<>), typeof(GenericBinder<>));
        services.TryAddSingleton(typeof(IJsonBinder<>), typeof(JsonBinder<>));
        services.TryAddSingleton(typeof(IModelBinderArray<>), typeof(ArrayBinder<>));
        services.TryAddSingleton(typeof(IModelBinderList<>), typeof(ListBinder<>));
        services.TryAddSingleton(typeof(IModelBinderSet<>), typeof(SetBinder<>));
        services.TryAddSingleton(typeof(IModelBinderCollection<>), typeof(CollectionBinder<>));
        services.TryAddSingleton(typeof(IModelBinderDictionary<>), typeof(DictionaryBinder<>));
        services.TryAddSingleton(typeof(IModelBinderEnum<>), typeof(EnumBinder<>));
        services.TryAddSingleton(typeof(IModelBinderNullable<>), typeof(NullableBinder<>));
        services.TryAddSingleton(typeof(IModelBinderFromServices<>), typeof(FromServicesBinder<>));
        services.TryAddSingleton(typeof(IModelBinderFromAppFeatureFlags<>), typeof(FromAppFeatureFlagsBinder<>));
        foreach (var binderType in typeof(ModelBinderBase<>).Assembly.GetTypes().Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(ModelBinderBase<>)))
            services.AddSingleton(typeof(IModelBinder<>).MakeGenericType(binderType.BaseType!.GenericTypeArguments[0]), binderType);
    }

    /// <summary>
    /// Watches the parent (Firefly) process: when it exits, the service shuts down with
    /// Parent_Exited.
    /// </summary>
    private static async Task ParentProcessMonitor()
    {
        while (!IsShuttingDown)
        {
            try
            {
                if (ParentProcess is null || ParentProcess.HasExited)
                {
                    ConsoleWriteLine("Parent process exited, shutting down");
                    ProcessExitCode = SrvHostExitCodes.Parent_Exited;
                    appHost?.StopAsync();
                    return;
                }
            }
            catch { }
            await Task.Delay(1000);
        }
    }

    /// <summary>
    /// Reads stdin lines (-stdin): "exit", "quit" or "stop" shut the service down; the end of the
    /// input does too.
    /// </summary>
    private static void StdInMonitor()
    {
        try
        {
            string? line;
            while ((line = Console.In.ReadLine()) != null)
            {
                var cmd = line.Trim().ToLowerInvariant();
                if (cmd is "exit" or "quit" or "stop")
                    break;
            }
        }
        catch { }
        appHost?.StopAsync();
    }
}

/// <summary>
/// The JSON reader of the JSON model binder, over the service's IJsonSerializer.
/// </summary>
internal sealed class JsonInputFormatterSerializer(IJsonSerializer serializer) : IInputFormatterJsonSerializer
{
    public T? Deserialize<T>(string json) => serializer.Deserialize<T>(json);
}

/// <summary>
/// The JSON writer of action results (AsJsonAsync), over the service's IJsonSerializer.
/// </summary>
internal sealed class OutputFormatterJsonSerializer(IJsonSerializer serializer) : IOutputFormatterJsonSerializer
{
    public bool CanSerialize(object obj) => serializer.CanSerialize(obj);
    public byte[]? Serialize(object obj) => serializer.Serialize(obj);
    public Task SerializeAsync(System.IO.Stream output, object obj, bool leaveStreamOpen = false, CancellationToken cancellationToken = default) => serializer.SerializeAsync(output, obj, leaveStreamOpen, cancellationToken);
    public object? Deserialize(ReadOnlyMemory<byte> input, Type type) => serializer.Deserialize(input, type);
    public T? Deserialize<T>(ReadOnlyMemory<byte> input) => serializer.Deserialize<T>(input);
    public ValueTask<T?> DeserializeAsync<T>(System.IO.Stream input, CancellationToken cancellationToken = default) => serializer.DeserializeAsync<T>(input, cancellationToken);
    public string SerializeToString(object obj) => serializer.SerializeToString(obj);
    public T Deserialize<T>(string input) => serializer.Deserialize<T>(input);
    public string SerializeToString(object obj, object settings) => serializer.SerializeToString(obj, settings);
    public T Deserialize<T>(string input, object settings) => serializer.Deserialize<T>(input, settings);
}

/// <summary>
/// Inspect mode: while a quantum space is being inspected, its services log at Debug level.
/// </summary>
internal sealed class InspectionConfigurationSource
{
    public static readonly InspectionConfigurationSource Provider = new();

    /// <summary>
    /// The forced minimum level, or null for the configured one.
    /// </summary>
    public LogLevel? Level { get; private set; }

    public void SetLevel(LogLevel? level) => Level = level;
}
