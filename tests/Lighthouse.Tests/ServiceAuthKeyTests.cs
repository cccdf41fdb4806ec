using ServiceAuthKey = Welbelio.Glow.API.Internal.ServiceAuthKey;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.Lighthouse;
using Welbelio.SPChannel.Channels;
using Xunit;
using AddKey = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add;
using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;

namespace Lighthouse.Tests;

/// <summary>
/// A service's auth key as Lighthouse issues it (qSpace.Manage.ServiceAuthKey.Add) lets a client into
/// its space on Kaleidoscope, which asks Lighthouse (ServiceAuthKeyLogin) whether the key's nonce is known.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class ServiceAuthKeyTests(LighthouseFixture fx)
{
    [Fact]
    public async Task ClientHello_WithIssuedServiceKey_IsAccepted_WithUnknownNonce_IsRefused()
    {
        var space = Registry.QuantumSpaces2["Default"];
        string key;
        await using (var admin = await fx.LoginAsAdminAsync())
        await using (var channel = await admin.MainChannel.CreateNewChannelAsync<AsyncChannel>(new OpenChannel.Request { Id = space.Id }, ErrorCode: new(), ErrorMessage: new()).WaitAsync(TimeSpan.FromSeconds(30)))
        {
            var rsp = await channel.SendRequestAsync<AddKey.Response>(new AddKey.Request { KeyName = "svckey" + Guid.NewGuid().ToString("N")[..8], ServiceName = "Greeting" })
                                   .AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(rsp.IsSuccess, rsp.Message);
            key = rsp.Key!;
        }

        ClientConnection Client(string authKey)
            => new(space.Name, space.Id, null, "127.0.0.1", fx.KaleidoscopePort.ToString(), "svc-" + Guid.NewGuid().ToString("N")[..8], "Test",
                   null, null, null, ServiceAuthKey.AuthKeyId, authKey, null, Transports.Sockets, false, 0, "Greeting", false);

        using (var accepted = Client(key))
            Assert.True(await accepted.StartConnection().WaitAsync(TimeSpan.FromSeconds(30)), accepted.LastConnectionErrorMessage);

        var unknown = ServiceAuthKey.DeserializeFromString(key);
        unknown.Nonce = "unknown" + Guid.NewGuid().ToString("N");
        using var refused = Client(unknown.SerializeToString());
        Assert.False(await refused.StartConnection().WaitAsync(TimeSpan.FromSeconds(30)));
        Assert.Contains("Invalid service auth key", refused.LastConnectionErrorMessage ?? "");
    }
}
