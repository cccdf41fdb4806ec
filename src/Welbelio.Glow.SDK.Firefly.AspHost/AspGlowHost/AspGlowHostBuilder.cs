/*
 * Implements IHostBuilder by recording each configuration delegate in an internal list and
 * returning itself, so calls can be chained. Nothing in this class runs those delegates; the lists
 * are internal so other code in the assembly can read them. Build does not assemble a new host: it
 * hands back the AspFireflyService given to the constructor. Null delegates are rejected with
 * ArgumentNullException when they are registered, not later when they would run.
 */
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.AspHost.AspGlowHost.Internal;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Firefly.AspHost.AspGlowHost
{
    internal class AspGlowHostBuilder : IHostBuilder
    {
        /// <summary>
        /// Set once by the constructor and returned unchanged by every Build call.
        /// </summary>
        internal readonly AspFireflyService ServiceMain;

        /// <summary>
        /// Shared key/value bag that configuration code can use to pass data between delegates;
        /// starts empty.
        /// </summary>
        public IDictionary<object, object> Properties { get; internal set; } = new Dictionary<object, object>();


        /// <summary>
        /// Each list keeps its delegates in registration order, and adding the same delegate twice
        /// stores it twice.
        /// </summary>
        internal List<Action<IConfigurationBuilder>> _configureHostConfigActions = new();
        internal List<Action<HostBuilderContext, IConfigurationBuilder>> _configureAppConfigActions = new();
        internal List<Action<HostBuilderContext, IServiceCollection>> _configureServicesActions = new();
        /// <summary>
        /// Holds adapters rather than typed delegates, so delegates for different TContainerBuilder
        /// types can share one non-generic list.
        /// </summary>
        internal List<IConfigureContainerAdapter> _configureContainerActions = new();

        internal AspGlowHostBuilder(AspFireflyService ServiceMain) {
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

        public IHostBuilder UseServiceProviderFactory<TContainerBuilder>(IServiceProviderFactory<TContainerBuilder> factory)
        {
            return this;
        }

        public IHostBuilder UseServiceProviderFactory<TContainerBuilder>(Func<HostBuilderContext, IServiceProviderFactory<TContainerBuilder>> factory)
        {
            return this;
        }

        public IHostBuilder ConfigureContainer<TContainerBuilder>(Action<HostBuilderContext, TContainerBuilder> configureDelegate)
        {
            // The typed delegate is wrapped so that it can later be called with the container
            // builder passed as object.
            _configureContainerActions.Add(new ConfigureContainerAdapter<TContainerBuilder>(configureDelegate ?? throw new ArgumentNullException(nameof(configureDelegate))));
            return this;
        }

        /// <summary>
        /// No recorded configuration list is applied here; the caller gets the existing service
        /// instance.
        /// </summary>
        public IHost Build()
        {
            //: This is already the final host
            return ServiceMain;
        }
    }
}
