using System.Net;
using Welbelio;
using Welbelio.Glow.Lighthouse;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;
using IPFiltering = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering;
using CookieToken = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GenerateMaintenanceCookieToken;

namespace Lighthouse.Tests;

/// <summary>
/// A quantum space's rules set in Lighthouse the way Blaze and the CLI set them (IP filters on the
/// space's channel, the rate limit with the space edit, maintenance mode), reaching Prism through
/// Lighthouse's announcements and hail, and Prism refusing what they say. The spaces have no
/// deployment: a request Prism lets through reaches routing, which answers 404. Part of
/// PrismRoutingTests, so it shares that class's Prism (a static Program, started once per process);
/// the test names start with PrismRules (run them with --filter FullyQualifiedName~PrismRules).
/// </summary>
public sealed partial class PrismRoutingTests
{
    [Fact]
    public async Task PrismRules_ip_filter_set_in_lighthouse_refuses_in_prism_until_lifted()
    {
        var (admin, space, http) = await NewRulesSpaceAsync();
        await using var _ = admin;
        using var __ = http;
        await using var channel = await admin.MainChannel.CreateNewChannelAsync<AsyncChannel>(new OpenChannel.Request { Id = space.Id },
            ErrorCode: new AsyncRef<int>(), ErrorMessage: new AsyncRef<string>()).WaitAsync(TimeSpan.FromSeconds(30));

        // only another address let in: this client (127.0.0.1) is refused
        var added = await channel.SendRequestAsync<IPFiltering.AddEdit.Response>(new IPFiltering.AddEdit.Request { Name = "only_lan", IsEnabled = true, DenyIPs = "*", ExcludeIPs = "10.0.0.1" }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.IsSuccess, added.Message);
        await WaitForPrismStatusAsync(http, HttpStatusCode.BadRequest);

        // the edited rule excludes this client too
        var edited = await channel.SendRequestAsync<IPFiltering.AddEdit.Response>(new IPFiltering.AddEdit.Request { Id = added.Id, Name = "only_lan", IsEnabled = true, DenyIPs = "*", ExcludeIPs = "10.0.0.1, 127.0.0.1" }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(edited.IsSuccess, edited.Message);
        await WaitForPrismStatusAsync(http, HttpStatusCode.NotFound);

        // denied by address; deleting the rule lets it in again
        edited = await channel.SendRequestAsync<IPFiltering.AddEdit.Response>(new IPFiltering.AddEdit.Request { Id = added.Id, Name = "only_lan", IsEnabled = true, DenyIPs = "127.0.0.1" }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(edited.IsSuccess, edited.Message);
        await WaitForPrismStatusAsync(http, HttpStatusCode.BadRequest);
        var deleted = await channel.SendRequestAsync<IPFiltering.Delete.Response>(new IPFiltering.Delete.Request { Id = added.Id }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(deleted.IsSuccess, deleted.Message);
        await WaitForPrismStatusAsync(http, HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task PrismRules_rate_limit_set_in_lighthouse_refuses_in_prism_past_its_count()
    {
        var (admin, space, http) = await NewRulesSpaceAsync();
        await using var _ = admin;
        using var __ = http;

        // the space edit Blaze's form sends, with a limit of 5 requests per client and minute
        var edit = await SendMain<qSpaceManagement.Edit.Response>(admin, new qSpaceManagement.Edit.Request { qSpaceId = space.Id, qSpaceName = space.Name, GlobalRateLimit = 5 });
        Assert.True(edit.IsSuccess, edit.Message);
        var served = 0;
        for (var i = 0; i < 30 && (await http.GetAsync("x")).StatusCode == HttpStatusCode.NotFound; i++) served++;
        Assert.InRange(served, 5, 29);
        Assert.Equal(HttpStatusCode.TooManyRequests, (await http.GetAsync("x")).StatusCode);

        // a higher limit serves the client again
        edit = await SendMain<qSpaceManagement.Edit.Response>(admin, new qSpaceManagement.Edit.Request { qSpaceId = space.Id, qSpaceName = space.Name, GlobalRateLimit = 1000 });
        Assert.True(edit.IsSuccess, edit.Message);
        await WaitForPrismStatusAsync(http, HttpStatusCode.NotFound);
    }

    [Fact]
    public async Task PrismRules_maintenance_mode_refuses_all_but_the_maintenance_cookie()
    {
        var (admin, space, http) = await NewRulesSpaceAsync();
        await using var _ = admin;
        using var __ = http;

        // what the CLI's 'qspace maintenance_enable' sends
        var set = await SendMain<qSpaceManagement.SetMaintenance.Response>(admin, new qSpaceManagement.SetMaintenance.Request { qSpaceId = space.Id, IsInMaintenance = true });
        Assert.True(set.IsSuccess, set.Message);
        await WaitForPrismStatusAsync(http, HttpStatusCode.ServiceUnavailable);

        // Blaze's maintenance link: a token from Lighthouse, opened on Prism, sets the cookie
        await using var channel = await admin.MainChannel.CreateNewChannelAsync<AsyncChannel>(new OpenChannel.Request { Id = space.Id },
            ErrorCode: new AsyncRef<int>(), ErrorMessage: new AsyncRef<string>()).WaitAsync(TimeSpan.FromSeconds(30));
        var token = await channel.SendRequestAsync<CookieToken.Response>(new CookieToken.Request()).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(token.IsSuccess, token.Message);
        var cookieSet = await http.GetAsync("$glow$/maintenance/cookie/set?token=" + Uri.EscapeDataString(token.Token));
        Assert.Equal(HttpStatusCode.OK, cookieSet.StatusCode);
        var cookie = cookieSet.Headers.GetValues("Set-Cookie").Single().Split(';')[0];

        using var withCookie = new HttpRequestMessage(HttpMethod.Get, "x") { Headers = { { "Cookie", cookie } } };
        Assert.Equal(HttpStatusCode.NotFound, (await http.SendAsync(withCookie)).StatusCode);
        Assert.Equal(HttpStatusCode.ServiceUnavailable, (await http.GetAsync("x")).StatusCode);
    }

    /// <summary>A new space, once Prism knows it; the client names it in Prism's space header.</summary>
    async Task<(Client admin, QuantumSpaceInfo space, HttpClient http)> NewRulesSpaceAsync()
    {
        await prism.EnsureStartedAsync(fx);
        var name = "rules" + Guid.NewGuid().ToString("N")[..8];
        var admin = await fx.LoginAsAdminAsync();
        var created = await SendMain<qSpaceManagement.Create.Response>(admin, new qSpaceManagement.Create.Request { qSpaceName = name });
        Assert.True(created.IsSuccess, created.Message);
        // Prism learns a space without a deployment on its next hail of Lighthouse (every 60 s): hail now
        var hail = typeof(Welbelio.Glow.Prism.Program).Assembly.GetType("Welbelio.Glow.Prism.LighthouseHail")!.GetMethod("HailAsync")!;
        Assert.True(await ((Task<bool>)hail.Invoke(null, null)!).WaitAsync(TimeSpan.FromSeconds(30)));
        var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{prism.HttpPort}/") };
        http.DefaultRequestHeaders.Add(SpaceHeader, name);
        await WaitForPrismStatusAsync(http, HttpStatusCode.NotFound);
        return (admin, Registry.QuantumSpaces2[name], http);
    }

    /// <summary>Waits (up to 10 s) for Prism to answer GET /x with status.</summary>
    static async Task WaitForPrismStatusAsync(HttpClient http, HttpStatusCode status)
    {
        HttpStatusCode last = 0;
        for (var until = DateTime.UtcNow.AddSeconds(10); DateTime.UtcNow < until && last != status; await Task.Delay(200))
            last = (await http.GetAsync("x")).StatusCode;
        Assert.Equal(status, last);
    }

    static Task<T> SendMain<T>(Client c, object req) where T : class
        => ((CommonRPCChannelBase)c.MainChannel).SendRequestAsync<T>(req, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
}
