using Microsoft.AspNetCore.SignalR;
using Welbelio.Glow.SDK;
using Xunit;
using SignalRPushClient = Welbelio.Glow.Prism.PushHub.SignalR.PushClient;

namespace Prism.Tests;

/// <summary>
/// A push to a SignalR client, as the push bus hands it over with the bus call's token: a push
/// whose token is cancelled while it is being sent fails, and the client stays connected.
/// </summary>
[Collection("Prism")]
public sealed class PushClientTests
{
    /// <summary>A connection on which "slow" topics never finish sending.</summary>
    sealed class Connection : IClientProxy
    {
        public Task SendCoreAsync(string method, object?[] args, CancellationToken cancellationToken = default)
            => method == "slow" ? Task.Delay(Timeout.Infinite, cancellationToken) : Task.CompletedTask;
    }

    [Fact]
    public async Task Cancelled_push_keeps_the_client_connected()
    {
        var qs = PrismEnv.NewQuantumSpace(7501, "push.test");
        var client = new SignalRPushClient
        {
            clientProxy = new Connection(),
            QuantumSpace = qs,
            ClientId = "Json:c1",
            Serializer = ClientId.Serializers.Json,
            Registered_Service = "Chat",
            Registered_Module = "Room",
        };

        using (var cts = new CancellationTokenSource(50))
            Assert.False(await client.Push("slow", [1], null, default, cts.Token));

        Assert.False(client.IsDisposed);
        Assert.True(await client.Push("news", [1], null, default, CancellationToken.None));
    }
}
