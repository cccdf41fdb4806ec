// Stand-in for Photino.Blazor's PhotinoBlazorApp (see Photino.csproj: no Photino window can open
// here). Run() starts the Blazor Server host on 127.0.0.1 (PHOTINO_URLS, else a free port), prints
// the address for a browser, raises the window-created handlers and blocks until MainWindow.Close()
// or Ctrl+C, as Photino's Run() blocks until the window closes. Every path gets the host page,
// which loads MudBlazor's css/js and blazor.server.js (embedded here from the SDK's
// Microsoft.AspNetCore.App.Internal.Assets, see Photino.csproj) and adds the root components.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Photino.NET;

namespace Photino.Blazor;

public class PhotinoBlazorApp
{
    private readonly WebApplication host;
    private readonly RootComponentList rootComponents;

    internal PhotinoBlazorApp(WebApplication host, RootComponentList rootComponents, IFileProvider? fileProvider)
    {
        this.host = host;
        this.rootComponents = rootComponents;
        MainWindow = new PhotinoWindow();
        MainWindow.CloseRequested = () => host.Lifetime.StopApplication();

        if (fileProvider != null)
            host.UseStaticFiles(new StaticFileOptions { FileProvider = fileProvider });
        host.UseStaticFiles();
        host.MapBlazorHub();
        host.MapGet("/_framework/blazor.server.js", async context =>
        {
            context.Response.ContentType = "text/javascript";
            await using var script = typeof(PhotinoBlazorApp).Assembly.GetManifestResourceStream("Photino.blazor.server.js")!;
            await script.CopyToAsync(context.Response.Body);
        });
        host.MapFallback(context =>
        {
            context.Response.ContentType = "text/html; charset=utf-8";
            return context.Response.WriteAsync(hostPage());
        });
    }

    public PhotinoWindow MainWindow { get; }

    public IServiceProvider Services => host.Services;

    public void Run()
    {
        host.Start();
        var addresses = host.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()?.Addresses;
        foreach (var address in addresses ?? Array.Empty<string>())
            Console.WriteLine($"Photino stand-in: \"{MainWindow.Title}\" is served at {address}/");
        MainWindow.OnWindowCreated();
        host.WaitForShutdown();
    }

    private string hostPage()
    {
        var page = new StringBuilder();
        page.Append("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\" />\n<base href=\"/\" />\n");
        page.Append("<title>").Append(WebUtility.HtmlEncode(MainWindow.Title)).Append("</title>\n");
        page.Append("<link href=\"_content/MudBlazor/MudBlazor.min.css\" rel=\"stylesheet\" />\n");
        page.Append("</head>\n<body>\n");
        page.Append("<script src=\"_content/MudBlazor/MudBlazor.min.js\"></script>\n");
        page.Append("<script src=\"_framework/blazor.server.js\" autostart=\"false\"></script>\n");
        page.Append("<script>\nBlazor.start().then(function () {\n");
        foreach (var selector in rootComponents.Components.Select(c => JsonSerializer.Serialize(c.Selector)))
        {
            page.Append("  var e = document.querySelector(").Append(selector).Append(");\n");
            page.Append("  if (!e) { e = document.createElement(").Append(selector).Append("); document.body.insertBefore(e, document.body.firstChild); }\n");
            page.Append("  Blazor.rootComponents.add(e, ").Append(selector).Append(", {});\n");
        }
        page.Append("});\n</script>\n</body>\n</html>\n");
        return page.ToString();
    }
}
