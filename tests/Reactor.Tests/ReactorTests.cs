using System.Net;
using Welbelio;
using Welbelio.Glow.Base;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;

namespace Reactor.Tests;

/// <summary>
/// Reactor runs Kaleidoscope, Lighthouse, Prism and Firefly in one process (ReactorFixture
/// starts it and, at the end, stops all four through Program.StopAsync): the four run, Lighthouse
/// takes the DefaultUser's login on 15000, and Prism answers HTTP.
/// </summary>
[Collection("Reactor")]
public sealed class ReactorTests(ReactorFixture fx)
{
    [Fact]
    public async Task Runs_its_four_servers_in_one_process()
    {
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
        var rsp = await http.GetAsync($"http://127.0.0.1:{fx.HttpPort}/no/such/path");
        Assert.Equal(HttpStatusCode.NotFound, rsp.StatusCode);
    }
}
