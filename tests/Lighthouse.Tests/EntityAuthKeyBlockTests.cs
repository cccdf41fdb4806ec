using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using BlockedKeys = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.BlockedEntityAuthKeys;

namespace Lighthouse.Tests;

/// <summary>
/// An entity key blocked in Lighthouse (Configure.BlockedEntityAuthKeys.Update, as Blaze's Admin ›
/// Manage sends it) is refused by Kaleidoscope, which asks Lighthouse (EntityAuthKeyCheck) at each
/// connect; unblocked, it gets in again.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class EntityAuthKeyBlockTests(LighthouseFixture fx)
{
    [Fact]
    public async Task EntityKey_BlockedInLighthouse_IsRefusedByKaleidoscope_UntilUnblocked()
    {
        var key = Glow.Tests.EntityKeys.NewEntityKey(fx.KaleidoscopeKey, "Firefly", "ff_" + Guid.NewGuid().ToString("N")[..8]);
        async Task<(bool connected, string? error)> ConnectAsync()
        {
            using var c = new ClientConnection("Glow.System", 0, null, "127.0.0.1", fx.KaleidoscopePort.ToString(), "ff-blocked", "Firefly",
                                               null, null, null, key.KeyId, key.CreateConnectionSignature("ff-blocked", 0), null, Transports.Sockets, false, 0, null, false);
            return (await c.StartConnection().WaitAsync(TimeSpan.FromSeconds(30)), c.LastConnectionErrorMessage);
        }
        async Task UpdateAsync(params string[] blocked)
        {
            await using var admin = await fx.LoginAsAdminAsync();
            var rsp = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<BlockedKeys.Update.Response>(
                new BlockedKeys.Update.Request { BlockedKeys = blocked.Select(k => new BlockedKeys.BlockAuthKeyInfo { KeyId = k, Comment = "test" }).ToList() },
                MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(rsp.IsSuccess, rsp.Message);
            await Task.Delay(1500); // Lighthouse caches the answer for a second
        }

        var (connected, error) = await ConnectAsync();
        Assert.True(connected, error);

        await UpdateAsync(key.KeyId);
        (connected, error) = await ConnectAsync();
        Assert.False(connected);
        Assert.Contains("blocked", error ?? "");

        await UpdateAsync();
        (connected, error) = await ConnectAsync();
        Assert.True(connected, error);
    }
}
