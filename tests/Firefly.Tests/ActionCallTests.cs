
using System.Text;
using System.Text.Json;
using Welbelio;
using Welbelio.Glow.Firefly;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Photon;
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
public sealed class ActionCallTests(ServiceFixture fx, ITestOutputHelper output)
{
    Task<ServiceFixture.ActionHost> HostAsync() => fx.GetActionHostAsync();

    async Task<PhotonActionResponse> CallAsync(Methods method, string action, string? jsonBody = null, Dictionary<string, Microsoft.Extensions.Primitives.StringValues>? query = null)
    {
        var h = await HostAsync();
        var rsp = await h.CallAsync(method, action, jsonBody, query, 20);
        if (rsp is not PhotonActionResponse photon)
        {
            output.WriteLine(h.Log());
            Assert.Fail($"{action}: no action response ({rsp?.GetType().Name ?? "null"}: {(rsp as Welbelio.Glow.SDK.Fiber.FiberErrorMsg)?.Message})");
            return null!;
        }
        return photon;
    }

    /// <summary>
    /// An action that fails answers with a PhotonExceptionPacked (the service host's Program.OnRx catch), not with a
    /// PhotonActionResponse.
    /// </summary>
    async Task<PhotonExceptionPacked> CallErrorAsync(Methods method, string action, string? jsonBody = null, Dictionary<string, Microsoft.Extensions.Primitives.StringValues>? query = null)
    {
        var h = await HostAsync();
        var rsp = await h.CallAsync(method, action, jsonBody, query, 20);
        if (rsp is not PhotonExceptionPacked err)
        {
            output.WriteLine(h.Log());
            Assert.Fail($"{action}: no error response ({rsp?.GetType().Name ?? "null"}{(rsp is PhotonActionResponse a ? " " + a.StatusCode + ": " + Body(a) : "")})");
            return null!;
        }
        return err;
    }

    static string Body(PhotonActionResponse rsp) => rsp.BodyPayload is null ? "" : Encoding.UTF8.GetString(rsp.BodyPayload);

    [Fact]
    public async Task Hello_with_valid_body_returns_its_greeting()
    {
        var rsp = await CallAsync(Methods.POST, "Hello", "{\"Name\":\"Ana\",\"Language\":\"de\"}");
                Assert.True(rsp.StatusCode == HttpStatusCode.OK, $"{rsp.StatusCode}: {Body(rsp)}");
        using var doc = JsonDocument.Parse(Body(rsp));
        var text = doc.RootElement.EnumerateObject().First(p => p.Name.Equals("Text", StringComparison.OrdinalIgnoreCase)).Value.GetString();
        Assert.Equal("Hallo, Ana", text);
    }

    [Fact]
    public async Task Hello_with_invalid_model_is_a_bad_request()
    {
        // Name is [Required]
        var err = await CallErrorAsync(Methods.POST, "Hello", "{\"Language\":\"en\"}");
        Assert.True(err.StatusCode == 400, $"{err.StatusCode}: {err.ErrorMessage}");
        Assert.True(err.Flags.HasFlag(PhotonExceptionPacked.eFlags.IsModelValidationException), $"flags {err.Flags}: {err.ErrorMessage}");
    }

    [Fact]
    public async Task Find_known_name_returns_it()
    {
        var ok = await CallAsync(Methods.GET, "Find", query: new(StringComparer.OrdinalIgnoreCase) { ["name"] = "world" });
        Assert.True(ok.StatusCode == HttpStatusCode.OK, $"{ok.StatusCode}: {Body(ok)}");
        Assert.Contains("Hello, world", Body(ok));
    }

    [Fact]
    public async Task Find_unknown_name_is_not_found()
    {
        var err = await CallErrorAsync(Methods.GET, "Find", query: new(StringComparer.OrdinalIgnoreCase) { ["name"] = "nobody" });
        Assert.True(err.StatusCode == 404, $"{err.StatusCode}: {err.ErrorMessage}");
        Assert.Contains("nobody", err.ErrorMessage);
    }
}
