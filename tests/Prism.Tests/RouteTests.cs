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

    [Fact]
    public void Service_name_takes_only_its_own_segments()
    {
        // "Shop" and "Shop/Admin/Deep" share the service-name tree: "/shop/admin/..." passes the
        // "admin" node, but only "/shop/admin/deep/..." names the deeper service.
        var qs = PrismEnv.NewQuantumSpace(7002, "route2.test");
        var schema = new Schema
        {
            Services =
            [
                new ServiceDescriptor
                {
                    Name = "Shop",
                    Modules = [new ModuleDescriptor { Name = "Admin" }],
                    RestRoutes = [new RestRoute { ServiceName = "Shop", ModuleName = "Admin", ActionName = "List", Method = Methods.GET }],
                },
                new ServiceDescriptor
                {
                    Name = "Shop/Admin/Deep",
                    Modules = [new ModuleDescriptor { Name = "Orders" }],
                    RestRoutes = [new RestRoute { ServiceName = "Shop/Admin/Deep", ModuleName = "Orders", ActionName = "List", Method = Methods.GET }],
                },
            ],
        };
        Assert.True(qs.RESTHookRouter.SetSchema("Shop", 1, 1, schema));

        var hook = Route(qs, "/shop/admin/list", Methods.GET, out var srv, out _, out _, out _);
        Assert.Equal("Shop", srv?.Name);
        Assert.Equal("Admin", hook?.ModuleName);
        Assert.Equal("List", hook?.ActionName);

        hook = Route(qs, "/shop/admin/deep/orders/list", Methods.GET, out srv, out _, out _, out _);
        Assert.Equal("Shop/Admin/Deep", srv?.Name);
        Assert.Equal("Orders", hook?.ModuleName);
    }

    [Fact]
    public void Dynamic_routing_rule_of_only_an_asterisk_covers_the_whole_service()
    {
        var qs = PrismEnv.NewQuantumSpace(7003, "route3.test");
        var schema = new Schema
        {
            Services =
            [
                new ServiceDescriptor
                {
                    Name = "Shop",
                    Modules = [new ModuleDescriptor { Name = "Orders" }],
                    RestRoutes = [new RestRoute { ServiceName = "Shop", ModuleName = "Orders", ActionName = "List", Method = Methods.GET }],
                    DynamicRoutingRules = ["*"],
                },
            ],
        };
        Assert.True(qs.RESTHookRouter.SetSchema("Shop", 1, 1, schema));

        var srv = qs.RESTHookRouter.GetServiceInfo("shop");
        Assert.NotNull(srv);
        Assert.True(qs.RESTHookRouter.MatchesDynamicRule(srv, "/shop/any/page"));
        Assert.NotNull(Route(qs, "/shop/orders/list", Methods.GET, out _, out _, out _, out _));
    }

    [Fact]
    public void Static_file_outside_wwwroot_is_found_only_under_its_own_path()
    {
        var qs = PrismEnv.NewQuantumSpace(7004, "route4.test");
        var schema = new Schema
        {
            Services =
            [
                new ServiceDescriptor
                {
                    Name = "Shop",
                    Modules = [new ModuleDescriptor { Name = "Orders" }],
                    RestRoutes = [new RestRoute { ServiceName = "Shop", ModuleName = "Orders", ActionName = "List", Method = Methods.GET }],
                    Files =
                    [
                        new Welbelio.Glow.SDK.HologramDescriptors.FileInfo { Filename = "wwwroot/app.js", FileSize = 1, Hash = "h1" },
                        new Welbelio.Glow.SDK.HologramDescriptors.FileInfo { Filename = "content/app.css", FileSize = 1, Hash = "h2" },
                    ],
                },
            ],
        };
        Assert.True(qs.RESTHookRouter.SetSchema("Shop", 1, 1, schema));

        string? FileAt(string path)
        {
            var url = new Uri2("http", "route4.test", 80, path, null);
            StringSplitQueue.Reader args = default;
            Helpers.GetHookFromUri(ref qs, ref url, Methods.GET, Methods.NONE, null, ref args,
                new Microsoft.AspNetCore.Http.HeaderDictionary(),
                out _, out _, out _, out var file, out _, out _, out _, out _, out _);
            return file.FilePath;
        }

        Assert.EndsWith("app.js", FileAt("/shop/app.js"));            // wwwroot/app.js without its prefix
        Assert.EndsWith("app.css", FileAt("/shop/content/app.css"));
        Assert.Null(FileAt("/shop/app.css"));                         // no such file
    }
}
