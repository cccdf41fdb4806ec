using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;

namespace ExampleService.Modules;

/// <summary>
/// Module "Push", the service's push hub (a PushHubModule, so its hologram marks it IsPushHub):
/// SignalR clients connect to ExampleService/Push through Prism, and a client's hub call
/// Call("Hello", {"Name": ...}) reaches Hello as a PUSH_CALL with the payload as its body; Hello
/// pushes its greeting to the service's clients as topic "Greeted". Ask reaches another client of
/// the hub through Prism's push bus: probe, push call, disconnect.
/// </summary>
public sealed class PushModule : PushHubModule
{
    private static readonly PushTopic<Greeting> Greeted = new("Greeted");
    private static readonly PushTopic<GreetingRequest, Greeting> Asked = new("Asked");

    protected override Task OnDisconnected() => Task.CompletedTask;

    /// <summary>Answers the caller and pushes the greeting to every client of the service.</summary>
    [Action(Methods.PUSH_CALL)]
    public async Task<Greeting> Hello([FromBody] GreetingRequest request)
    {
        var greeting = new Greeting { Text = "Hello, " + request.Name };
        await PushBroadcastMessage(Greeted, greeting);
        return greeting;
    }

    /// <summary>
    /// Asks the client whose id is the request's Name (a SignalR client's id is "Json:" and its
    /// connection id): whether it is connected, then its answer to topic "Asked" (a push call it
    /// answers through the hub's Response), then disconnects it; returns the three results.
    /// </summary>
    [Action(Methods.PUSH_CALL)]
    public async Task<AskResult> Ask([FromBody] GreetingRequest request)
    {
        var connected = await PushService.IsConnectedAsync(request.Name!);
        var answer = await PushCall(request.Name!, Asked, request);
        var dropped = await DisconnectPushClient(request.Name!);
        return new AskResult { Connected = connected, Answer = answer?.Text, Disconnected = dropped.ResultCode.ToString() };
    }
}

public sealed class AskResult
{
    public bool Connected { get; set; }
    public string? Answer { get; set; }
    public string? Disconnected { get; set; }
}
