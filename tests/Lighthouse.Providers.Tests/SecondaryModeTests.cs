using System.Collections.Concurrent;
using System.Diagnostics;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Lighthouse;
using Xunit;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;
using ServiceAuthKeyLogin = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin;

namespace Lighthouse.Providers.Tests;

/// <summary>
/// A Secondary Lighthouse shares its databases with the Primary, so it refuses Sqlite and stops; on
/// PostgreSQL it starts beside a Primary and, with the Primary gone, still answers the service
/// auth-key login on the EntityBus (its shared consumer, LighthouseSecondary key).
/// </summary>
public class SecondaryModeTests
{
    [Fact]
    public async Task Secondary_OnSqlite_RefusesToStart()
    {
        var dataPath = Path.Combine(Path.GetTempPath(), "lighthouse-secondary-" + Guid.NewGuid().ToString("N"));
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = Path.GetTempPath() };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Lighthouse.dll"));
        start.Environment["LIGHTHOUSE_LighthouseMode"] = "Secondary";
        start.Environment["LIGHTHOUSE_DataPath"] = dataPath;
        start.Environment["LIGHTHOUSE_Telemetry"] = "false";
        foreach (var db in new[] { "Main", "Logging", "Metrics", "AppData" })
        {
            start.Environment[$"LIGHTHOUSE_{db}Database__Provider"] = "Sqlite";
            start.Environment[$"LIGHTHOUSE_{db}Database__ConnectionString"] = $"data source=%DataPath%/{db.ToLowerInvariant()}.db";
        }
        using var process = Process.Start(start)!;
        var output = process.StandardOutput.ReadToEndAsync();
        _ = process.StandardError.ReadToEndAsync();
        try
        {
            await process.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(90));
            Assert.Contains("Secondary mode is not allowed with SQLite db engine.", await output);
            Assert.Equal((int)LighthouseExitCodes.SecondaryModeInvalidDBEngine, process.ExitCode);
            Assert.False(File.Exists(Path.Combine(dataPath, "main.db")), "the Secondary created a Sqlite database");
        }
        finally
        {
            if (!process.HasExited) process.Kill(true);
            try { Directory.Delete(dataPath, true); } catch { }
        }
    }

    [PostgreSqlFact]
    public async Task Secondary_BesideAPrimaryOnPostgreSQL_ServesServiceAuthKeyLogin_WhenThePrimaryIsGone()
    {
        var tempPath = Path.Combine(Path.GetTempPath(), "lighthouse-secondary-pg-" + Guid.NewGuid().ToString("N"));
        var databases = new[] { "Main", "Logging", "Metrics", "AppData" }.ToDictionary(d => d, d => Servers.NewDatabaseName(d.ToLowerInvariant()));
        using var portLock = await Glow.Tests.PortLock.AcquireAsync(TimeSpan.FromMinutes(10)); // Primary: 15000; standalone Kaleidoscope: 15010
        var processes = new List<(Process Process, ConcurrentQueue<string> Output)>();
        (Process Process, ConcurrentQueue<string> Output) Start(string dll, Dictionary<string, string> env)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = tempPath };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
            foreach (var kv in env) start.Environment[kv.Key] = kv.Value;
            var p = (Process: Process.Start(start)!, Output: new ConcurrentQueue<string>());
            p.Process.OutputDataReceived += (_, e) => { if (e.Data != null) p.Output.Enqueue(e.Data); };
            p.Process.BeginOutputReadLine();
            _ = p.Process.StandardError.ReadToEndAsync();
            processes.Add(p);
            return p;
        }
        async Task WaitFor((Process Process, ConcurrentQueue<string> Output) p, string text)
        {
            for (var until = DateTime.UtcNow.AddSeconds(120); !p.Output.Any(l => l.Contains(text)); await Task.Delay(200))
                Assert.True(DateTime.UtcNow < until && !p.Process.HasExited, $"no '{text}':\n" + string.Join("\n", p.Output.TakeLast(40)));
        }
        Dictionary<string, string> Lighthouse(string mode)
        {
            var env = new Dictionary<string, string>
            {
                ["LIGHTHOUSE_LighthouseMode"] = mode,
                ["LIGHTHOUSE_DataPath"] = Path.Combine(tempPath, mode),
                ["LIGHTHOUSE_Telemetry"] = "false",
                ["LIGHTHOUSE_WebUI__IsEnabled"] = "false",
                ["LIGHTHOUSE_KaleidoscopeConnectionString"] = "Host=127.0.0.1;p2p=false;",
            };
            foreach (var db in databases)
            {
                env[$"LIGHTHOUSE_{db.Key}Database__Provider"] = "PostgreSQL";
                env[$"LIGHTHOUSE_{db.Key}Database__ConnectionString"] = Servers.PostgreSqlDatabase(db.Value);
            }
            return env;
        }
        try
        {
            Directory.CreateDirectory(tempPath);
            // the output folder holds one configs.json for both programs, so each gets its settings from the environment
            var kaleidoscope = Start("Welbelio.Glow.Kaleidoscope.dll", new()
            {
                ["KALEIDOSCOPE_DataPath"] = Path.Combine(tempPath, "kaleidoscope"), ["KALEIDOSCOPE_ListenAddress"] = "127.0.0.1", ["KALEIDOSCOPE_Telemetry"] = "false",
                ["KALEIDOSCOPE_AllowUnauthenticatedClient"] = "true", ["KALEIDOSCOPE_UseAutoDiscoveryServices"] = "false",
            });
            await WaitFor(kaleidoscope, "Welbelio Glow Kaleidoscope started.");
            var primary = Start("Welbelio.Glow.Lighthouse.dll", Lighthouse("Primary"));
            await WaitFor(primary, "[FiberMQ] Connection to '127.0.0.1' opened.");
            var secondary = Start("Welbelio.Glow.Lighthouse.dll", Lighthouse("Secondary"));
            await WaitFor(secondary, "Primary Lighthouse hail completed.");

            // a service's auth key of the Default space, as the main database holds it
            const string nonce = "nonce-of-the-key";
            var master = new Database<dbMasterSchemaContext>(Welbelio.Glow.Lighthouse.Helpers.fixPostgreConnectionString(Servers.PostgreSqlDatabase(databases["Main"])), typeof(dbMasterSchemaContext_PostgreSQL));
            long spaceId;
            await using (var db = master.GetDB())
            {
                spaceId = await db.QuantumSpaces.Where(q => q.Name == "default").Select(q => q.Id).SingleAsync();
                db.ServiceAuthKeys.Add(new ServiceAuthKey { QuantumSpaceId = spaceId, Name = "key", ServiceName = "svc", KeyNonce = nonce, CreatedAt = DateTime.UtcNow });
                await db.SaveChangesAsync();
            }

            primary.Process.Kill(true);
            await primary.Process.WaitForExitAsync();

            // asked as Kaleidoscope asks it (the handler answers Kaleidoscopes only)
            using var fiber = new KFiber("Glow.System", 0, Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types, "KS-secondary-test", "Kaleidoscope",
                                         "Host=127.0.0.1;p2p=false;", null!, null!, null!, null!, IsP2PEnabled: false);
            await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
            async Task<ServiceAuthKeyLogin.Response> Login(string keyNonce)
                => Assert.IsType<ServiceAuthKeyLogin.Response>(await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName,
                       fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthouseSecondary, true),
                       new ServiceAuthKeyLogin.Request { QuantumSpaceId = spaceId, ServiceName = "svc", Nonce = keyNonce }, CancellationToken.None, TimespanEx.FromSeconds(30)));
            var valid = await Login(nonce);
            Assert.True(valid.IsSuccess && valid.IsKeyValid);
            var unknown = await Login("another-nonce");
            Assert.True(unknown.IsSuccess && !unknown.IsKeyValid);
        }
        finally
        {
            foreach (var p in processes) { try { if (!p.Process.HasExited) p.Process.Kill(true); p.Process.WaitForExit(10000); p.Process.Dispose(); } catch { } }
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
}
