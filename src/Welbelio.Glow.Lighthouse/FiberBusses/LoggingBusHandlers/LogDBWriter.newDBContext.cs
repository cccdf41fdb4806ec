using Welbelio.Glow.Lighthouse.LoggingDatabase;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;

internal sealed partial class LogDBWriter
{
    /// <summary>A new context on the logging database; the caller disposes it.</summary>
    private static dbLoggingSchemaContext newDBContext() => Registry.DB_Logging.GetDB();
}
