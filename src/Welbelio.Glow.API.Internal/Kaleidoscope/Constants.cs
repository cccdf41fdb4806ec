/*
 * Exposes an empty array of protocol types for Kaleidoscope.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Kaleidoscope;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
{
    public static readonly Type[] Protocol = [ ];
}
