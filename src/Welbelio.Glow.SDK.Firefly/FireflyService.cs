/*
 * Serves as the abstract base for a hosted service: it exposes service identity, configuration,
 * the DI container and platform services, and offers empty protected virtual hooks for
 * configuration, service registration and the start and stop stages. Each hook is reached through
 * an internal __-prefixed forwarder, so subclasses override the hooks while only code in this
 * assembly invokes them. Several members read Info or Services without null checks, so those must
 * be assigned before use. The IHost start and stop members complete at once and call no hooks.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.SDK.Firefly;

public abstract class FireflyService : IFireflyService, IHost, IDisposable, EfCoreHelperExtensions.IFireflyServiceEfCoreExtensions
{
    internal ILogger _logger;
    /// <summary>
    /// Backing field for State, assigned only from inside the assembly; IsRunning is true only
    /// while it equals Running.
    /// </summary>
    internal FireflyServiceStates _State;
    /// <summary>
    /// Static, so one callback is shared by every service instance; when it is null the default
    /// ConfigureLogging adds nothing.
    /// </summary>
    internal static Action<ILoggingBuilder, IConfiguration> _cb_SetupDefaultLogger;

    public Firefly.Info.InfoContainer Info { get; internal set; }
    /// <summary>
    /// These three read through Info.Service with no null check, so they throw
    /// NullReferenceException until Info is assigned.
    /// </summary>
    public string ServiceName { get => Info.Service.Name; }
    public string EnvironmentName { get => Info.Service.EnvironmentName; }
    public IHostEnvironment HostingEnvironment { get => Info.Service.Environment; }

    public IServiceProvider Services { get; internal set; }
    public IConfiguration Configuration { get; internal set; }
    public string DeploymentDirectoryPath { get; internal set; }
    public string DataPath { get; internal set; }

    protected ILogger logger => _logger;
    public FireflyServiceStates State { get => _State; }
    public bool IsRunning { get => State == FireflyServiceStates.Running; }

    public IServiceTagManager ServiceTags { get; internal set; }
    public IAppFeatureFlagsService AppFeatureFlags { get; internal set; }
    public IFireflyDataProtectionProvider QuantumSpaceDataProtectionProvider { get; internal set; }
    public IFireflyDataProtectionProvider ServiceDataProtectionProvider { get; internal set; }

    /// <summary>
    /// Resolved from Services on every access rather than cached; GetRequiredService throws
    /// InvalidOperationException when the service is not registered.
    /// </summary>
    public IAppJobService AppJobService { get => Services.GetRequiredService<IAppJobService>(); }
    public IAppCacheService AppCacheService { get => Services.GetRequiredService<IAppCacheService>(); }
    public IAppMutexService AppMutexService { get => Services.GetRequiredService<IAppMutexService>(); }
    public IAppStateMachineService AppStateMachineService { get => Services.GetRequiredService<IAppStateMachineService>(); }

    /// <summary>
    /// Each internal forwarder calls exactly one protected hook, keeping the hooks overridable by
    /// subclasses but callable only within this assembly.
    /// </summary>
    internal void __Initialize() => Initialize();
    protected virtual void Initialize()
    {
    }

    internal void __ConfigureWebHostBuilder(IWebHostBuilderProxy builder) => ConfigureWebHostBuilder(builder);
    protected virtual void ConfigureWebHostBuilder(IWebHostBuilderProxy builder)
    {
    }

    internal virtual void __ConfigureHost(IHostBuilder hostBuilder) => ConfigureHost(hostBuilder);
    protected virtual void ConfigureHost(IHostBuilder hostBuilder)
    {
    }

    internal void __ConfigurationBuilder(IConfigurationBuilder configBuilder) => ConfigurationBuilder(configBuilder);
    protected virtual void ConfigurationBuilder(IConfigurationBuilder configBuilder)
    {
    }

    internal void __ConfigureLogging(ILoggingBuilder loggingBuilder) => ConfigureLogging(loggingBuilder);
    protected virtual void ConfigureLogging(ILoggingBuilder loggingBuilder)
    {
        // Passes the Configuration value current at call time; an override that does not call base
        // skips this default logger setup.
        _cb_SetupDefaultLogger?.Invoke(loggingBuilder, Configuration);
    }

    internal virtual Task __ConfigureServices(IServiceCollection services)
    {
        // The synchronous hook runs to completion before the async one starts, so
        // ConfigureServicesAsync can see registrations made in ConfigureServices.
        ConfigureServices(services);
        return ConfigureServicesAsync(services);
    }
    protected virtual void ConfigureServices(IServiceCollection services)
    {
    }
    protected virtual Task ConfigureServicesAsync(IServiceCollection services)
    {
        return Task.CompletedTask;
    }

    internal IServiceProvider __BuildServiceProvider(IServiceCollection services) => BuildServiceProvider(services);
    protected virtual IServiceProvider BuildServiceProvider(IServiceCollection services)
    {
        // Passing true turns on scope validation, so resolving a scoped service from the root
        // provider throws instead of silently returning a singleton-lived instance.
        return services.BuildServiceProvider(true);
    }

    internal void __Configure(IGlowApplicationBuilder app) => Configure(app);
    protected virtual void Configure(IGlowApplicationBuilder app)
    {
    }

    internal void __ConfigureInterop(IGlowApplicationInteropBuilder app) => ConfigureInterop(app);
    protected virtual void ConfigureInterop(IGlowApplicationInteropBuilder app)
    {
    }

    internal Task __OnStartingAsync(CancellationToken cancellationToken) => OnStartingAsync(cancellationToken);
    protected virtual Task OnStartingAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    internal Task __OnStartAsync(CancellationToken cancellationToken) => OnStartAsync(cancellationToken);
    protected virtual Task OnStartAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    internal Task __OnStartedAsync(CancellationToken cancellationToken) => OnStartedAsync(cancellationToken);
    protected virtual Task OnStartedAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    internal Task __OnStoppingAsync(CancellationToken cancellationToken) => OnStoppingAsync(cancellationToken);
    protected virtual Task OnStoppingAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }


    internal Task __OnStopAsync(CancellationToken cancellationToken) => OnStopAsync(cancellationToken);
    protected virtual Task OnStopAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    internal Task __OnStoppedAsync(CancellationToken cancellationToken) => OnStoppedAsync(cancellationToken);
    protected virtual Task OnStoppedAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    Task IHost.StartAsync(CancellationToken cancellationToken)
    {
        // Both IHost members return a completed task without touching State or any of the On*
        // hooks.
        return Task.CompletedTask;
    }
    Task IHost.StopAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    public Task<bool> ReportIncident(
        IncidentTypes type,
        string title,
        string description,
        object data,
        bool IsEntitySpecific = false)
    {
        // Yields false without reporting when Services is still null or no IIncidentReportService
        // is registered; otherwise the result is whatever that service returns.
        return Services?.GetService<Welbelio.Glow.SDK.IIncidentReportService>()?.ReportIncident(
            type,
            title,
            description,
            data,
            IsEntitySpecific: IsEntitySpecific) ?? Task.FromResult(false);
    }

    /// <summary>
    /// Protected internal, so assembly code can call it directly; the default does nothing.
    /// </summary>
    protected internal virtual Task OnHoldingMode()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Receives the args given to GetDBContextsFromService unchanged; the default yields no
    /// contexts.
    /// </summary>
    protected virtual IEnumerable<object> GetDBContexts(string[] args)
    {
        return Enumerable.Empty<object>();
    }

    IEnumerable<object> EfCoreHelperExtensions.IFireflyServiceEfCoreExtensions.GetDBContextsFromService(string[] args)
    {
        return GetDBContexts(args);
    }

    /// <summary>
    /// A null configuration leaves the current Configuration in place. The registration task is
    /// waited on, so all registrations finish before this method returns.
    /// </summary>
    void EfCoreHelperExtensions.IFireflyServiceEfCoreExtensions.InjectServices(IConfiguration configurations, IServiceCollection services)
    {
        if (configurations is not null)
            Configuration = configurations;
        // Blocks on the combined sync and async registration so the EF Core helper gets a fully
        // populated collection.
        __ConfigureServices(services).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Does not dispose Services, Info or any other held object.
    /// </summary>
    public void Dispose()
    {
    }
}
