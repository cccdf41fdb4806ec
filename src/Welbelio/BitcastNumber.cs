using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Welbelio;

/// <summary>
/// The same 64 bits seen as a long or as a double, e.g. to store a floating-point value in an
/// integer column and read it back unchanged.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
[StructLayout(LayoutKind.Explicit)]
public struct BitcastNumber
{
	[FieldOffset(0)]
	public long Int64Value;

	[FieldOffset(0)]
	public double DoubleValue;
}
