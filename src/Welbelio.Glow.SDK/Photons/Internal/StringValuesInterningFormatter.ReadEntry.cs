using MessagePack;

namespace Welbelio.Glow.SDK.Photons.Internal;

public sealed partial class StringValuesInterningFormatter
{
    /// <summary>
    /// Reads one value of the array and returns the shared (weak-interned) instance of it.
    /// </summary>
    private static string? ReadEntry(ref MessagePackReader reader, MessagePackSerializerOptions options)
    {
        return Helpers.WeakInternSafe(reader.ReadString());
    }
}
