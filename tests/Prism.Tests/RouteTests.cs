using Welbelio.Glow.Prism;
using Welbelio.Glow.Prism.REST;
using Welbelio.Glow.Prism.Types;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Xunit;

namespace Prism.Tests;

/// <summary>
/// The route rule: a request path is mapped by the space's RESTRouter (built from the hologram's
/// Prism schema) through Helpers.GetHookFromUri to a service/module/action, or not at all.
/// </summary>
[Collection("Prism")]
public sealed class RouteTests
{
    static QuantumSpaceInfo NewSpaceWithShop()
    {
        var qs = PrismEnv.NewQuantumSpace(7001, "route.test");
        var schema = new Schema
        {
            Services =
            [
                new ServiceDescriptor
                {
                    Name = "Shop",
                    Modules = [new ModuleDescriptor { Name = "Orders" }],
                    RestRoutes =
                    [
                        new RestRoute { ServiceName = "Shop", ModuleName = "Orders", ActionName = "List", Method = Methods.GET },
                        new RestRoute { ServiceName = "Shop", ModuleName = "Orders", ActionName = "Create", Method = Methods.POST },
                    ],
                },
            ],
        };
        Assert.True(qs.RESTHookRouter.SetSchema("Shop", 1, 1, schema));
        return qs;
    }

    static RestRoute? Route(QuantumSpaceInfo qs, string path, Methods method, out RESTRouter.ServiceInfo srv, out RESTRouter.ModuleInfo mod, out RESTRouter.ActionInfo act, out HttpStatusCode? code)
    {
        var url = new Uri2("http", "route.test", 80, path, null);
        StringSplitQueue.Reader args = default;
        return Helpers.GetHookFromUri(ref qs, ref url, method, Methods.NONE, null, ref args,
            new Microsoft.AspNetCore.Http.HeaderDictionary(),
            out _, out _, out code, out _, out _, out _, out srv, out mod, out act);
    }

    [Fact]
    public void Path_maps_to_service_module_action()
    {
        var qs = NewSpaceWithShop();
        var hook = Route(qs, "/shop/orders/list", Methods.GET, out var srv, out var mod, out var act, out var code);

        Assert.NotNull(hook);
        Assert.Null(code);
        Assert.Equal("Shop", hook!.ServiceName);
        Assert.Equal("Orders", hook.ModuleName);
        Assert.Equal("List", hook.ActionName);
        Assert.Equal("Shop", srv.Name);
        Assert.Equal("Orders", mod.Name);
        Assert.Equal("List", act.Name);
    }

    [Fact]
    public void Method_selects_the_action_of_its_verb()
    {
        var qs = NewSpaceWithShop();
        Assert.Equal("Create", Route(qs, "/shop/orders/create", Methods.POST, out _, out _, out _, out _)?.ActionName);
        // "Create" is a POST action: a GET on it finds no route
        Assert.Null(Route(qs, "/shop/orders/create", Methods.GET, out _, out _, out _, out _));
    }

    [Fact]
    public void Unknown_paths_are_not_mapped()
    {
        var qs = NewSpaceWithShop();

        Assert.Null(Route(qs, "/shop/orders/nosuchaction", Methods.GET, out _, out _, out _, out _));
        Assert.Null(Route(qs, "/shop/nosuchmodule/list", Methods.GET, out _, out _, out _, out _));

        var hook = Route(qs, "/nosuchservice/orders/list", Methods.GET, out var srv, out _, out _, out var code);
        Assert.Null(hook);
        Assert.Null(srv);
        Assert.Equal(HttpStatusCode.NotFound, code);
    }
}
