using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Welbelio;
using Welbelio.Glow.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors;
using Xunit;
using KProgram = Welbelio.Glow.Kaleidoscope.Program;
using KConfigs = Welbelio.Glow.Kaleidoscope.Configs;
using SrvHostConfigs = Welbelio.Glow.SDK.Firefly.SrvHost.Configs;

namespace Firefly.Tests;

/// <summary>
/// One Kaleidoscope started in-process (as in Kaleidoscope.Tests) on a free loopback port with a
/// temporary data folder, and the example service's hologram compiled once with the Hologram
/// compiler. Tests start SrvHost processes against it the way Firefly does (its
/// ProcessDotnetHost, which runs the Welbelio.Glow.Firefly.SrvHost shipped beside Firefly).
/// </summary>
public sealed class ServiceFixture : IAsyncLifetime
{
    public const string QuantumSpaceName = "tests";
    public const long QuantumSpaceId = 4242;
    public const string ServiceName = "ExampleService";

    public readonly string TempPath = Path.Combine(Path.GetTempPath(), "firefly-tests-" + Guid.NewGuid().ToString("N"));
    public int Port { get; private set; }
    public string ConnectionString => $"host=127.0.0.1;port={Port}";
    public string HologramPath => Path.Combine(TempPath, "ExampleService.pghologram");
    public byte[] HologramBytes { get; private set; } = null!;
    public Welbelio.Glow.SDK.Hologram Hologram { get; private set; } = null!;
    public string ServiceFilesDir { get; private set; } = null!;

    public async Task InitializeAsync()
    {
        Directory.CreateDirectory(TempPath);
        Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();

        // hologram (the example built beside the tests, copied to <tmp>/bin: Lighthouse.Tests' Deployer builds the example's own folder at the same time)
        var compilerDll = Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Hologram.Compiler.dll");
        var (code, output) = await RunAsync("dotnet", [compilerDll, await Glow.Tests.ExampleHologram.WriteProjectAsync(TempPath), HologramPath, "Release"], TempPath, TimeSpan.FromMinutes(4));
        Assert.True(code == 0 && File.Exists(HologramPath), $"Hologram compiler failed ({code}):\n{output}");
        HologramBytes = await File.ReadAllBytesAsync(HologramPath);
        Hologram = (await HologramTools.DeserializeAsync(HologramBytes, null, null, true))!;
        ServiceFilesDir = Path.Combine(TempPath, "bin");

        // kaleidoscope
        Port = GetFreePortPair();
        var configs = new KConfigs()
        {
            DataPath = Path.Combine(TempPath, "kaleidoscope"),
            ListenAddress = "127.0.0.1",
            AllowUnauthenticatedClient = true,
            UseAutoDiscoveryServices = false,
            Telemetry = false,
            ProcessPriority = ProcessPriorityClass.Normal,
            ClusterNodes = [],
        };
        KProgram.ConfigureServices(new ServiceCollection(), null!);
        var started = await KProgram.StartAsync(false, Port.ToString(), configs, null, false, false).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(started, "Kaleidoscope did not start");
    }

    public async Task DisposeAsync()
    {
        if (actionHost is { IsCompletedSuccessfully: true }) await actionHost.Result.DisposeAsync();
        try { await KProgram.StopAsync(Welbelio.Glow.Kaleidoscope.ExitCodes.Ok).WaitAsync(TimeSpan.FromSeconds(15)); } catch { }
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(TempPath, true); } catch { }
    }

    /// <summary>The SrvHost configs Firefly's ServiceSupervisor hands a service process (createHost), without auth keys.</summary>
    public SrvHostConfigs NewSrvHostConfigs(string entityId)
    {
        var dataDir = Path.Combine(TempPath, "data-" + entityId);
        Directory.CreateDirectory(dataDir);
        return new SrvHostConfigs
        {
            ParentPID = Environment.ProcessId,
            EntityId = entityId,
            KaleidoscopeConnectionString = ConnectionString,
            ServiceAssemblyDirectory = ServiceFilesDir,
            ServicePersistentDataDir = dataDir,
            IsP2PEnabled = false,
            SyncFiles = true,
            Hologram = HologramBytes,
        };
    }

    /// <summary>Firefly's ProcessDotnetHost (internal to Firefly) for the example service.</summary>
    public IServiceProcessHost NewProcessHost(string entityId)
    {
        var type = typeof(IServiceProcessHost).Assembly.GetType("Welbelio.Glow.Firefly.ServiceProcessHosts.ProcessDotnetHost", true)!;
        var args = new List<string> { QuantumSpaceName, QuantumSpaceId.ToString(), ServiceName, Hologram.DeploymentId.ToString(), "-stdin" };
        return (IServiceProcessHost)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
            [NewSrvHostConfigs(entityId), Hologram.DeploymentId, args, ServiceFilesDir, null, ProcessPriorityClass.Normal], null)!;
    }

    /// <summary>Collects the host's output in the background (Firefly's ServiceSupervisor does the same with its log).</summary>
    public static StringBuilder Pump(IServiceProcessHost host, CancellationToken ct)
    {
        var sb = new StringBuilder();
        _ = Task.Run(async () =>
        {
            while (!ct.IsCancellationRequested && !host.IsDisposed)
            {
                var line = await host.ReadLineAsync(TimespanEx.FromSeconds(1));
                if (line is not null) lock (sb) sb.AppendLine(line);
            }
        });
        _ = Task.Run(async () =>
        {
            while (!ct.IsCancellationRequested && !host.IsDisposed)
            {
                var line = await host.ReadLineErrorAsync(TimespanEx.FromSeconds(1));
                if (line is not null) lock (sb) sb.AppendLine("ERR: " + line);
            }
        });
        return sb;
    }

    Task<ActionHost>? actionHost;
    readonly object actionHostLock = new();

    /// <summary>One SrvHost running the example service and one Prism-like client fiber, shared by the action tests.</summary>
    public Task<ActionHost> GetActionHostAsync()
    {
        lock (actionHostLock) return actionHost ??= ActionHost.StartAsync(this, "firefly-tests-actions");
    }

    public sealed class ActionHost : IAsyncDisposable
    {
        public IServiceProcessHost Host = null!;
        public Welbelio.Glow.Fiber.Kaleidoscope.Fiber Fiber = null!;
        ServiceFixture fx = null!;
        readonly CancellationTokenSource cts = new();
        StringBuilder log = null!;

        public string Log() { lock (log) return log.ToString(); }

        /// <summary>Set: calls go to this SrvHost only (the entity topic it listens on), not to the shared topic.</summary>
        public string? EntityId;

        public static async Task<ActionHost> StartAsync(ServiceFixture fx, string entityId, bool addressed = false)
        {
            var h = new ActionHost { fx = fx, EntityId = addressed ? entityId : null };
            h.Host = fx.NewProcessHost(entityId);
            await h.Host.StartAsync();
            h.log = Pump(h.Host, h.cts.Token);

            h.Fiber = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber(QuantumSpaceName, QuantumSpaceId, Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types,
                "prism-tests", "Prism", fx.ConnectionString, null!, null!, null!, null!, IsP2PEnabled: false);
            await h.Fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));
            await h.WaitReadyAsync(TimeSpan.FromSeconds(60));
            return h;
        }

        /// <summary>Waits until the service answers anything; fails the test (with the host's log) if it does not.</summary>
        public async Task WaitReadyAsync(TimeSpan timeout)
        {
            var h = this;
            var until = DateTime.UtcNow + timeout;
            Welbelio.Glow.SDK.Fiber.FiberMsg? rsp = null;
            while (DateTime.UtcNow < until && h.Host.IsStarted)
            {
                rsp = await h.CallAsync(Welbelio.Glow.SDK.Methods.GET, "Status", null, null, 3);
                if (rsp is not null) break;
                await Task.Delay(500);
            }
            if (rsp is null)
            {
                var log = h.Log();
                await h.DisposeAsync();
                Assert.Fail("service did not answer (exited: " + !h.Host.IsStarted + ")\n" + log);
            }
        }

        /// <summary>Replaces the SrvHost process (the fiber client stays), as Firefly does on a restart.</summary>
        public async Task ReplaceHostAsync(IServiceProcessHost host)
        {
            Host = host;
            await host.StartAsync();
            var more = Pump(host, cts.Token);
            _ = Task.Run(async () =>
            {
                while (!cts.IsCancellationRequested)
                {
                    await Task.Delay(250);
                    string text;
                    lock (more) { text = more.ToString(); more.Clear(); }
                    if (text.Length > 0) lock (log) log.Append(text);
                }
            });
        }

        /// <summary>The request Prism's Server.RESTHandler sends for a REST call (Helpers.go: fiber.CallAsync to the service's exchange).</summary>
        public async Task<Welbelio.Glow.SDK.Fiber.FiberMsg?> CallAsync(Welbelio.Glow.SDK.Methods method, string action, string? jsonBody, Dictionary<string, Microsoft.Extensions.Primitives.StringValues>? query, int timeoutSeconds)
        {
            var path = "/greeting/" + action.ToLowerInvariant();
            var req = new Welbelio.Glow.SDK.PhotonActionRequest
            {
                RoutingKey = EntityId is null
                    ? Fiber.BuildRoutingKey(fx.Hologram.DeploymentVersion, Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, false)
                    : Fiber.BuildRoutingKey(fx.Hologram.DeploymentVersion, Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicEntityIdToken, EntityId + "::" + ServiceName, false),
                ServiceName = ServiceName,
                ModuleName = "Greeting",
                ActionName = action,
                Method = method,
                FullUrl = "http://localhost/" + ServiceName.ToLowerInvariant() + path,
                Protocol = "HTTP/1.1",
                ContentType = jsonBody is null ? null : "application/json",
                ContentLength = jsonBody is null ? null : Encoding.UTF8.GetByteCount(jsonBody),
                Path = path,
                Query = query,
            };
            if (jsonBody is not null)
                req.BodyZeroPayload = new ArraySegment<byte>(Encoding.UTF8.GetBytes(jsonBody));
            try
            {
                return await Fiber.CallAsync(
                    Welbelio.Glow.API.Internal.Fiber.Firefly.NameConstructor.ExchangeName(ServiceName),
                    req.RoutingKey, req, CancellationToken.None, Timeout: TimespanEx.FromSeconds(timeoutSeconds))
                    .AsTask().WaitAsync(TimeSpan.FromSeconds(timeoutSeconds + 5));
            }
            catch (Exception ex)
            {
                lock (log) log.AppendLine($"call {action}: {ex.GetType().Name}: {ex.Message}");
                return null;
            }
        }

        public async ValueTask DisposeAsync()
        {
            try { Fiber?.Dispose(); } catch { }
            try { await Host.StopAsync(TimespanEx.FromSeconds(10)).WaitAsync(TimeSpan.FromSeconds(20)); } catch { }
            try { await Host.DisposeAsync(); } catch { }
            cts.Cancel();
        }
    }

    public static async Task<(int code, string output)> RunAsync(string file, string[] args, string workDir, TimeSpan timeout)
    {
        var psi = new ProcessStartInfo(file) { WorkingDirectory = workDir, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        foreach (var a in args) psi.ArgumentList.Add(a);
        using var p = Process.Start(psi)!;
        var sb = new StringBuilder();
        p.OutputDataReceived += (_, e) => { if (e.Data != null) lock (sb) sb.AppendLine(e.Data); };
        p.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (sb) sb.AppendLine(e.Data); };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        using var cts = new CancellationTokenSource(timeout);
        try { await p.WaitForExitAsync(cts.Token); }
        catch (OperationCanceledException) { try { p.Kill(true); } catch { } return (-999, "timeout\n" + sb); }
        return (p.ExitCode, sb.ToString());
    }

    /// <summary>A port whose next port (the cluster listener) is free as well.</summary>
    static int GetFreePortPair()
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
}

[CollectionDefinition(Name)]
public sealed class ServiceCollectionDef : ICollectionFixture<ServiceFixture>
{
    public const string Name = "Firefly example service";
}
