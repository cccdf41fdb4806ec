using System.Collections.Frozen;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Entities.Firefly;

/// <summary>
/// Static helper class for Docker operations
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class DockerHelpers
{

    /// <summary>
    /// Only digits, '.', and the lowercase letters b, k, m, g are allowed; any other character
    /// rejects the whole string before suffix parsing.
    /// </summary>
    private static readonly FrozenSet<char> MemoryCharacterSet = (new HashSet<char>([.. Extensions.Numbers, '.', 'b', 'k', 'm', 'g'])).ToFrozenSet();

    /// <summary>
    /// Decode a memory string (string form fro docker) into a byte value
    /// </summary>
    /// <param name="mem">The string memory limit</param>
    /// <returns>The byte value, or null if the string cannot be parsed</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static ulong? DecodeMemory(string? mem)
    {
        ulong? retval;

        try
        {
            // Start as null so that every early exit returns null.
            retval = null;

            mem = mem?.Trim();

            if (string.IsNullOrWhiteSpace(mem) || !mem.IsCharacterSet(MemoryCharacterSet))
            {
                return null;
            }

            // A plain "b" suffix is tried first. For "512mb" the remainder "512m" does not parse,
            // so the "mb" check below still gets its turn.
            if (TryParseWithSuffix(mem, "b", 1ul, out retval)) return retval;
            // Units are binary: "4k" gives 4 * 1024 = 4096 bytes.
            if (TryParseWithSuffix(mem, "k", 1024ul, out retval) || TryParseWithSuffix(mem, "kb", 1024ul, out retval) || TryParseWithSuffix(mem, "Ki", 1024ul, out retval)) return retval;
            if (TryParseWithSuffix(mem, "m", 1024ul * 1024ul, out retval) || TryParseWithSuffix(mem, "mb", 1024ul * 1024ul, out retval) || TryParseWithSuffix(mem, "Mi", 1024ul * 1024ul, out retval)) return retval;
            if (TryParseWithSuffix(mem, "g", 1024ul * 1024ul * 1024ul, out retval) || TryParseWithSuffix(mem, "gb", 1024ul * 1024ul * 1024ul, out retval) || TryParseWithSuffix(mem, "Gi", 1024ul * 1024ul * 1024ul, out retval)) return retval;

            return null;
        }
        catch
        {
            // Any parse or arithmetic exception is reported the same way as an unreadable string:
            // null.
            return null;
        }
    }

    /// <summary>
    /// Encode bytes into a docker memory string limit
    /// </summary>
    /// <param name="mem">The byte value</param>
    /// <returns>The memory string</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string EncodeMemory(ulong? mem)
    {
        if (mem is null) return null;

        // Rounds up to whole MiB, so the limit is never lowered. 1,000,000 bytes gives 0.95, which
        // becomes "1m"; 536870912 gives "512m".
        return ((uint)Math.Ceiling((double)mem / (1024 * 1024))) + "m";
    }

    internal static bool TryParseWithSuffix(string str, string ext, ulong extSize, out ulong? ret)
    {
        ret = null;

        try
        {
            // The suffix comparison is case-sensitive.
            if (!str.EndsWith(ext, false))
            {
                return false;
            }

            if (!ulong.TryParse(str.Substring(0, str.Length - ext.Length), out ulong rmem))
            {
                return false;
            }

            // Multiplies the numeric part by the unit size, so "2" with the "m" unit gives 2 *
            // 1048576 = 2097152.
            ret = rmem * extSize;

            return true;
        }
        catch
        {
            return false;
        }
    }

}
