using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;

namespace ExampleService.Modules;

/// <summary>
/// Module "Push", the service's push hub (a PushHubModule, so its hologram marks it IsPushHub):
/// SignalR clients connect to ExampleService/Push through Prism, and a client's hub call
/// Call("Hello", {"Name": ...}) reaches Hello as a PUSH_CALL with the payload as its body; Hello
/// pushes its greeting to the service's clients as topic "Greeted".
/// </summary>
public sealed class PushModule : PushHubModule
{
    private static readonly PushTopic<Greeting> Greeted = new("Greeted");

    protected override Task OnDisconnected() => Task.CompletedTask;

    /// <summary>Answers the caller and pushes the greeting to every client of the service.</summary>
    [Action(Methods.PUSH_CALL)]
    public async Task<Greeting> Hello([FromBody] GreetingRequest request)
    {
        var greeting = new Greeting { Text = "Hello, " + request.Name };
        await PushBroadcastMessage(Greeted, greeting);
        return greeting;
    }
}
