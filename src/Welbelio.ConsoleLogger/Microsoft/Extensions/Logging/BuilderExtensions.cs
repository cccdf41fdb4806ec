/*
 * Registers a new Welbelio console LoggerProvider on an ILoggingBuilder and returns the same
 * builder, so further registration calls can be chained.
 */
using System.ComponentModel;
using Microsoft.Extensions.Logging;
using Welbelio;
using Welbelio.ConsoleLogger;

namespace Microsoft.Extensions.Logging;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class BuilderExtensions
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ILoggingBuilder AddWelbelioConsoleLogger(this ILoggingBuilder services)
    {
        services.AddProvider(new Welbelio.ConsoleLogger.LoggerProvider());

        return services;
    }
}
