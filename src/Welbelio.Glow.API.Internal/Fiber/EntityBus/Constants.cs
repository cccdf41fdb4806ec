/*
 * Builds the EntityBus exchange names from the shared base name, giving fiber.entitybus and
 * fiber.entitybus.reactordebugger.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
{
    public static readonly string ExchangeName = $"{Common.Constants.BaseName}.EntityBus".ToLowerInvariant();
    public static readonly string ReactorDebuggerExchangeName =
        $"{Common.Constants.BaseName}.EntityBus.ReactorDebugger".ToLowerInvariant();
}
