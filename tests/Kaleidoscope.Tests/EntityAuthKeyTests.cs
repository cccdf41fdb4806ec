using Welbelio.Glow.Kaleidoscope.Client;
using Xunit;
using Xunit.Abstractions;
using EntityKeys = Glow.Tests.EntityKeys;
using KaleidoscopeAuthKey = Welbelio.Glow.API.Internal.Kaleidoscope.AuthKey;

namespace Kaleidoscope.Tests;

/// <summary>
/// The broker's Kaleidoscope key (Blaze's Entity AuthKey generator) decides which entity keys get in,
/// and with UseAutoDiscoveryServices the broker announces itself on the LAN to clients holding its key.
/// </summary>
[Collection(BrokerCollection.Name)]
public sealed class EntityAuthKeyTests(BrokerFixture broker, ITestOutputHelper output)
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task ForgedEntityKey_IsRefused_KeyMadeFromTheBrokersKey_IsAccepted()
    {
        broker.Configs.AllowUnauthenticatedClient = false;
        try
        {
            using (var madeUp = broker.NewClient("lh-1", "lh-key-1", "lh-signature", persistent: false))
            {
                Assert.False(await madeUp.StartConnection().WaitAsync(Wait));
                Assert.Contains("Invalid authentication signature", madeUp.LastConnectionErrorMessage ?? "");
            }

            var otherBrokers = EntityKeys.NewEntityKey(EntityKeys.NewKaleidoscopeKey(), "Test", "key-1");
            using (var forged = broker.NewClient("lh-1", otherBrokers.KeyId, otherBrokers.CreateConnectionSignature("lh-1", 0), persistent: false))
            {
                Assert.False(await forged.StartConnection().WaitAsync(Wait));
                Assert.Contains("Invalid authentication signature", forged.LastConnectionErrorMessage ?? "");
            }

            // signed for another entity id
            var key = EntityKeys.NewEntityKey(broker.EntityAuthKey, "Test", "key-1");
            using (var otherEntity = broker.NewClient("lh-1", key.KeyId, key.CreateConnectionSignature("lh-2", 0), persistent: false))
                Assert.False(await otherEntity.StartConnection().WaitAsync(Wait));

            using var accepted = broker.NewClient("lh-1", key.KeyId, key.CreateConnectionSignature("lh-1", 0), persistent: false);
            Assert.True(await accepted.StartConnection().WaitAsync(Wait), accepted.LastConnectionErrorMessage);
        }
        finally
        {
            broker.Configs.AllowUnauthenticatedClient = true;
        }
    }

    /// <summary>
    /// A fiber with Host=auto and the broker's public key and salt in its connection string (what an
    /// entity key carries) hears the broker's LAN announcement with its client port. Needs a network
    /// interface that carries broadcasts (the announcements go to 255.255.255.255).
    /// </summary>
    [Fact]
    public async Task LanAnnouncement_IsFoundByClientWithTheBrokersKey()
    {
        if (!System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Any(n => n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback
                && n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)))
        {
            output.WriteLine("no network interface but loopback: no broadcast can be sent, nothing checked");
            return;
        }
        var key = KaleidoscopeAuthKey.Deserialize(broker.EntityAuthKey)!;
        var publicKey = Welbelio.Cryptography.Asymmetric.Common.ExportPublicKeyFromPrivate(key.PrivateKey);
        using var fiber = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber("Glow.System", 0L, Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types, "lan-client", "Lighthouse",
                                                                    $"Host=auto;p2p=false;authoritypublickey={publicKey};authoritypublickeysalt={key.Salt}",
                                                                    null, null, null, null);
        var found = await ((Welbelio.SPChannel.IDiscoveryService)fiber.DiscoveryService).Query().WaitAsync(TimeSpan.FromSeconds(15));
        Assert.NotNull(found);
        Assert.Contains(found, e => e.port == broker.Port);
    }
}
