using Microsoft.AspNetCore.Http;
using Welbelio.Glow.Prism;
using Welbelio.Glow.Prism.REST.Middleware;
using Xunit;

namespace Prism.Tests;

/// <summary>
/// The IP filter and the global rate limit, as IncomingRequestAnalyzerMiddleware applies the
/// quantum space's settings to a request. The requests use a verb Prism does not know ("BREW"):
/// one that gets past both rules is then answered 405 by the analyzer's next check, so the
/// status tells which rule stopped it: 400 the IP filter, 429 the rate limit, 405 neither.
/// </summary>
[Collection("Prism")]
public sealed class RequestAnalyzerTests
{
    static async Task<int> Send(string host, string ip)
    {
        var ctx = PrismEnv.NewContext(host, "/x", ip, "BREW");
        var nextCalled = false;
        await IncomingRequestAnalyzerMiddleware.InvokeAsync(ctx, _ => { nextCalled = true; return Task.CompletedTask; });
        Assert.False(nextCalled);
        return ctx.Response.StatusCode;
    }

    [Fact]
    public async Task IP_filter_refuses_listed_and_wildcard_addresses()
    {
        var qs = PrismEnv.NewQuantumSpace(7101, "ipfilter.test");
        qs.GlobalRateLimit = -1;
        qs.IPFilters = new QuantumSpaceInfo.IPFilterInfo
        {
            Absolute = new() { ["10.0.0.5"] = [] },
            Wildchar_End = new() { ["192.168."] = ["192.168.1.1"] },   // "192.168.*" except 192.168.1.1
            Wildchar_Start = new() { [".99"] = [] },                   // "*.99"
        };

        Assert.Equal(400, await Send("ipfilter.test", "10.0.0.5"));
        Assert.Equal(400, await Send("ipfilter.test", "192.168.7.7"));
        Assert.Equal(400, await Send("ipfilter.test", "172.16.0.99"));
        Assert.Equal(3u, qs.Metrics_BlockedRequestCounter);

        Assert.Equal(405, await Send("ipfilter.test", "10.0.0.6"));
        Assert.Equal(405, await Send("ipfilter.test", "192.168.1.1"));   // excluded from its wildcard
        Assert.Equal(3u, qs.Metrics_BlockedRequestCounter);
    }

    [Fact]
    public async Task IP_filter_deny_all_lets_only_its_exclusions_in()
    {
        var qs = PrismEnv.NewQuantumSpace(7102, "denyall.test");
        qs.GlobalRateLimit = -1;
        qs.IPFilters = new QuantumSpaceInfo.IPFilterInfo
        {
            DenyAll = true,
            DenyAll_Exclusions = ["203.0.113.10"],
        };

        Assert.Equal(400, await Send("denyall.test", "203.0.113.11"));
        Assert.Equal(405, await Send("denyall.test", "203.0.113.10"));
    }

    [Fact]
    public async Task Global_rate_limit_refuses_past_its_limit_per_ip()
    {
        var qs = PrismEnv.NewQuantumSpace(7103, "ratelimit.test");
        qs.GlobalRateLimit = 3;
        // The counts are per-minute windows: the space's cleaner empties them on a pool thread
        // right after the space is made and then once a minute. Let that first pass go by (a probe
        // entry is gone once it ran; if it ran before the probe went in, the probe stays) so it
        // does not reset the count mid-test.
        qs.RateLimiterIncomingRequestCounter["probe"] = 1;
        for (var w = 0; w < 500 && !qs.RateLimiterIncomingRequestCounter.IsEmpty; w++) await Task.Delay(10);
        qs.RateLimiterIncomingRequestCounter.TryRemove("probe", out _);
        for (var i = 0; i < 3; i++)
            Assert.Equal(405, await Send("ratelimit.test", "198.51.100.1"));
        Assert.Equal(429, await Send("ratelimit.test", "198.51.100.1"));
        Assert.Equal(429, await Send("ratelimit.test", "198.51.100.1"));

        // the count is per client address
        Assert.Equal(405, await Send("ratelimit.test", "198.51.100.2"));
    }
}
