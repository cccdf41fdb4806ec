/*
 * Weak-interns a string through Microsoft.NET.StringTools so equal strings can share one instance,
 * and passes null through unchanged.
 */
using Microsoft.NET.StringTools;

using System.Runtime.CompilerServices;

namespace Welbelio.Glow.SDK;

internal static class Helpers
{
   [MethodImpl(MethodImplOptions.AggressiveInlining)]
   public static string? WeakInternSafe(string? str)
   {
      return str is not null ? Strings.WeakIntern(str) : null;
   }
}
