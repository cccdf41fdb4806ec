using Welbelio;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;
using Xunit;

namespace Lighthouse.Tests;

/// <summary>
/// The connection page's "fetch server key" button against the fixture's Lighthouse: its
/// key-only connection is refused at negotiation (it logs no one in), and the button must still
/// come back with the server's key within a few seconds, not after the 80 s negotiation timeout.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class ServerKeyTests
{
    public ServerKeyTests(LighthouseFixture fx) { }

    [Fact]
    public async Task FetchServerKey_ReturnsTheKeyQuickly()
    {
        var page = new BlazeTests.TestPage(); // the fingerprint prompt is confirmed, errors are kept
        var vm = new CreateConnectionViewModel(page, null!, Path.GetTempPath(), false) { txt_HostName = "127.0.0.1", txt_Port = LighthouseFixture.ChannelPort.ToString() };

        var fetch = vm.btn_Fetch_ServerKey_Click();
        Assert.Same(fetch, await Task.WhenAny(fetch, Task.Delay(TimeSpan.FromSeconds(15))));
        await fetch;

        Assert.Empty(page.Errors);
        Assert.False(string.IsNullOrWhiteSpace(vm.server_key));
        Assert.Equal(Welbelio.Cryptography.Asymmetric.Common.GetFingerprint(vm.server_key), vm.txt_ServerKeyFingerprint);
    }
}
