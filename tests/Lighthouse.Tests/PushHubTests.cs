using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.SignalR.Client;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;

namespace Lighthouse.Tests;

/// <summary>
/// Prism's SignalR push hub (/Glow.SignalR), reached through the example service's push-hub module
/// (ExampleService/Push, a PushHubModule): a SignalR client connects through Prism for the space
/// named in the header, and its hub call Call("Hello", body) reaches the module's PUSH_CALL action,
/// whose result comes back as the call's return, and the greeting the action pushes to the
/// service's clients (Prism's push bus) reaches the client as topic "Greeted". Part of
/// PrismRoutingTests, so it shares that class's Prism and Firefly (both static Programs, started
/// once per process).
/// </summary>
public sealed partial class PrismRoutingTests
{
    [Fact]
    public async Task PushHub_call_through_prism_reaches_the_service_module()
    {
        var space = await PushSpaceAsync();

        await using var hub = PushHub(space);
        var pushed = new TaskCompletionSource<JsonElement>(TaskCreationOptions.RunContinuationsAsynchronously);
        hub.On<JsonElement>("Greeted", m => pushed.TrySetResult(m));
        await hub.StartAsync().WaitAsync(TimeSpan.FromSeconds(15));

        // the payload as a JSON element: the .NET client would camel-case an object's properties
        var reply = await hub.InvokeAsync<JsonElement>("Call", "Hello", JsonDocument.Parse("{\"Name\":\"Ada\"}").RootElement).WaitAsync(TimeSpan.FromSeconds(15));
        Assert.Equal("Hello, Ada", reply.GetProperty("Text").GetString());

        // and the service's push of the greeting reaches the client
        var greeted = await pushed.Task.WaitAsync(TimeSpan.FromSeconds(15));
        Assert.Equal("Hello, Ada", greeted.GetProperty("Text").GetString());
    }

    [Fact]
    public async Task PushHub_service_probes_asks_and_disconnects_a_client_through_prism()
    {
        var space = await PushSpaceAsync();
        await using var asked = PushHub(space);
        await using var asker = PushHub(space);
        // the asked client answers the service's push call through the hub, echoing the question
        asked.On<JsonElement, int, bool>("Asked", (question, correlationId, _) =>
            asked.SendAsync("Response", correlationId, JsonSerializer.SerializeToElement(new { Text = question.GetRawText() })));
        var closed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        asked.Closed += _ => { closed.TrySetResult(); return Task.CompletedTask; };
        await Task.WhenAll(asked.StartAsync(), asker.StartAsync()).WaitAsync(TimeSpan.FromSeconds(15));
        var askedId = "Json:" + asked.ConnectionId;

        // a call the service refuses (no Name) comes back with its status, not as an unanswered call
        var refused = await Assert.ThrowsAsync<Microsoft.AspNetCore.SignalR.HubException>(() => asker.InvokeAsync<JsonElement>("Call", "Ask", JsonDocument.Parse("{}").RootElement).WaitAsync(TimeSpan.FromSeconds(15)));
        Assert.Contains("400 BadRequest", refused.Message);

        // the service probes the asked client, gets its answer to a push call, then disconnects it
        var result = await asker.InvokeAsync<JsonElement>("Call", "Ask", JsonSerializer.SerializeToElement(new { Name = askedId })).WaitAsync(TimeSpan.FromSeconds(15));
        Assert.True(result.GetProperty("Connected").GetBoolean());
        Assert.Contains(askedId, result.GetProperty("Answer").GetString());
        Assert.Equal("Success", result.GetProperty("Disconnected").GetString());
        await closed.Task.WaitAsync(TimeSpan.FromSeconds(15));
    }

    static Task<string>? pushSpace;

    /// <summary>A space with the example service deployed and answering, made once for the push hub tests.</summary>
    Task<string> PushSpaceAsync()
    {
        lock (typeof(PrismRoutingTests))
            return pushSpace ??= newPushSpaceAsync();
    }

    async Task<string> newPushSpaceAsync()
    {
        await prism.EnsureStartedAsync(fx);
        var space = "push" + Guid.NewGuid().ToString("N")[..8];

        var admin = await fx.LoginAsAdminAsync();
        var created = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<qSpaceManagement.Create.Response>(
            new qSpaceManagement.Create.Request { qSpaceName = space, GlobalRateLimit = 90000 }, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.IsSuccess, created.Message);
        admin.Dispose();

        var (code, output) = await RunAsync("dotnet", [Path.Combine(AppContext.BaseDirectory, "Welbelio.Glow.Deployer.dll"), space,
            $"{LighthouseFixture.AdminUsername}:{LighthouseFixture.AdminPassword}", Path.Combine(Glow.Tests.ExampleHologram.FindExampleDir(), "ExampleService.pgproject"), "127.0.0.1"], TimeSpan.FromMinutes(4));
        Assert.True(code == 0 && output.Contains("Deployment completed successfully"), $"Deployer failed ({code}):\n{output}");

        // the service answers once Prism knows the deployment and Firefly runs it
        // (a request sent while the service starts may go unanswered: each try has a short timeout)
        using var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{prism.HttpPort}/"), Timeout = TimeSpan.FromSeconds(3) };
        http.DefaultRequestHeaders.Add(SpaceHeader, space);
        for (var until = DateTime.UtcNow.AddSeconds(90); DateTime.UtcNow < until; await Task.Delay(500))
            try { if ((await http.GetAsync("ExampleService/Greeting/Status")).StatusCode == HttpStatusCode.OK) break; }
            catch (TaskCanceledException) { }
        return space;
    }

    HubConnection PushHub(string space) => new HubConnectionBuilder()
        .WithUrl($"http://127.0.0.1:{prism.HttpPort}/ExampleService/Push", o => o.Headers[SpaceHeader] = space)
        .Build();
}
