using System.Collections.Concurrent;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>
    /// Options for the Firefly logger.
    /// </summary>
    public class FireflyLoggerOptions
    {
    }
}
