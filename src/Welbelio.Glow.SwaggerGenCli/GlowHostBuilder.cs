using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SwaggerGenCli;

/// <summary>
/// Host builder handed to the service's ConfigureHost: it records the callbacks instead of building a
/// host; Program replays the configuration ones. Build returns the service itself.
/// </summary>
internal sealed class GlowHostBuilder : IHostBuilder
{
    internal readonly FireflyService ServiceMain;

    public IDictionary<object, object> Properties { get; } = new Dictionary<object, object>();

    internal readonly List<Action<IConfigurationBuilder>> _configureHostConfigActions = new();
    internal readonly List<Action<HostBuilderContext, IConfigurationBuilder>> _configureAppConfigActions = new();
    internal readonly List<Action<HostBuilderContext, IServiceCollection>> _configureServicesActions = new();

    internal GlowHostBuilder(FireflyService ServiceMain)
    {
        this.ServiceMain = ServiceMain;
    }

    public IHostBuilder ConfigureHostConfiguration(Action<IConfigurationBuilder> configureDelegate)
    {
        _configureHostConfigActions.Add(configureDelegate ?? throw new ArgumentNullException(nameof(configureDelegate)));
        return this;
    }

    public IHostBuilder ConfigureAppConfiguration(Action<HostBuilderContext, IConfigurationBuilder> configureDelegate)
    {
        _configureAppConfigActions.Add(configureDelegate ?? throw new ArgumentNullException(nameof(configureDelegate)));
        return this;
    }

    public IHostBuilder ConfigureServices(Action<HostBuilderContext, IServiceCollection> configureDelegate)
    {
        _configureServicesActions.Add(configureDelegate ?? throw new ArgumentNullException(nameof(configureDelegate)));
        return this;
    }

    /// <summary>
    /// The container factory and container callbacks are ignored: the tool builds the default provider.
    /// </summary>
    public IHostBuilder UseServiceProviderFactory<TContainerBuilder>(IServiceProviderFactory<TContainerBuilder> factory) where TContainerBuilder : notnull
        => this;

    public IHostBuilder UseServiceProviderFactory<TContainerBuilder>(Func<HostBuilderContext, IServiceProviderFactory<TContainerBuilder>> factory) where TContainerBuilder : notnull
        => this;

    public IHostBuilder ConfigureContainer<TContainerBuilder>(Action<HostBuilderContext, TContainerBuilder> configureDelegate)
        => this;

    public IHost Build() => ServiceMain;
}
