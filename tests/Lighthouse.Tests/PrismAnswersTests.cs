using System.Net;
using System.Text;
using System.Text.Json;
using Welbelio.Glow.Lighthouse;
using Xunit;
using EnableDisable = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable;

namespace Lighthouse.Tests;

/// <summary>
/// Prism's answers for the example service deployed in the push hub tests' space (a refused body,
/// unknown paths) and its logging to Lighthouse (the request's ray, client log lines posted with
/// the token the request was issued), and a service disabled on Blaze's Services page. Part of
/// PrismRoutingTests, so it shares that class's Prism and Firefly.
/// </summary>
public sealed partial class PrismRoutingTests
{
    [Fact]
    public async Task PrismAnswers_model_validation_as_problem_details_and_404_for_unknown_paths()
    {
        using var http = await ExampleHttpAsync();

        // the service's field errors come back as problem details
        var invalid = await http.PostAsync("ExampleService/Greeting/Hello", new StringContent("{\"Language\":\"en\"}", Encoding.UTF8, "application/json"));
        Assert.Equal(HttpStatusCode.BadRequest, invalid.StatusCode);
        using var problem = JsonDocument.Parse(await invalid.Content.ReadAsStringAsync());
        var error = Assert.Single(problem.RootElement.GetProperty("errors").EnumerateArray());
        Assert.Equal("Name", Assert.Single(error.GetProperty("memberNames").EnumerateArray()).GetString());
        Assert.Contains("required", error.GetProperty("message").GetString());

        // a path no module, action or file of the space takes
        foreach (var path in new[] { "ExampleService/NoSuchModule/Status", "ExampleService/Greeting/NoSuchAction", "nope.html", "ExampleService/nope.html" })
            Assert.Equal(HttpStatusCode.NotFound, (await http.GetAsync(path)).StatusCode);
    }

    [Fact]
    public async Task PrismLogging_request_ray_and_client_lines_posted_with_its_token_are_stored_by_lighthouse()
    {
        using var http = await ExampleHttpAsync();

        // a client collecting its logs asks for a token with its request (GlowRestClient's header)
        using var request = new HttpRequestMessage(HttpMethod.Get, "ExampleService/Greeting/Status") { Headers = { { "X-Ray-Logging-Token", "request" } } };
        var rsp = await http.SendAsync(request);
        Assert.Equal(HttpStatusCode.OK, rsp.StatusCode);
        var rayId = rsp.Headers.GetValues("X-RayId").Single();
        var token = rsp.Headers.GetValues("X-Ray-Logging-Token").Single();

        var line = "client line " + Guid.NewGuid().ToString("N");
        HttpRequestMessage submit(string body) => new(HttpMethod.Post, "$glow$/logging/submit")
        {
            Headers = { { "X-Ray-Logging-Token", token } },
            Content = new StringContent(body, Encoding.UTF8, "application/json"),
        };
        Assert.Equal(HttpStatusCode.BadRequest, (await http.SendAsync(submit("{not json"))).StatusCode);
        Assert.Equal(HttpStatusCode.NoContent, (await http.SendAsync(submit(JsonSerializer.Serialize(new { Messages = new[] { new { LogLevel = 3, Category = "Client", Message = line } } })))).StatusCode);

        // Prism's own lines of the request and the client's, under the request's ray
        var spaceId = Registry.QuantumSpaces2[await PushSpaceAsync()].Id;
        var bus = new BusTests(fx);
        for (var until = DateTime.UtcNow.AddSeconds(30); ; await Task.Delay(500))
        {
            var entries = (await bus.ReadRayAsync(spaceId, rayId, TimeSpan.FromSeconds(30))).Entries!;
            if (entries.Any(e => e.Message?.StartsWith("Response completed.") == true) && entries.Any(e => e.Message == line && e.Category == "Client"))
                break;
            Assert.True(DateTime.UtcNow < until, "ray entries: " + string.Join(" | ", entries.Select(e => e.Message)));
        }
    }

    [Fact]
    public async Task PrismAnswers_503_for_a_disabled_service_and_200_once_it_is_enabled_again()
    {
        using var http = await ExampleHttpAsync();
        http.Timeout = TimeSpan.FromSeconds(3);
        await using var admin = await fx.LoginAsAdminAsync();
        var channel = await BusTests.OpenQuantumSpaceChannelAsync(admin, Registry.QuantumSpaces2[await PushSpaceAsync()].Id);
        foreach (var (enable, status) in new[] { (false, HttpStatusCode.ServiceUnavailable), (true, HttpStatusCode.OK) })
        {
            // the request of Blaze's Services page Disable / Enable
            var rsp = await channel.SendRequestAsync<EnableDisable.Response>(new EnableDisable.Request { ServiceName = "ExampleService", Enable = enable }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(rsp.IsSuccess, rsp.Message);
            HttpStatusCode got = 0;
            for (var until = DateTime.UtcNow.AddSeconds(90); DateTime.UtcNow < until && got != status; await Task.Delay(500))
                try { got = (await http.GetAsync("ExampleService/Greeting/Status")).StatusCode; } catch (TaskCanceledException) { }
            Assert.Equal(status, got);
        }
    }

    async Task<HttpClient> ExampleHttpAsync()
    {
        var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{prism.HttpPort}/") };
        http.DefaultRequestHeaders.Add(SpaceHeader, await PushSpaceAsync());
        return http;
    }
}
