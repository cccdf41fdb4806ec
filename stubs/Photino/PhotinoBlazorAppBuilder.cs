// Stand-in for Photino.Blazor's PhotinoBlazorAppBuilder (see Photino.csproj: no Photino window can
// open here). Services is the service collection of an ASP.NET Core host that runs the root
// components with Blazor Server; the root components are registered for JavaScript and added by
// the host page into the elements their selectors name. As Photino's AddBlazorDesktop, the file
// provider given to CreateDefault (else the wwwroot folder beside the app) is registered as the
// services' IFileProvider, whose last registration serves the app's content (PhotinoBlazorApp),
// next to the static web assets of the referenced packages (_content/MudBlazor/...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;

namespace Photino.Blazor;

public class RootComponentList
{
    private readonly List<(Type ComponentType, string Selector)> components = new();

    public void Add<TComponent>(string selector) where TComponent : IComponent
        => components.Add((typeof(TComponent), selector));

    internal IReadOnlyList<(Type ComponentType, string Selector)> Components => components;
}

public class PhotinoBlazorAppBuilder
{
    private readonly WebApplicationBuilder hostBuilder;

    private PhotinoBlazorAppBuilder(IFileProvider? fileProvider)
    {
        hostBuilder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            ApplicationName = Assembly.GetEntryAssembly()?.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory,
        });
        // Static web assets (_content/<package>/...) are read from the build output's manifest in
        // every environment, not only in Development.
        hostBuilder.WebHost.UseStaticWebAssets();
        // Photino logs no web requests: the host's own request logging stays at warnings.
        hostBuilder.Logging.AddFilter("Microsoft.AspNetCore", Microsoft.Extensions.Logging.LogLevel.Warning);
        hostBuilder.WebHost.UseUrls(Environment.GetEnvironmentVariable("PHOTINO_URLS") ?? "http://127.0.0.1:0");
        hostBuilder.Services.AddServerSideBlazor(options =>
        {
            foreach (var component in RootComponents.Components)
                options.RootComponents.RegisterForJavaScript(component.ComponentType, component.Selector);
        });
        // Pages read [SupplyParameterFromQuery] properties, as in the BlazorWebView Photino hosts.
        hostBuilder.Services.AddSupplyValueFromQueryProvider();
        hostBuilder.Services.AddSingleton<IFileProvider>(_ => fileProvider ?? new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "wwwroot")));
    }

    /// <summary>The command-line arguments stay with the app; the host reads none of them.</summary>
    public static PhotinoBlazorAppBuilder CreateDefault(string[]? args = null)
        => new PhotinoBlazorAppBuilder(null);

    public static PhotinoBlazorAppBuilder CreateDefault(IFileProvider fileProvider, string[]? args = null)
        => new PhotinoBlazorAppBuilder(fileProvider);

    public RootComponentList RootComponents { get; } = new();

    public IServiceCollection Services => hostBuilder.Services;

    public PhotinoBlazorApp Build(Action<IServiceProvider>? serviceProviderOptions = null)
    {
        var host = hostBuilder.Build();
        serviceProviderOptions?.Invoke(host.Services);
        return new PhotinoBlazorApp(host, RootComponents);
    }
}
