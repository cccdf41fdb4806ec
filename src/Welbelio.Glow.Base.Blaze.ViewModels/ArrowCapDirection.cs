/*
 * Values for where arrow caps are drawn on a line.
 */
using System.ComponentModel;
using System.Numerics;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum ArrowCapDirection
{
    None = 0,
    Start = 1,
    End = 2,
    Both = 3
}
