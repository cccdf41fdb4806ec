/*
 * Lets code written against IWebHostBuilder configure a Glow application. Configuration and
 * service callbacks are forwarded to the proxy, wrapped so that each call receives a
 * WebHostBuilderContext built from the proxy's Configuration and HostingEnvironment at the moment
 * the proxy runs it. Settings read and write the proxy's configuration directly, and Build throws,
 * so only the configuration methods are usable.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Welbelio.Glow.SDK.Firefly;
using System;

namespace Welbelio.Glow.SDK.AspAdapter;

[HideApiDocumentation]
internal sealed class WebHostBuilderApplicationAdapter: IWebHostBuilder {

    private readonly IWebHostBuilderProxy proxy;

    public WebHostBuilderApplicationAdapter(IWebHostBuilderProxy proxy) {
        this.proxy = proxy;
    }

    public IWebHost Build() => throw new NotImplementedException();

    public IWebHostBuilder ConfigureAppConfiguration(Action<WebHostBuilderContext, IConfigurationBuilder> configureDelegate) {
        this.proxy.ConfigureAppConfiguration(s => {
            // HostingEnvironment is null in the context when the proxy's environment is not an
            // IWebHostEnvironment.
            configureDelegate(new WebHostBuilderContext { Configuration = proxy.Configuration, HostingEnvironment = (proxy.HostingEnvironment as IWebHostEnvironment)! }, s);
        });
        return this;
    }

    public IWebHostBuilder ConfigureServices(Action<WebHostBuilderContext, IServiceCollection> configureServices) {
        this.proxy.ConfigureServices(s => {
            configureServices(new WebHostBuilderContext { Configuration = proxy.Configuration, HostingEnvironment = (proxy.HostingEnvironment as IWebHostEnvironment)! }, s);
        });
        return this;
    }

    public string? GetSetting(string key) => this.proxy.Configuration[key];

    public IWebHostBuilder UseSetting(string key, string? value) {
        this.proxy.Configuration[key] = value;
        return this;
    }

    IWebHostBuilder IWebHostBuilder.ConfigureServices(Action<IServiceCollection> configureServices) {
        this.proxy.ConfigureServices(configureServices);
        return this;
    }
}
