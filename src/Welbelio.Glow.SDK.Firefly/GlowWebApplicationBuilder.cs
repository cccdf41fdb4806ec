/*
 * Offers an IHostApplicationBuilder that drives a separately started host program. Under the EF
 * Core tool it instead wraps a standard ASP.NET Core builder. Otherwise it finds a host Program
 * type by reflection and invokes its Main. It then awaits AspServiceMain's signals to capture the
 * host's service collection. The required order is CreateBuilderAsync, then adding services, then
 * BuildAsync, then running the app. BuildAsync releases the service phase and waits for the
 * application, and the app's run callback releases the application phase and awaits Main.
 */
using System.Reflection;

using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.Metrics;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;



namespace Welbelio.Glow.SDK.Firefly;

public sealed class GlowWebApplicationBuilder : IHostApplicationBuilder
{
    /// <summary>
    /// The Task&lt;int&gt; returned by the host's Main; the run callback awaits it, so running ends
    /// when Main ends.
    /// </summary>
    Task<int> _mainTask;
    /// <summary>
    /// Holds the handshake object from the most recent CreateBuilderAsync call; each call replaces
    /// it.
    /// </summary>
    public static Welbelio.Glow.SDK.Firefly.AspHost.WebApplicationBuilder.AspServiceMain? ServiceMain { get; private set; }
    Welbelio.Glow.SDK.Firefly.AspHost.WebApplicationBuilder.AspServiceMain _srvMain;
    public IHostApplicationLifetime Lifetime { get; private set; }
    public Microsoft.AspNetCore.Hosting.IWebHostEnvironment Environment { get; private set; }
    Microsoft.Extensions.Hosting.IHostEnvironment IHostApplicationBuilder.Environment => Environment;
    public IServiceCollection Services { get; private set; }
    public IConfiguration Configuration { get; private set; }
    /// <summary>
    /// Set only on the reflection path, so in the EF fallback this, Logging, Metrics and Lifetime
    /// are null.
    /// </summary>
    dummyConfigurationManager _dummyConfigurationManager;
    IConfigurationManager IHostApplicationBuilder.Configuration => this._dummyConfigurationManager;
    public ILoggingBuilder Logging => _dummyBuilders;
    public IMetricsBuilder Metrics => _dummyBuilders;
#pragma warning disable SYSLIB0050 // Type or member is obsolete
    dummyBuilders _dummyBuilders;
#pragma warning restore SYSLIB0050 // Type or member is obsolete
    /// <summary>
    /// Non-null only in the EF fallback; BuildAsync checks it first to choose that path.
    /// </summary>
    Microsoft.AspNetCore.Builder.WebApplicationBuilder dummyHostBuilder { get; set; } = null;

    public static GlowWebApplicationBuilder CreateBuilder(string[] args)
    {
        // Blocks on the async version; failures surface wrapped in AggregateException.
        return CreateBuilderAsync(args).Result;
    }
    public static async Task<GlowWebApplicationBuilder> CreateBuilderAsync(string[] args)
    {
        // Only the entry assembly's file name is compared; a match skips the host program
        // entirely.
        if (Path.GetFileName(Assembly.GetEntryAssembly()!.Location) == "ef.dll")
        {
            Console.WriteLine("Detected EF-Core migration tool... Falling back to ASPCore builder");
            var builder = Microsoft.AspNetCore.Builder.WebApplication.CreateBuilder();

            builder.WebHost.UseDefaultServiceProvider(o =>
            {
                o.ValidateOnBuild = false; // Avoid early resolution
                o.ValidateScopes = false;
            });

            return new GlowWebApplicationBuilder
            {
                Services = builder.Services,
                Configuration = builder.Configuration,
                Environment = builder.Environment,
                dummyHostBuilder = builder
            };
        }

        // Tries the debugger launcher first, then the in-process launcher, then the plain host
        // program. Each is looked up via Type.GetType and then in the calling, entry and executing
        // assemblies; the first hit wins.
        var type = Type.GetType("Welbelio.Glow.SDK.ReactorDebugger.InProcessLauncher.Program")
            ?? Assembly.GetCallingAssembly()?.GetType("Welbelio.Glow.SDK.ReactorDebugger.InProcessLauncher.Program")
                ?? Assembly.GetEntryAssembly()?.GetType("Welbelio.Glow.SDK.ReactorDebugger.InProcessLauncher.Program")
                ?? Assembly.GetExecutingAssembly()?.GetType("Welbelio.Glow.SDK.ReactorDebugger.InProcessLauncher.Program");

        if (type == null)
        {
            type =
                Type.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.InProcessLauncher.Program")
                ?? Assembly.GetCallingAssembly()?.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.InProcessLauncher.Program")
                    ?? Assembly.GetEntryAssembly()?.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.InProcessLauncher.Program")
                    ?? Assembly.GetExecutingAssembly()?.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.InProcessLauncher.Program");
        }

        if (type == null)
        {
            type =
                Type.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program")
                ?? Assembly.GetCallingAssembly()?.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program")
                    ?? Assembly.GetEntryAssembly()?.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program")
                    ?? Assembly.GetExecutingAssembly()?.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program");
        }

        if (type == null)
        {
            // Assembly.Load throws if the assembly is missing, so the null check below only covers
            // a missing type.
            type = Assembly.Load("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet")?.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program");
        }

        if (type == null)
        {
            throw new Exception("Could not detect a hosting type. (need to have packages 'Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.AppHost' or 'Welbelio.Glow.SDK.ReactorDebugger')");
        }

        // Main must be public and static. If it returns something other than Task<int>, mainTask
        // is null and the watcher below reports the failure.
        var method = type.GetMethod("Main", BindingFlags.Public | BindingFlags.Static);
        if (method == null)
        {
            throw new Exception("Could not find main for type " + type.FullName);
        }
        var srvMain = ServiceMain = new();

        // Main runs on this thread until its first await; a synchronous throw surfaces here as
        // TargetInvocationException.
        var mainTask = method.Invoke(null, [args]) as Task<int>;
        // If Main finishes or faults before reaching a configure step, the Started signals get
        // null or the exception, so the awaits below cannot hang. TrySet leaves signals already
        // set by AspServiceMain unchanged.
        Task.Run(async () =>
        {
            try
            {
                await mainTask;
                srvMain.OnConfigureServicesStarted.TrySetResult(null);
                srvMain.OnConfigureApplicationStarted.TrySetResult(null);
            }
            catch (Exception e)
            {
                srvMain.OnConfigureServicesStarted.TrySetException(e);
                srvMain.OnConfigureApplicationStarted.TrySetException(e);
            }
        });

        var services = await srvMain.OnConfigureServicesStarted.Task.ConfigureAwait(false);
        // Null here means Main completed before configuring services.
        if (services == null)
        {
            throw new Exception("Could not start service");
        }

        // Only descriptors registered as instances match; a type or factory registration yields
        // null.
        var environment = services.FirstOrDefault(s => s.ServiceType == typeof(Microsoft.AspNetCore.Hosting.IWebHostEnvironment))?.ImplementationInstance as Microsoft.AspNetCore.Hosting.IWebHostEnvironment;
        var lifetime = services.FirstOrDefault(s => s.ServiceType == typeof(IHostApplicationLifetime))?.ImplementationInstance as IHostApplicationLifetime;

        return new GlowWebApplicationBuilder
        {
            _mainTask = mainTask,
            _srvMain = srvMain,
            Services = services,
            Configuration = srvMain.Configuration,
            _dummyConfigurationManager = new(srvMain.Configuration),
            _dummyBuilders = new() { Services = services },
            Environment = environment,
            Lifetime = lifetime
        };
    }

    public Welbelio.Glow.SDK.Firefly.AspHost.GlowWebApplication Build()
    {
        return BuildAsync().Result;
    }
    public async Task<Welbelio.Glow.SDK.Firefly.AspHost.GlowWebApplication> BuildAsync()
    {
        // Builds and runs the standard host immediately, blocking until it shuts down, then
        // returns an app wrapping null.
        if (dummyHostBuilder != null)
        {
            dummyHostBuilder.Build().Run();
            return new(null);
        }
        else if (this._srvMain != null)
        {
            // Lets the host continue ConfigureServicesAsync with whatever was added after
            // CreateBuilderAsync, then waits until the host reaches ConfigureWebApplication.
            this._srvMain.OnConfigureServicesCompleted.TrySetResult();
            var app = await this._srvMain.OnConfigureApplicationStarted.Task.ConfigureAwait(false);
            if (app == null)
            {
                throw new Exception("Could not start service (no app)");
            }
            // Until the app is run, the host thread stays blocked in ConfigureWebApplication.
            // Anything the caller configures on the app before that therefore comes ahead of the
            // base application setup.
            app.RunCB = async () =>
            {
                this._srvMain.OnConfigureApplicationCompleted.TrySetResult();
                await this._mainTask;
            };
            return app;
        }

        throw new Exception("Could not construct GlowWebApplication");
    }



    public IDictionary<object, object> Properties { get; init; } = new Dictionary<object, object>();

    /// <summary>
    /// Custom service-provider factories are not supported; every call throws.
    /// </summary>
    public void ConfigureContainer<TContainerBuilder>(IServiceProviderFactory<TContainerBuilder> factory, Action<TContainerBuilder>? configure = null) where TContainerBuilder : notnull
    {
        throw new NotSupportedException();
    }

#pragma warning disable SYSLIB0050 // Type or member is obsolete
    /// <summary>
    /// Carries only the host's service collection, so logging and metrics extension methods
    /// register straight into it.
    /// </summary>
    sealed class dummyBuilders : ILoggingBuilder, IMetricsBuilder
    {
        public IServiceCollection Services { get; init; }
    }

#pragma warning disable SYSLIB0043 // Type or member is obsolete
    /// <summary>
    /// Forwards indexer reads and writes, sections, children and reload tokens to the host
    /// configuration. Sources passed to Add are only stored in Sources and never reach that
    /// configuration.
    /// </summary>
    sealed class dummyConfigurationManager : IConfigurationManager
    {
        public readonly IConfiguration Configuration;
        public IDictionary<string, object?> Properties { get; } = new Dictionary<string, object?>();
        public IList<IConfigurationSource> Sources { get; } = new List<IConfigurationSource>();

        public dummyConfigurationManager(IConfiguration Configuration)
        {
            this.Configuration = Configuration;
        }

        public string? this[string key] { get => Configuration[key]; set => Configuration[key] = value; }

        public IConfigurationRoot Build()
        {
            // Yields null when the wrapped configuration is not an IConfigurationRoot.
            return Configuration as IConfigurationRoot;
        }

        public IEnumerable<IConfigurationSection> GetChildren()
        {
            return Configuration.GetChildren();
        }

        public Microsoft.Extensions.Primitives.IChangeToken GetReloadToken()
        {
            return Configuration.GetReloadToken();
        }

        public IConfigurationSection GetSection(string key)
        {
            return Configuration.GetSection(key);
        }

        public IConfigurationBuilder Add(IConfigurationSource source)
        {
            Sources.Add(source);
            return this;
        }
    }
#pragma warning restore SYSLIB0043 // Type or member is obsolete
#pragma warning restore SYSLIB0050 // Type or member is obsolete
}
