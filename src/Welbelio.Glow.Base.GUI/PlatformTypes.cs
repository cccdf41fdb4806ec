/*
 * Platform kinds; the IPlatformServices flags map Web, Android and Desktop, but not Windows.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum PlatformTypes
{
    Web,
    Android,
    Desktop,
    Windows
}
