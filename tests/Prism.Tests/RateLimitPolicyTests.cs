using Welbelio.Glow.Prism;
using Welbelio.Glow.Prism.REST.Middleware;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Xunit;
using static Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor;

namespace Prism.Tests;

/// <summary>
/// The service's rate-limit policy (hologram RateLimit_Policies), as GlowRateLimitMiddleware
/// applies it to a routed request: past the policy's permits it answers 429 and the rest of the
/// pipeline does not run; the partition is per client IP.
/// </summary>
[Collection("Prism")]
public sealed class RateLimitPolicyTests
{
    [Fact]
    public async Task Policy_refuses_past_its_permits_per_ip()
    {
        var qs = PrismEnv.NewQuantumSpace(7301, "policy.test");
        var route = new RestRoute { ServiceName = "Api", ModuleName = "Items", ActionName = "Get", Method = Methods.GET };
        var schema = new Schema
        {
            Services =
            [
                new ServiceDescriptor
                {
                    Name = "Api",
                    Modules = [new ModuleDescriptor { Name = "Items" }],
                    RestRoutes = [route],
                    RateLimit_Policies = new()
                    {
                        ["two-a-minute"] = new RateLimit_Descriptor
                        {
                            PolicyType = RateLimit_Descriptor.RateLimitPolicyTypes.FixedWindow,
                            Window = 60,
                            PermitLimit = 2,
                            QueueLimit = 0,
                            PartitionKeySources = RateLimitPartitionKeySources.IP,
                        },
                    },
                    RateLimit_DefaultPolicy = "two-a-minute",
                },
            ],
        };
        Assert.True(qs.RESTHookRouter.SetSchema("Api", 1, 1, schema));
        var srv = qs.RESTHookRouter.GetServiceInfo("api");
        Assert.NotNull(srv);

        async Task<(int status, bool passed)> Send(string ip)
        {
            var ctx = PrismEnv.NewContext("policy.test", "/api/items/get", ip);
            IncomingRequestAnalyzerMiddleware.httpctxdata.AddOrUpdate(ctx, new IncomingRequestAnalyzerMiddleware.Data
            {
                qSpaceInfo = qs,
                ServiceInfo = srv!,
                Hook = route,
                IP = ip,
            });
            var passed = false;
            await GlowRateLimitMiddleware.InvokeAsync(ctx, _ => { passed = true; return Task.CompletedTask; });
            return (ctx.Response.StatusCode, passed);
        }

        Assert.True((await Send("198.18.0.1")).passed);
        Assert.True((await Send("198.18.0.1")).passed);
        var third = await Send("198.18.0.1");
        Assert.False(third.passed);
        Assert.Equal(429, third.status);

        // another client has its own permits
        Assert.True((await Send("198.18.0.2")).passed);
    }
}
