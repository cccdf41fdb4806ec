using System;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Configuration;

namespace Welbelio.Glow.SDK.Client.Logging {
    /// <summary>
    /// Registration entry points. The overloads that take configuration all call the parameterless
    /// one first, so the provider is registered before its options are bound.
    /// </summary>
    public static class BuilderExtensions {

        /// <summary>
        /// Add the logger provider to the factory
        /// </summary>
        public static ILoggingBuilder AddGlowRestClientLogger(
            this ILoggingBuilder builder) {

            builder.AddConfiguration();
            // TryAddEnumerable skips this descriptor if the same provider type is already
            // registered, so calling any overload more than once still yields one provider.
            builder.Services.TryAddEnumerable(
                ServiceDescriptor.Singleton<ILoggerProvider, GlowClientLoggerProvider>());

            // Binds the provider's options from its own section of the logging configuration. This
            // relies on AddConfiguration having run first.
            LoggerProviderOptions.RegisterProviderOptions
                <GlowClientLoggerOptions, GlowClientLoggerProvider>(builder.Services);

            return builder;
        }

        /// <summary>
        /// Add the logger provider to the factory and configure it
        /// </summary>
        /// <example>
        /// <code>
        ///   builder.AddGlowRestClientLogger(config, "MyLogger");
        /// </code>
        /// </example>
        public static ILoggingBuilder AddGlowRestClientLogger(
            this ILoggingBuilder builder,
            IConfiguration? configuration,
            string sectionName) {
            builder.AddGlowRestClientLogger();
            // configuration must not be null here. A missing section leaves the defaults in place,
            // so Uri stays null and nothing is sent.
            builder.Services.Configure<GlowClientLoggerOptions>(configuration.GetSection(sectionName));
            return builder;
        }

        /// <summary>
        /// Add the logger provider to the factory and configure it
        /// </summary>
        /// <example>
        /// <code>
        ///   builder.AddGlowRestClientLogger(opt => opt.TokenSendMethod = GlowClientLoggerOptions.TokenSendMethods.Headers);
        /// </code>
        /// </example>
        public static ILoggingBuilder AddGlowRestClientLogger(
            this ILoggingBuilder builder,
            Action<GlowClientLoggerOptions> configure) {

            builder.AddGlowRestClientLogger();
            // Configure delegates run in registration order, so this one runs after any binding
            // registered earlier for the same options type.
            builder.Services.Configure(configure);
            return builder;

        }
    }
}
