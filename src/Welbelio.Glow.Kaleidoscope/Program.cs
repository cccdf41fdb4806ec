using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Kaleidoscope.Clustering;
using Welbelio.SPChannel.Channels;
using IConnection = Welbelio.SPChannel.IConnection;
using GetInfo = Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo;

namespace Welbelio.Glow.Kaleidoscope;

/// <summary>
/// The broker's start and stop: Main hosts it as a service; Reactor calls StartAsync/StopAsync to
/// run it inside its own process. Client connections are served in Program.Clients.cs, the timers
/// in Program.Timers.cs.
/// </summary>
public static partial class Program
{
    public const int DefaultPort = 15010;
    public const int DefaultClusterPort = 15011;

    private static IHost? appHost = null;
    public static bool IsRunning = true;
    public static bool IsShuttingDown = false;
    private static readonly object shutdownLocker = new();
    private static Task<bool>? _shutDownTask;
    private static ExitCodes exitCode = ExitCodes.Success;
    private static readonly Process myProcess = Process.GetCurrentProcess();

    private static async Task<int> Main(string[] args)
    {
        try { Console.OutputEncoding = Encoding.UTF8; } catch { }

        appHost = Host.CreateDefaultBuilder()
            .UseSystemd()
            .ConfigureServices((hostContext, services) =>
            {
                ConfigureServices(services, hostContext.Configuration);
                Startup.Configure(services);
            })
            .Build();

        using var host = appHost;
        await host.StartAsync();

        try
        {
            if (!await StartAsync(false, null, null, args, false, false).ConfigureAwait(false))
            {
                await StopAsync(ExitCodes.UnknownStartupError).ConfigureAwait(false);
                return (Environment.ExitCode = (int)ExitCodes.UnknownStartupError);
            }
        }
        catch (Exception ex)
        {
            ConsoleEx.WriteLine("*** ERROR : " + ex.Message + "\r\n" + ex.StackTrace);
            DebugEx.Assert(ex, "Unhandled exception caught while starting");
            await Task.Delay(5000); // to properly report errors to logs in systemd
            return (Environment.ExitCode = (int)ExitCodes.UnknownStartupError);
        }

        await host.WaitForShutdownAsync();
        await StopAsync(exitCode).ConfigureAwait(false);

        return (Environment.ExitCode = (int)exitCode);
    }

    /// <summary>Kaleidoscope keeps its state in its Registry; the host needs no services from it.</summary>
    public static void ConfigureServices(IServiceCollection services, IConfiguration configs)
    {
    }

    /// <summary>
    /// Loads the settings (unless given), opens the database and starts the client listener on
    /// <paramref name="port"/> (15010 when null), the cluster listener on the next port, the
    /// system fiber and the timers. False when the listener could not start.
    /// </summary>
    public static async Task<bool> StartAsync(bool IsRunningInReactor, string? port, Configs? configs, string[]? args,
        bool allowExternalDebuggers, bool allowUnauthenticatedExternalDebuggers)
    {
        Registry.IsRunningInReactor = IsRunningInReactor;
        AllowExternalDebuggers = allowExternalDebuggers || allowUnauthenticatedExternalDebuggers;
        AllowUnauthenticatedExternalDebuggers = allowUnauthenticatedExternalDebuggers;

        // The broker's own message resolver, and the client library's (registered by its static
        // constructor).
        Welbelio.Extensions.GeneratedResolvers.RegisterResolver(global::MessagePack.GeneratedMessagePackResolver.Instance);
        RuntimeHelpers.RunClassConstructor(typeof(Client.ClientConnection).TypeHandle);

        DebugEx.TraceLine += (type, text) =>
        {
            lock (systemMemLog)
                systemMemLog.PushFront(text);
        };

        ConsoleEx.WriteLine($"----------------------------------------------");
        ConsoleEx.WriteLine($"          {Registry.ProductName}");
        ConsoleEx.WriteLine($"----------------------------------------------");
        ConsoleEx.WriteLine($"Version : " + Registry.VersionStr);

        configs ??= LoadConfigs(args);

        configs.DataPath = NamingHelpers.FixFilePath(configs.DataPath, true);
        ConsoleEx.WriteLine("Configs.DataPath = " + configs.DataPath);
        try { Directory.CreateDirectory(configs.DataPath); } catch { }
        Registry.Configs = configs;

        Registry.EntitySeed = NamingHelpers.GetProperEntitySeed(configs.EntitySeed);
        Registry.EntityId = NamingHelpers.GetProperEntityId(Registry.EntityType, Registry.EntitySeed, configs.EntityId, null);
        Registry.KaleidoscopeId = (KaleidoscopeUID)(BitConverter.ToUInt32(RandomNumberGenerator.GetBytes(4)) | 1u);
        AuthKey = API.Internal.Kaleidoscope.AuthKey.Deserialize(configs.EntityAuthKey);
        ConsoleEx.WriteLine("EntityID : " + Registry.EntityId + " (KaleidoscopeId " + Registry.KaleidoscopeId + ")");

        if (!IsRunningInReactor)
        {
            try { myProcess.PriorityClass = configs.ProcessPriority; } catch { }
        }

        if (!IsRunning) return false;

        // Database (blocked auth keys)
        var dbPath = EnvironmentEx.PathCombineSafe(configs.DataPath, "kaleidoscope.db");
        Registry.DB_Master = new Welbelio.Database<dbMasterSchemaContext>($"Data Source={dbPath}");
        await Registry.DB_Master.Migrate().ConfigureAwait(false);

        // The client and cluster listeners' key: nodes of one cluster share the Kaleidoscope key, whose
        // public key is the authority public key the entity keys carry.
        string? clusterPrivKey = AuthKey?.PrivateKey;
        string? clusterPubKey = clusterPrivKey == null ? null : Welbelio.Cryptography.Asymmetric.Common.ExportPublicKeyFromPrivate(clusterPrivKey);
        if (clusterPubKey == null)
            Welbelio.Cryptography.Asymmetric.RSA.GenerateKeyPair(Welbelio.Cryptography.Asymmetric.RSA.KeySizes.RSA_2048, out clusterPubKey, out clusterPrivKey);

        // Client listener
        int spPort = int.TryParse(port, out var p) && p > 0 ? p : DefaultPort;
        if (!await StartServerAsync(spPort, configs.ListenAddress, clusterPrivKey).ConfigureAwait(false))
        {
            ConsoleEx.WriteLine($"Could not start the client listener on port {spPort}");
            return false;
        }
        ConsoleEx.WriteLine($"[SPChannel.Server] Started on port {spPort}.");

        // LAN discovery: announces this broker to clients holding its public key and salt (the
        // group key is derived from both, so there is nothing to announce without a key).
        if (configs.UseAutoDiscoveryServices && AuthKey != null)
        {
            Registry.DiscoveryService = new Welbelio.Glow.Base.Discovery.DiscoveryService(clusterPubKey, AuthKey.Salt, Registry.EntityType, Registry.EntityId, false);
            Registry.DiscoveryService.RegisterSelf(spPort);
        }

        await Cluster.StartClusterAsync(clusterPubKey, clusterPrivKey, spPort + 1).ConfigureAwait(false);

        StartTimers();

        // The system fiber: this broker's own client link (to itself) for the entity and
        // announcement busses.
        await StartSystemFiberAsync(configs.ListenAddress, spPort).ConfigureAwait(false);

        ConsoleEx.WriteLine($"{Registry.ProductName} started.");
        return true;
    }

    /// <summary>
    /// configs.json beside the exe, /etc/welbelio/glow/kaleidoscope/configs.json, the user's
    /// folder, KALEIDOSCOPE_ environment variables, then the arguments; later ones win.
    /// </summary>
    private static Configs LoadConfigs(string[]? args)
    {
        var configBuilder = new ConfigurationBuilder();
        var entity = Registry.EntityType.ToLowerInvariant();
        var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        foreach (var path in new[]
                 {
                     EnvironmentEx.PathCombineSafe(AppContext.BaseDirectory, "configs.json"),
                     $"/etc/welbelio/glow/{entity}/configs.json",
                     EnvironmentEx.PathCombineSafe(appData, "welbelio", "glow", entity, "configs.json"),
                 })
        {
            if (!File.Exists(path)) continue;
            ConsoleEx.WriteLine($"Loading config from '{path}'");
            configBuilder.AddJsonFile(path, optional: true);
        }
        configBuilder.AddEnvironmentVariables("KALEIDOSCOPE_");
        if (args != null)
            configBuilder.AddCommandLine(args);

        return configBuilder.Build().Get<Configs>() ?? new Configs();
    }

    /// <summary>
    /// Idempotent: every call after the first gets the same shutdown task. True once everything
    /// has been stopped.
    /// </summary>
    public static Task<bool> StopAsync(ExitCodes code)
    {
        lock (shutdownLocker)
        {
            if (IsShuttingDown)
                return _shutDownTask!;

            IsShuttingDown = true;
            exitCode = code;
            return _shutDownTask = _doStopAsync();
        }
    }

    private static async Task<bool> _doStopAsync()
    {
        try
        {
            await Task.Yield();
            ConsoleEx.WriteLine($"{Registry.ProductName} is stopping...");

            try { StopTimers(); } catch (Exception ex) { DebugEx.Assert(ex); }

            try
            {
                if (Registry.SystemFiberMQ != null)
                    Registry.SystemFiberMQ.Dispose();
            }
            catch (Exception ex) { DebugEx.Assert(ex); }

            try { Registry.DiscoveryService?.Dispose(); } catch (Exception ex) { DebugEx.Assert(ex); }

            try { await Cluster.StopAsync().ConfigureAwait(false); } catch (Exception ex) { DebugEx.Assert(ex); }

            try { await StopServerAsync().ConfigureAwait(false); } catch (Exception ex) { DebugEx.Assert(ex); }

            IsRunning = false;

            // Outside Reactor the host is told to end, which ends Main.
            if (!Registry.IsRunningInReactor)
                try { appHost?.Services.GetService<IHostApplicationLifetime>()?.StopApplication(); } catch { }

            return true;
        }
        catch
        {
            return false;
        }
    }

    #region Blaze tunnels (logs for the Blaze tool)
    internal static readonly HashSetTS<IConnection> BlazeSystemTunnels = new(true);
    internal static readonly DictionaryTS<QuantumSpaceInfo, HashSetTS<IConnection>> BlazeTunnels = new(true);
    private static readonly CircularBufferTS<string> systemMemLog = new(512);

    internal static ValueTask BlazeTunnel_OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        DebugEx.Assert("Unknown msg received", true);
        return default;
    }

    /// <summary>
    /// The connection Tag marks the tunnel kind: a QuantumSpaceInfo for a space tunnel, or the
    /// string "glow.system" for the system tunnel.
    /// </summary>
    internal static ValueTask<object?> BlazeTunnel_OnRequestReceived(IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
    {
        var qspace = Connection.Tag as QuantumSpaceInfo;

        if (Request is GetInfo.Request)
        {
            string[] log;
            if (qspace == null)
                lock (systemMemLog)
                    log = systemMemLog.WhereNotNull().ToArray();
            else
                lock (qspace.Logger.CurrentLog)
                    log = qspace.Logger.CurrentLog.WhereNotNull().ToArray();

            return new ValueTask<object?>(new GetInfo.Response()
            {
                IsSuccess = true,
                Services = [new GetInfo.Response.ServiceInfo() { ServiceName = qspace == null ? null : qspace.Logger.ServiceName, Log = log }],
            });
        }

        DebugEx.Assert("Unknown request received", true);
        return new ValueTask<object?>((object?)null);
    }
    #endregion
}
