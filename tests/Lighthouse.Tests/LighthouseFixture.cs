using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Base;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;
using KProgram = Welbelio.Glow.Kaleidoscope.Program;
using KConfigs = Welbelio.Glow.Kaleidoscope.Configs;
using LProgram = Welbelio.Glow.Lighthouse.Program;
using LConfigs = Welbelio.Glow.Lighthouse.Configs;

namespace Lighthouse.Tests;

/// <summary>
/// One Kaleidoscope and one Lighthouse for the whole test run (both Programs are static), started
/// in-process the way Reactor starts them: Kaleidoscope on a free loopback port (as in
/// Kaleidoscope.Tests), then Lighthouse through Program.StartAsync(services, true, configs, null)
/// with the shipped configs.json's settings, a temporary data folder, free web UI ports and the
/// test Kaleidoscope. The login/RPC channel listens on the fixed port 15000 (Program.Startup.cs), so run
/// the tests in a network namespace of your own when others may run a Lighthouse on this machine.
/// </summary>
public sealed class LighthouseFixture : IAsyncLifetime
{
    /// <summary>Lighthouse's login/RPC channel port (fixed in Program.Startup.cs).</summary>
    public const int ChannelPort = 15000;
    public const string AdminUsername = "admin";
    public const string AdminPassword = "admin";
    /// <summary>The certificate the web UI's HTTPS port serves (Configs.WebUI.SystemCertificateName):
    /// the dev certificate Lighthouse creates under this name when running in Reactor.</summary>
    public const string WebUICertificateName = "Default";

    public readonly string TempPath = Path.Combine(Path.GetTempPath(), "lighthouse-tests-" + Guid.NewGuid().ToString("N"));
    public string DataPath => Path.Combine(TempPath, "lighthouse");
    public int KaleidoscopePort { get; private set; }
    public int WebUIHttpPort { get; private set; }
    public int WebUIHttpsPort { get; private set; }
    public string KaleidoscopeConnectionString => $"Host=127.0.0.1;Port={KaleidoscopePort};p2p=false;";
    public string WebUIBaseUrl => $"http://127.0.0.1:{WebUIHttpPort}/";
    public LConfigs Configs { get; private set; } = null!;
    /// <summary>Kaleidoscope's key (as Blaze's Entity AuthKey generator makes it); entity keys made from it get in.</summary>
    public readonly string KaleidoscopeKey = Glow.Tests.EntityKeys.NewKaleidoscopeKey();
    public ServiceProvider Services { get; private set; } = null!;

    /// <summary>
    /// Held from before Lighthouse starts until it has stopped: other test projects that run a
    /// Lighthouse on the fixed port 15000 (Reactor.Tests) take the same lock, so under
    /// 'dotnet test Backend.slnx' they wait for each other.
    /// </summary>
    FileStream? portLock;

    public async Task InitializeAsync()
    {
        Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();
        portLock = await Glow.Tests.PortLock.AcquireAsync(TimeSpan.FromMinutes(10));

        // kaleidoscope
        KaleidoscopePort = GetFreePortPair();
        var kaleidoscopeConfigs = new KConfigs()
        {
            DataPath = Path.Combine(TempPath, "kaleidoscope"),
            ListenAddress = "127.0.0.1",
            AllowUnauthenticatedClient = true,
            UseAutoDiscoveryServices = false,
            Telemetry = false,
            ProcessPriority = System.Diagnostics.ProcessPriorityClass.Normal,
            ClusterNodes = [],
            EntityAuthKey = KaleidoscopeKey,
        };

        // services as Reactor builds them
        var serviceCollection = new ServiceCollection();
        LProgram.ConfigureServices(serviceCollection, null!);
        KProgram.ConfigureServices(serviceCollection, null!);
        Services = serviceCollection.BuildServiceProvider();

        var started = await KProgram.StartAsync(false, KaleidoscopePort.ToString(), kaleidoscopeConfigs, null, false, false).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(started, "Kaleidoscope did not start");

        // lighthouse (the shipped src/Welbelio.Glow.Lighthouse/configs.json, with test paths and ports)
        WebUIHttpPort = GetFreePort();
        WebUIHttpsPort = GetFreePort();
        Configs = new LConfigs()
        {
            DataPath = DataPath,
            LighthouseMode = LighthouseMode.Primary,
            Telemetry = false,
            MainDatabase = new LConfigs.DatabaseInfo { Provider = "Sqlite", ConnectionString = "data source=%DataPath%/main.db" },
            LoggingDatabase = new LConfigs.DatabaseInfo { Provider = "Sqlite", ConnectionString = "data source=%DataPath%/logging.db" },
            MetricsDatabase = new LConfigs.DatabaseInfo { Provider = "Sqlite", ConnectionString = "data source=%DataPath%/metrics.db" },
            AppDataDatabase = new LConfigs.DatabaseInfo { Provider = "Sqlite", ConnectionString = "data source=%DataPath%/appdata.db" },
            KaleidoscopeConnectionString = KaleidoscopeConnectionString,
            AllowOnlyLocalConnections = true,
            WebUI = new LConfigs.WebUIInfo
            {
                IsEnabled = true,
                HttpPort = [WebUIHttpPort],
                HttpsPort = [WebUIHttpsPort],
                SystemCertificateName = WebUICertificateName,
                RedirectToHTTPS = false,
            },
            DefaultUser = new LConfigs.DefaultUserInfo { Username = AdminUsername, Password = AdminPassword, Name = "Administrator" },
        };
        var exitCode = await LProgram.StartAsync(Services, true, Configs, null!).WaitAsync(TimeSpan.FromSeconds(120));
        Assert.True(exitCode == LighthouseExitCodes.Normal && LProgram.IsRunning, "Lighthouse did not start (" + exitCode + ")");
    }

    public async Task DisposeAsync()
    {
        try { await LProgram.StopAsync().WaitAsync(TimeSpan.FromSeconds(30)); } catch { }
        try { await KProgram.StopAsync(Welbelio.Glow.Kaleidoscope.ExitCodes.Ok).WaitAsync(TimeSpan.FromSeconds(15)); } catch { }
        portLock?.Dispose();
        try { await Services.DisposeAsync(); } catch { }
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(TempPath, true); } catch { }
    }

    /// <summary>
    /// Logs in on the login/RPC channel through Base's LighthouseConnectionHelper, as Blaze and the
    /// CLI do (loopback, RSA_AES, no server key pinned). Null when refused; error gets the reason.
    /// </summary>
    public Task<Connection?> LoginAsync(string username, string? password, AsyncRef<string>? error = null, CancellationToken cancellationToken = default)
        => LighthouseConnectionHelper.StartLighthouseConnection("127.0.0.1", ChannelPort, SecurityModes.RSA_AES, username,
                                                                Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash(password)!,
                                                                false, null!, false, cancellationToken, error);

    /// <summary>A logged-in connection; fails the test when the login is refused.</summary>
    public async Task<Client> LoginOrFailAsync(string username, string password)
    {
        var error = new AsyncRef<string>();
        var connection = await LoginAsync(username, password, error).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(connection is not null, $"login as '{username}' failed: {error.Value}");
        return (Client)connection!;
    }

    /// <summary>A connection logged in as the initial user admin/admin (DefaultUser, Administrator role).</summary>
    public Task<Client> LoginAsAdminAsync() => LoginOrFailAsync(AdminUsername, AdminPassword);

    public static int GetFreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>A port whose next port (Kaleidoscope's cluster listener) is free as well.</summary>
    private static int GetFreePortPair()
    {
        for (int i = 0; i < 50; i++)
        {
            int port = GetFreePort();
            if (port >= 65535) continue;
            try
            {
                var l2 = new TcpListener(IPAddress.Loopback, port + 1);
                l2.Start();
                l2.Stop();
                return port;
            }
            catch (SocketException) { }
        }
        throw new InvalidOperationException("no free port pair");
    }
}

[CollectionDefinition(Name)]
public sealed class LighthouseCollection : ICollectionFixture<LighthouseFixture>
{
    public const string Name = "Lighthouse";
}
