/*
 * Records configuration and service callbacks without running them. Each Configure call appends
 * its delegate to a public list in call order and returns the same proxy for chaining, leaving it
 * to other code to invoke the lists. Configuration holds null until internal code sets it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SwaggerGenCli;

internal sealed class WebHostBuilderProxy : IWebHostBuilderProxy
{
    public IConfiguration Configuration
    {
        get;
        internal set;
    } = null!;
    public readonly List<Action<IConfigurationBuilder>> ConfigurationConfigurators = new List<Action<IConfigurationBuilder>>();

    public IWebHostBuilderProxy ConfigureAppConfiguration(Action<IConfigurationBuilder> configureAppConfigurations)
    {
        ConfigurationConfigurators.Add(configureAppConfigurations);
        return this;
    }

    public readonly List<Action<IServiceCollection>> ServiceConfigurators = new List<Action<IServiceCollection>>();

    public IWebHostBuilderProxy ConfigureServices(Action<IServiceCollection> configureServices)
    {
        ServiceConfigurators.Add(configureServices);
        return this;
    }

    public IHostEnvironment? HostingEnvironment { get; set; }
}
