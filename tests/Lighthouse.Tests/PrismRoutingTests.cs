using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using PProgram = Welbelio.Glow.Prism.Program;
using PConfigs = Welbelio.Glow.Prism.Configs;
using FProgram = Welbelio.Glow.Firefly.Program;
using FConfigs = Welbelio.Glow.Firefly.Configs;

namespace Lighthouse.Tests;

/// <summary>
/// Prism and Firefly, started once for the class (on its first test, against the collection's
/// Kaleidoscope and Lighthouse, as Reactor runs them) and stopped after it.
/// </summary>
public sealed class PrismFireflyFixture : IAsyncLifetime
{
    public const string SpaceHeader = "X-Glow-QSpace";
    public int HttpPort { get; } = LighthouseFixture.GetFreePort();
    public int HttpsPort { get; } = LighthouseFixture.GetFreePort();
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "prism-tests-" + Guid.NewGuid().ToString("N"));
    Task? started;

    public Task EnsureStartedAsync(LighthouseFixture fx)
    {
        lock (this)
            return started ??= startAsync(fx.KaleidoscopeConnectionString);
    }

    async Task startAsync(string connectionString)
    {
        await FProgram.StartAsync(true, new FConfigs
        {
            DataPath = Path.Combine(dataPath, "firefly"),
            KaleidoscopeConnectionString = connectionString,
            IsP2PEnabled = false,
            Telemetry = false,
        }, null).WaitAsync(TimeSpan.FromSeconds(60));
        await PProgram.StartAsync(true, new PConfigs
        {
            DataPath = Path.Combine(dataPath, "prism"),
            KaleidoscopeConnectionString = connectionString,
            IsP2PEnabled = false,
            Telemetry = false,
            HttpPort = [HttpPort],
            HttpsPort = [HttpsPort],
            LocalhostOnly = true,
            ResolveQuantumSpaceFromHeader = SpaceHeader,
        }, null).WaitAsync(TimeSpan.FromSeconds(60));
    }

    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync()
    {
        if (started is null) return;
        try { await PProgram.StopAsync().WaitAsync(TimeSpan.FromSeconds(30)); } catch { }
        try { await FProgram.StopAsync().WaitAsync(TimeSpan.FromSeconds(30)); } catch { }
        try { Directory.Delete(dataPath, true); } catch { }
    }
}

/// <summary>
/// Prism next to a Firefly, both against the fixture's Kaleidoscope and Lighthouse: the
/// example service is deployed to a new quantum space with the Deployer, Firefly runs it, and
/// HTTP requests to Prism (naming the space in the header of its ResolveQuantumSpaceFromHeader
/// setting) reach the service's actions and carry back their results computed from the request.
/// Prism also takes the spaces' domains and certificates from Lighthouse's hail: the 'Default'
/// space's "localhost" is served over HTTPS with that space's certificate.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed partial class PrismRoutingTests : IClassFixture<PrismFireflyFixture>
{
    const string SpaceHeader = PrismFireflyFixture.SpaceHeader;
    readonly LighthouseFixture fx;
    readonly PrismFireflyFixture prism;

    public PrismRoutingTests(LighthouseFixture fx, PrismFireflyFixture prism)
    {
        this.fx = fx;
        this.prism = prism;
    }

    [Fact]
    public async Task Http_through_prism_reaches_the_deployed_service_actions()
    {
        await prism.EnsureStartedAsync(fx);
        var space = "prism" + Guid.NewGuid().ToString("N")[..8];

        // the space, with the rate limit Blaze's form gives a new space
        var admin = await fx.LoginAsAdminAsync();
        var created = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<qSpaceManagement.Create.Response>(
            new qSpaceManagement.Create.Request { qSpaceName = space, GlobalRateLimit = 90000 }, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.IsSuccess, created.Message);
        admin.Dispose();

        // deploy: the Deployer compiles the .pgproject and rolls it out to Firefly
        var (code, output) = await RunAsync("dotnet", [Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Deployer.dll"), space,
            $"{LighthouseFixture.AdminUsername}:{LighthouseFixture.AdminPassword}", Path.Combine(Glow.Tests.ExampleHologram.FindExampleDir(), "ExampleService.pgproject"), "127.0.0.1"], TimeSpan.FromMinutes(4));
        Assert.True(code == 0 && output.Contains("Deployment completed successfully"), $"Deployer failed ({code}):\n{output}");

        using var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{prism.HttpPort}/") };
        http.DefaultRequestHeaders.Add(SpaceHeader, space);

        // Prism learns the deployment from Lighthouse and Firefly starts the service: wait for the first answer
        HttpResponseMessage status = null!;
        for (var until = DateTime.UtcNow.AddSeconds(90); DateTime.UtcNow < until; await Task.Delay(500))
        {
            status = await http.GetAsync("ExampleService/Greeting/Status");
            if (status.StatusCode == HttpStatusCode.OK) break;
        }
        Assert.Equal(HttpStatusCode.OK, status.StatusCode);
        Assert.Contains("\"Module\":\"Greeting\"", await status.Content.ReadAsStringAsync());

        // a body in, a result computed from it out
        var hello = await http.PostAsync("ExampleService/Greeting/Hello", new StringContent("{\"Name\":\"Ada\",\"Language\":\"de\"}", Encoding.UTF8, "application/json"));
        Assert.Equal(HttpStatusCode.OK, hello.StatusCode);
        Assert.Contains("\"Text\":\"Hallo, Ada\"", await hello.Content.ReadAsStringAsync());

        // a query parameter; the action's own not-found goes back with its message
        var found = await http.GetAsync("ExampleService/Greeting/Find?name=world");
        Assert.Contains("Hello, world", await found.Content.ReadAsStringAsync());
        var missing = await http.GetAsync("ExampleService/Greeting/Find?name=zed");
        Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
        Assert.Contains("No greeting for 'zed'", await missing.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Https_serves_a_space_domain_with_its_certificate()
    {
        await prism.EnsureStartedAsync(fx);

        // the 'Default' space's domain "localhost" and its 'Default' certificate come with Lighthouse's hail
        X509Certificate2? served = null;
        for (var until = DateTime.UtcNow.AddSeconds(30); DateTime.UtcNow < until && served is null; await Task.Delay(500))
        {
            try
            {
                using var tcp = new TcpClient();
                await tcp.ConnectAsync(IPAddress.Loopback, prism.HttpsPort);
                using var ssl = new SslStream(tcp.GetStream(), false, (_, _, _, _) => true);
                await ssl.AuthenticateAsClientAsync("localhost");
                served = new X509Certificate2(ssl.RemoteCertificate!);
            }
            catch (Exception ex) when (ex is IOException or System.Security.Authentication.AuthenticationException) { }
        }
        Assert.NotNull(served);
        Assert.Equal("CN=localhost", served!.Subject);
    }

    static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = "") => Path.GetDirectoryName(path)!;

    static async Task<(int code, string output)> RunAsync(string fileName, string[] args, TimeSpan timeout)
    {
        var psi = new ProcessStartInfo(fileName) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        foreach (var a in args) psi.ArgumentList.Add(a);
        using var p = Process.Start(psi)!;
        var so = p.StandardOutput.ReadToEndAsync();
        var se = p.StandardError.ReadToEndAsync();
        try { await p.WaitForExitAsync().WaitAsync(timeout); }
        catch (TimeoutException) { try { p.Kill(true); } catch { } }
        return (p.HasExited ? p.ExitCode : -1, await so + await se);
    }
}
