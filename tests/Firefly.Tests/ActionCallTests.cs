
using System.Text;
using System.Text.Json;
using Welbelio;
using Welbelio.Glow.Firefly;
using Welbelio.Glow.SDK;
using Xunit;
using Xunit.Abstractions;
using KFiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;

namespace Firefly.Tests;

/// <summary>
/// The example service hosted by a SrvHost process (started as Firefly starts it) and called the
/// way Prism's REST handler calls it: a PhotonActionRequest to the service's exchange, on the
/// shared topic of its deployment version, over the in-process Kaleidoscope.
/// </summary>
[Collection(ServiceCollectionDef.Name)]
public sealed class ActionCallTests(ServiceFixture fx, ITestOutputHelper output) : IAsyncLifetime
{
    IServiceProcessHost host = null!;
    KFiber fiber = null!;
    readonly CancellationTokenSource cts = new();
    System.Text.StringBuilder log = null!;

    public async Task InitializeAsync()
    {
        host = fx.NewProcessHost("firefly-tests-actions");
        await host.StartAsync();
        log = ServiceFixture.Pump(host, cts.Token);

        fiber = new KFiber(ServiceFixture.QuantumSpaceName, ServiceFixture.QuantumSpaceId, Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types,
            "prism-tests", "Prism", fx.ConnectionString, null!, null!, null!, null!, IsP2PEnabled: false);
        await fiber.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));

        // ready once Status answers
        var until = DateTime.UtcNow.AddSeconds(90);
        PhotonActionResponse? rsp = null;
        while (DateTime.UtcNow < until && host.IsStarted)
        {
            rsp = await CallAsync(Methods.GET, "Status", timeoutSeconds: 3);
            if (rsp is not null) break;
            await Task.Delay(500);
        }
        if (rsp is null)
            Assert.Fail("service did not answer (exited: " + !host.IsStarted + ")\n" + Log());
    }

    public async Task DisposeAsync()
    {
        try { fiber?.Dispose(); } catch { }
        try { await host.StopAsync(TimespanEx.FromSeconds(10)).WaitAsync(TimeSpan.FromSeconds(20)); } catch { }
        try { await host.DisposeAsync(); } catch { }
        cts.Cancel();
        output.WriteLine(Log());
    }

    string Log() { lock (log) return log.ToString(); }

    async Task<PhotonActionResponse?> CallAsync(Methods method, string action, string? jsonBody = null, Dictionary<string, Microsoft.Extensions.Primitives.StringValues>? query = null, int timeoutSeconds = 15)
    {
        // as Prism's Server.RESTHandler builds it
        var req = new PhotonActionRequest
        {
            RoutingKey = fiber.BuildRoutingKey(fx.Hologram.DeploymentVersion, Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, false),
            ServiceName = ServiceFixture.ServiceName,
            ModuleName = "Greeting",
            ActionName = action,
            Method = method,
            FullUrl = "http://localhost/" + ServiceFixture.ServiceName.ToLowerInvariant() + "/greeting/" + action.ToLowerInvariant(),
            Protocol = "HTTP/1.1",
            ContentType = jsonBody is null ? null : "application/json",
            ContentLength = jsonBody is null ? null : Encoding.UTF8.GetByteCount(jsonBody),
            Path = "/greeting/" + action.ToLowerInvariant(),
            Query = query,
        };
        if (jsonBody is not null)
            req.BodyZeroPayload = new ArraySegment<byte>(Encoding.UTF8.GetBytes(jsonBody));
        try
        {
            var rsp = await fiber.CallAsync(
                Welbelio.Glow.API.Internal.Fiber.Firefly.NameConstructor.ExchangeName(ServiceFixture.ServiceName),
                req.RoutingKey, req, CancellationToken.None, Timeout: TimespanEx.FromSeconds(timeoutSeconds))
                .AsTask().WaitAsync(TimeSpan.FromSeconds(timeoutSeconds + 5));
            return rsp as PhotonActionResponse;
        }
        catch (Exception ex)
        {
            output.WriteLine($"call {action}: {ex.GetType().Name}: {ex.Message}");
            return null;
        }
    }

    static string Body(PhotonActionResponse rsp) => rsp.BodyPayload is null ? "" : Encoding.UTF8.GetString(rsp.BodyPayload);

    [Fact]
    public async Task Hello_with_valid_body_returns_its_greeting()
    {
        var rsp = await CallAsync(Methods.POST, "Hello", "{\"Name\":\"Ana\",\"Language\":\"de\"}");
        Assert.NotNull(rsp);
        Assert.True(rsp!.StatusCode == HttpStatusCode.OK, $"{rsp.StatusCode}: {Body(rsp)}\n{Log()}");
        using var doc = JsonDocument.Parse(Body(rsp));
        var text = doc.RootElement.EnumerateObject().First(p => p.Name.Equals("Text", StringComparison.OrdinalIgnoreCase)).Value.GetString();
        Assert.Equal("Hallo, Ana", text);
    }

    [Fact]
    public async Task Hello_with_invalid_model_is_a_bad_request()
    {
        // Name is [Required]
        var rsp = await CallAsync(Methods.POST, "Hello", "{\"Language\":\"en\"}");
        Assert.NotNull(rsp);
        Assert.True(rsp!.StatusCode == HttpStatusCode.BadRequest, $"{rsp.StatusCode}: {Body(rsp)}\n{Log()}");
    }

    [Fact]
    public async Task Find_known_and_unknown_name()
    {
        var ok = await CallAsync(Methods.GET, "Find", query: new(StringComparer.OrdinalIgnoreCase) { ["name"] = "world" });
        Assert.NotNull(ok);
        Assert.True(ok!.StatusCode == HttpStatusCode.OK, $"{ok.StatusCode}: {Body(ok)}\n{Log()}");
        Assert.Contains("Hello, world", Body(ok));

        var missing = await CallAsync(Methods.GET, "Find", query: new(StringComparer.OrdinalIgnoreCase) { ["name"] = "nobody" });
        Assert.NotNull(missing);
        Assert.True(missing!.StatusCode == HttpStatusCode.NotFound, $"{missing.StatusCode}: {Body(missing)}\n{Log()}");
    }
}
