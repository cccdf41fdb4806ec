/*
 * Builds the FileBus exchange names from the shared base name, giving fiber.filebus and
 * fiber.filebus.reactordebugger.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.FileBus;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
{
    public static readonly string ExchangeName = $"{Common.Constants.BaseName}.FileBus".ToLowerInvariant();
    public static readonly string ReactorDebuggerExchangeName = $"{Common.Constants.BaseName}.FileBus.ReactorDebugger".ToLowerInvariant();
}
