using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Welbelio.Glow.Kaleidoscope;
using Welbelio.Glow.Kaleidoscope.Client;
using Xunit;

namespace Kaleidoscope.Tests;

/// <summary>
/// One Kaleidoscope for the whole test run (its Program is static), started in-process the way
/// Reactor starts it, on a free loopback port with a temporary data folder. It is started as a
/// stand-alone broker (IsRunningInReactor false): inside Reactor every loopback client is let in,
/// which would hide the authentication rules under test.
/// </summary>
public sealed class BrokerFixture : IAsyncLifetime
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "kaleidoscope-tests-" + Guid.NewGuid().ToString("N"));
    public int Port { get; private set; }
    public Configs Configs { get; private set; } = null!;
    /// <summary>
    /// A throw-away Kaleidoscope key for this run (as Blaze's Entity AuthKey generator makes it): nodes
    /// of one cluster share its key pair (the cluster listener's key), so a second node started with it
    /// can join this one; entity keys made from it are let in.
    /// </summary>
    public readonly string EntityAuthKey = Glow.Tests.EntityKeys.NewKaleidoscopeKey();
    public const long QuantumSpaceId = 4242;

    public async Task InitializeAsync()
    {
        Port = GetFreePortPair();
        Configs = new Configs()
        {
            DataPath = DataPath,
            ListenAddress = "127.0.0.1",
            AllowUnauthenticatedClient = true,
            UseAutoDiscoveryServices = true,
            Telemetry = false,
            ProcessPriority = System.Diagnostics.ProcessPriorityClass.Normal,
            ClusterNodes = [],
            EntityAuthKey = EntityAuthKey,
        };
        Program.ConfigureServices(new ServiceCollection(), null!);
        var started = await Program.StartAsync(false, Port.ToString(), Configs, null, false, false).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(started, "Kaleidoscope did not start");
    }

    public async Task DisposeAsync()
    {
        try { await Program.StopAsync(ExitCodes.Ok).WaitAsync(TimeSpan.FromSeconds(15)); } catch { }
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(DataPath, true); } catch { }
    }

    /// <summary>A port whose next port (the cluster listener) is free as well.</summary>
    private static int GetFreePortPair()
    {
        for (int i = 0; i < 50; i++)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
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

    public void BlockAuthKey(string keyId)
    {
        using var db = new SqliteConnection($"Data Source={Path.Combine(DataPath, "kaleidoscope.db")}");
        db.Open();
        using var cmd = db.CreateCommand();
        cmd.CommandText = "INSERT OR IGNORE INTO BlockedAuthKeys (KeyId) VALUES ($k)";
        cmd.Parameters.AddWithValue("$k", keyId);
        cmd.ExecuteNonQuery();
    }

    /// <summary>The client listener's public key (base64), as clients are given it to check the broker.</summary>
    public string ServerPublicKey
    {
        get
        {
            var registry = typeof(Program).Assembly.GetType("Welbelio.Glow.Kaleidoscope.Registry")!;
            var server = (Welbelio.SPChannel.Transport.Sockets.Server)registry.GetField("SPServer")!.GetValue(null)!;
            return Convert.ToBase64String(server.PublicKey);
        }
    }

    public ClientConnection NewClient(string entityId = "test-client", string? authKeyId = null, string? authSignature = null, bool persistent = true, bool p2p = false, string? serverPublicKey = null)
        => new ClientConnection("tests", QuantumSpaceId, null, "127.0.0.1", Port.ToString(), entityId, "Test",
                                null, null, serverPublicKey, authKeyId, authSignature, null, Transports.Sockets, p2p, 0, null, persistent);

    /// <summary>A connected client; fails the test when it cannot connect within a few seconds.</summary>
    public async Task<ClientConnection> ConnectAsync(string entityId = "test-client", bool p2p = false, string? serverPublicKey = null)
    {
        var c = NewClient(entityId, p2p: p2p, serverPublicKey: serverPublicKey);
        Assert.True(await c.StartConnection().WaitAsync(TimeSpan.FromSeconds(10)), "client could not connect: " + c.LastConnectionErrorMessage);
        return c;
    }
}

[CollectionDefinition(Name)]
public sealed class BrokerCollection : ICollectionFixture<BrokerFixture>
{
    public const string Name = "Kaleidoscope broker";
}
