using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using Welbelio;
using Welbelio.Glow.Base;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;
using RProgram = Welbelio.Glow.Reactor.Program;
using RConfigs = Welbelio.Glow.Reactor.Configs;

namespace Reactor.Tests;

/// <summary>
/// Reactor (045) runs Kaleidoscope, Lighthouse, Prism and Firefly in one process: started through
/// its own Program.StartAsync with a configs like the shipped configs.json (temporary data folder,
/// Prism on free ports), the four run, Lighthouse takes the DefaultUser's login on 15000, Prism
/// answers HTTP, and Program.StopAsync stops all four.
/// </summary>
[Collection("Reactor")]
public sealed class ReactorTests
{
    [Fact]
    public async Task Runs_its_four_servers_in_one_process_and_stops_them()
    {
        using var portLock = await Glow.Tests.PortLock.AcquireAsync(TimeSpan.FromMinutes(5));
        var temp = Path.Combine(Path.GetTempPath(), "reactor-tests-" + Guid.NewGuid().ToString("N"));
        int httpPort = GetFreePort(), httpsPort = GetFreePort();
        Welbelio.Glow.Reactor.Registry.Configs = new RConfigs
        {
            DataPath = temp,
            Telemetry = false,
            HttpPort = [httpPort],
            HttpsPort = [httpsPort],
            DefaultUser = new() { Username = "admin", Password = "admin", Name = "Administrator" },
        };
        var serviceCollection = new ServiceCollection();
        RProgram.ConfigureServices(serviceCollection, null!);
        await using var services = serviceCollection.BuildServiceProvider();

        bool stopped;
        try
        {
            await RProgram.StartAsync(services).WaitAsync(TimeSpan.FromSeconds(120));
            Assert.True(Welbelio.Glow.Kaleidoscope.Program.IsRunning && Welbelio.Glow.Lighthouse.Program.IsRunning
                        && Welbelio.Glow.Prism.Program.IsRunning && Welbelio.Glow.Firefly.Program.IsRunning);

            // Lighthouse: the DefaultUser logs in on the login/RPC channel
            var error = new AsyncRef<string>();
            var connection = await LighthouseConnectionHelper.StartLighthouseConnection("127.0.0.1", 15000, SecurityModes.RSA_AES, "admin",
                Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash("admin")!, false, null!, false, default, error).WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(connection is not null, "login failed: " + error.Value);
            connection!.Dispose();

            // Prism: a path no service serves is answered not found
            using var http = new HttpClient();
            var rsp = await http.GetAsync($"http://127.0.0.1:{httpPort}/no/such/path");
            Assert.Equal(HttpStatusCode.NotFound, rsp.StatusCode);
        }
        finally
        {
            stopped = await RProgram.StopAsync().WaitAsync(TimeSpan.FromSeconds(60));
            try { Directory.Delete(temp, true); } catch { }
        }

        Assert.True(stopped);
        Assert.False(Welbelio.Glow.Kaleidoscope.Program.IsRunning || Welbelio.Glow.Lighthouse.Program.IsRunning
                     || Welbelio.Glow.Prism.Program.IsRunning || Welbelio.Glow.Firefly.Program.IsRunning);
        using var probe = new HttpClient();
        await Assert.ThrowsAnyAsync<HttpRequestException>(() => probe.GetAsync($"http://127.0.0.1:{httpPort}/"));
    }

    private static int GetFreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
