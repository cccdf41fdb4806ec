// Stand-in for Photino.Blazor's PhotinoBlazorApp (see Photino.csproj: no Photino window can open
// here). Run() starts the Blazor Server host on 127.0.0.1 (PHOTINO_URLS, else a free port), prints
// the address for a browser, raises the window-created handlers and blocks until MainWindow.Close()
// or Ctrl+C, as Photino's Run() blocks until the window closes. As Photino's web view does, the
// app's content comes from the IFileProvider of its services, asked with paths relative to the
// app's base: "/" and any path without a file extension that names no file get the host page
// index.html. The page's _framework/blazor.webview.js is answered here with a loader that starts
// Blazor Server (blazor.server.js, embedded from the SDK's Microsoft.AspNetCore.App.Internal.Assets,
// see Photino.csproj) and adds the root components; _content/<package>/... are the packages'
// static web assets.
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Photino.NET;

namespace Photino.Blazor;

public class PhotinoBlazorApp
{
    private readonly WebApplication host;
    private readonly RootComponentList rootComponents;

    private const string HostPage = "index.html";

    internal PhotinoBlazorApp(WebApplication host, RootComponentList rootComponents)
    {
        this.host = host;
        this.rootComponents = rootComponents;
        MainWindow = new PhotinoWindow();
        MainWindow.CloseRequested = () => host.Lifetime.StopApplication();

        var content = host.Services.GetRequiredService<IFileProvider>();
        var contentTypes = new FileExtensionContentTypeProvider();
        host.Use((context, next) =>
        {
            var path = context.Request.Path.Value!.TrimStart('/');
            var file = content.GetFileInfo(path.Length == 0 ? HostPage : path);
            if (!file.Exists)
                return next(context);
            context.Response.ContentType = contentTypes.TryGetContentType(file.Name, out var type) ? type : "application/octet-stream";
            return context.Response.SendFileAsync(file);
        });
        host.UseStaticFiles();
        host.MapBlazorHub();
        host.MapGet("/_framework/blazor.server.js", async context =>
        {
            context.Response.ContentType = "text/javascript";
            await using var script = typeof(PhotinoBlazorApp).Assembly.GetManifestResourceStream("Photino.blazor.server.js")!;
            await script.CopyToAsync(context.Response.Body);
        });
        host.MapGet("/_framework/blazor.webview.js", context =>
        {
            context.Response.ContentType = "text/javascript";
            return context.Response.WriteAsync(webViewScript());
        });
        host.MapFallback(context =>
        {
            var page = content.GetFileInfo(HostPage);
            if (!page.Exists)
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return Task.CompletedTask;
            }
            context.Response.ContentType = "text/html; charset=utf-8";
            return context.Response.SendFileAsync(page);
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

    /// <summary>
    /// Photino's blazor.webview.js starts Blazor in the web view; here it loads blazor.server.js
    /// without its own start, starts it and adds the root components into the elements their
    /// selectors name.
    /// </summary>
    private string webViewScript()
    {
        var selectors = JsonSerializer.Serialize(rootComponents.Components.Select(c => c.Selector));
        return "(function () {\n"
            + "  var script = document.createElement('script');\n"
            + "  script.src = '_framework/blazor.server.js';\n"
            + "  script.setAttribute('autostart', 'false');\n"
            + "  script.onload = function () {\n"
            + "    Blazor.start().then(function () {\n"
            + "      " + selectors + ".forEach(function (s) { Blazor.rootComponents.add(document.querySelector(s), s, {}); });\n"
            + "    });\n"
            + "  };\n"
            + "  document.body.appendChild(script);\n"
            + "})();\n";
    }
}
