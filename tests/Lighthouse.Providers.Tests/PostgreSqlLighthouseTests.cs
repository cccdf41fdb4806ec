using System.Net;
using System.Net.Sockets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Base;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;
using KProgram = Welbelio.Glow.Kaleidoscope.Program;
using KConfigs = Welbelio.Glow.Kaleidoscope.Configs;
using LProgram = Welbelio.Glow.Lighthouse.Program;
using LConfigs = Welbelio.Glow.Lighthouse.Configs;
using QSpaceCreate = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create;

namespace Lighthouse.Providers.Tests;

/// <summary>
/// Lighthouse set to PostgreSQL by its provider settings, started in-process as its own Main starts
/// it (with a Kaleidoscope on a free port): it creates and migrates four fresh databases and serves a
/// login. Its login/RPC channel listens on the fixed port 15000, so the run holds the lock file
/// Lighthouse.Tests and Reactor.Tests take for that port.
/// </summary>
public class PostgreSqlLighthouseTests
{

    [PostgreSqlFact]
    public async Task Lighthouse_OnPostgreSQL_MigratesFreshDatabasesAndServesLogin()
    {
        var tempPath = Path.Combine(Path.GetTempPath(), "lighthouse-pg-tests-" + Guid.NewGuid().ToString("N"));
        var databases = new[] { "main", "logging", "metrics", "appdata" }.ToDictionary(d => d, Servers.NewDatabaseName);
        LConfigs.DatabaseInfo Pg(string db) => new() { Provider = "PostgreSQL", ConnectionString = Servers.PostgreSqlDatabase(databases[db]) };

        Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();
        using var portLock = await Glow.Tests.PortLock.AcquireAsync(TimeSpan.FromMinutes(10));
        var services = new ServiceCollection();
        LProgram.ConfigureServices(services, null!);
        KProgram.ConfigureServices(services, null!);
        await using var serviceProvider = services.BuildServiceProvider();
        var kaleidoscopePort = GetFreePortPair();
        try
        {
            var kaleidoscope = new KConfigs()
            {
                DataPath = Path.Combine(tempPath, "kaleidoscope"),
                ListenAddress = "127.0.0.1",
                AllowUnauthenticatedClient = true,
                UseAutoDiscoveryServices = false,
                Telemetry = false,
                ProcessPriority = System.Diagnostics.ProcessPriorityClass.Normal,
                ClusterNodes = [],
            };
            Assert.True(await KProgram.StartAsync(false, kaleidoscopePort.ToString(), kaleidoscope, null, false, false).WaitAsync(TimeSpan.FromSeconds(30)), "Kaleidoscope did not start");

            var configs = new LConfigs()
            {
                DataPath = Path.Combine(tempPath, "lighthouse"),
                LighthouseMode = LighthouseMode.Primary,
                Telemetry = false,
                MainDatabase = Pg("main"),
                LoggingDatabase = Pg("logging"),
                MetricsDatabase = Pg("metrics"),
                AppDataDatabase = Pg("appdata"),
                KaleidoscopeConnectionString = $"Host=127.0.0.1;Port={kaleidoscopePort};p2p=false;",
                AllowOnlyLocalConnections = true,
                WebUI = new LConfigs.WebUIInfo { IsEnabled = false },
                DefaultUser = new LConfigs.DefaultUserInfo { Username = "admin", Password = "admin", Name = "Administrator" },
            };
            // as the standalone program starts (Reactor, IsRunningInReactor, adds its development certificate)
            var exitCode = await LProgram.StartAsync(serviceProvider, false, configs, null!).WaitAsync(TimeSpan.FromSeconds(180));
            Assert.True(exitCode == LighthouseExitCodes.Normal && LProgram.IsRunning, "Lighthouse did not start (" + exitCode + ")");

            // the provider setting chose PostgreSQL for each database, and each was migrated to its model
            foreach (Database db in new Database[] { Registry.DB_Master, Registry.DB_Logging, Registry.DB_Metrics, Registry.DB_AppData })
            {
                Assert.Equal(Database.DatabaseEngines.PostgreSQL, db.DatabaseEngine);
                using var context = db.GetDB();
                Assert.EndsWith("_PostgreSQL", context.GetType().Name);
                Servers.AssertDatabaseMatchesModel(context);
            }

            var error = new AsyncRef<string>();
            var connection = await LighthouseConnectionHelper.StartLighthouseConnection("127.0.0.1", 15000, SecurityModes.RSA_AES, "admin",
                Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash("admin")!, false, null!, false, default, error).WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(connection is not null, "login as admin failed: " + error.Value);

            // a quantum space with a dev certificate for its domain (`qspace create <name> -Domains:<d> -GenerateDevCert`):
            // the certificate's dates are stored in 'timestamp with time zone' columns
            var created = await connection!.MainChannel.SendRequestAsync<QSpaceCreate.Response>(new QSpaceCreate.Request
            {
                qSpaceName = "pgspace",
                Domains = new() { ["pgspace.local"] = new() },
                GenerateDevCertificates = true,
            }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(created.IsSuccess, created.Message);
            connection!.Dispose();
        }
        finally
        {
            try { await LProgram.StopAsync().WaitAsync(TimeSpan.FromSeconds(30)); } catch { }
            try { await KProgram.StopAsync(Welbelio.Glow.Kaleidoscope.ExitCodes.Ok).WaitAsync(TimeSpan.FromSeconds(15)); } catch { }
            NpgsqlConnection.ClearAllPools();
            foreach (var database in databases.Values)
            {
                try
                {
                    await using var conn = new NpgsqlConnection(Servers.PostgreSqlDatabase("postgres"));
                    await conn.OpenAsync();
                    await using var cmd = new NpgsqlCommand($"DROP DATABASE IF EXISTS \"{database}\" WITH (FORCE)", conn);
                    await cmd.ExecuteNonQueryAsync();
                }
                catch { }
            }
            try { Directory.Delete(tempPath, true); } catch { }
        }
    }

    [PostgreSqlFact]
    public async Task LoggingFirstMigration_RollsBackToEmpty()
    {
        var db = new Database<dbLoggingSchemaContext>(Servers.PostgreSqlDatabase(Servers.NewDatabaseName("logging")), typeof(dbLoggingSchemaContext_PostgreSQL));
        using var context = db.GetDB();
        try
        {
            // v0 applied, then reverted by its Down
            var migrator = context.GetService<IMigrator>();
            await migrator.MigrateAsync(context.Database.GetMigrations().First());
            await migrator.MigrateAsync("0");
            Assert.Empty(context.Database.GetAppliedMigrations());
        }
        finally
        {
            await context.Database.EnsureDeletedAsync();
        }
    }

    /// <summary>A free loopback port whose next port (Kaleidoscope's cluster listener) is free as well.</summary>
    static int GetFreePortPair()
    {
        for (int i = 0; i < 50; i++)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            if (port >= 65535) continue;
            try { var l2 = new TcpListener(IPAddress.Loopback, port + 1); l2.Start(); l2.Stop(); return port; }
            catch (SocketException) { }
        }
        throw new InvalidOperationException("no free port pair");
    }
}
