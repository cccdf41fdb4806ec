/*
 * Records configuration and service callbacks in the two public lists, in call order, without
 * running them; each method returns this so that calls chain.
 */
using System;
using System.Collections.Generic;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;


[HideApiDocumentation]
internal sealed class WebHostBuilderProxy : IWebHostBuilderProxy
{
    /// <inheritdoc/>
    public IConfiguration Configuration { get; internal set; }

    public IHostEnvironment HostingEnvironment { get; set; }

    /// <summary>
    /// These lists are kept in registration order and nothing in this class invokes them, so
    /// applying them to a real builder is left to whoever holds this instance.
    /// </summary>
    public readonly List<Action<IConfigurationBuilder>> ConfigurationConfigurators = new();
    public readonly List<Action<IServiceCollection>> ServiceConfigurators = new();

    public IWebHostBuilderProxy ConfigureAppConfiguration(Action<IConfigurationBuilder> configureAppConfigurations)
    {
        ConfigurationConfigurators.Add(configureAppConfigurations);
        return this;
    }

    public IWebHostBuilderProxy ConfigureServices(Action<IServiceCollection> configureServices)
    {
        ServiceConfigurators.Add(configureServices);
        return this;
    }
}
