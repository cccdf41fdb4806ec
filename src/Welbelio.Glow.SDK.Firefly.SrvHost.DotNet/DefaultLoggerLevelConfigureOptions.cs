using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// A configuration which sets a value on LoggerFilterOptions for filtering default logger levels.
/// </summary>
sealed class DefaultLoggerLevelConfigureOptions : ConfigureOptions<LoggerFilterOptions>
{
    /// <summary>
    /// Creates a new instance of <see cref="DefaultLoggerLevelConfigureOptions" />.
    /// </summary>
    /// <param name="level">The <see cref="LogLevel"/>.</param>
    public DefaultLoggerLevelConfigureOptions(LogLevel level) : base(options => options.MinLevel = level)
    {
    }
}
