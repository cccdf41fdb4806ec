/*
 * Thin wrappers over Microsoft.NET.StringTools weak interning, so equal strings can share one
 * instance without being pinned for the life of the process.
 */
using System.ComponentModel;
using Microsoft.NET.StringTools;

namespace Welbelio.Glow.Base.Entities;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Helpers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string WeakInternSafe(string str)
    {
        // Null and empty strings come back unchanged and are never passed to the interner. Any
        // other string returns the shared weakly interned instance.
        return string.IsNullOrEmpty(str) ? str : Strings.WeakIntern(str);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string WeakInternSafe(Span<char> str)
    {
        // Span overloads go straight to the interner with no empty check.
        return Strings.WeakIntern(str);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string WeakInternSafe(ReadOnlySpan<char> str)
    {
        return Strings.WeakIntern(str);
    }
}
