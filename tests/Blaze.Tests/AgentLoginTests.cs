using Microsoft.Extensions.Logging.Abstractions;
using Welbelio.Glow.Base.GUI.Dekstop.Blazor;
using Welbelio.Glow.Blaze;
using Welbelio.Glow.Blaze.Transports;
using Xunit;
using AgentLoginPage = Welbelio.Glow.Reactor.Agent.Pages.LoginPage;
using AgentSettings = Welbelio.Glow.Reactor.Agent.Properties.Settings;

namespace Lighthouse.Tests;

/// <summary>
/// The Reactor Agent's login page against the fixture's Lighthouse: it logs in with the agent's
/// settings (ReactorIP, ReactorUser, ReactorPassword) through Blaze's transport and connection
/// manager, and a wrong password in the settings is refused with Lighthouse's message.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class AgentLoginTests
{
    public AgentLoginTests(LighthouseFixture fx) { }

    [Fact]
    public async Task AgentLogin_WithItsSettings_Connects_AndAWrongPasswordIsRefused()
    {
        var settings = AgentSettings.Default;
        settings.ReactorIP = "127.0.0.1";
        settings.ReactorUser = LighthouseFixture.AdminUsername;
        settings.ReactorPassword = LighthouseFixture.AdminPassword;

        var platform = new PlatformServices(settings);
        var transport = new SPChannelConnection(platform, NoopCloudAccountService.Instance);
        var manager = new ConnectionManager(NullLogger<ConnectionManager>.Instance, new BlazeTestNavigationManager(), transport, platform);

        await AgentLoginPage.ConnectAsync(transport, manager, settings, CancellationToken.None);
        Assert.True(manager.IsConnected);
        Assert.Equal(LighthouseFixture.AdminUsername, Registry.ConnectionInfo.Username);
        Assert.Equal("Administrator", Registry.ConnectionInfo.UserRole);

        settings.ReactorPassword = "not-the-password";
        var refused = await Assert.ThrowsAnyAsync<Exception>(() => AgentLoginPage.ConnectAsync(transport, manager, settings, CancellationToken.None));
        Assert.Contains("Incorrect password.", refused.Message);
    }

    sealed class BlazeTestNavigationManager : Microsoft.AspNetCore.Components.NavigationManager
    {
        public BlazeTestNavigationManager() => Initialize("http://127.0.0.1/", "http://127.0.0.1/");
        protected override void NavigateToCore(string uri, Microsoft.AspNetCore.Components.NavigationOptions options) { }
    }
}
