using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class EnumExtensions
{
	/// <summary>
	/// The enum's values, one per underlying number in ascending order: names that alias the same
	/// number yield it once.
	/// </summary>
	public static IEnumerable<T> GetValuesAsUnderlyingType<T>() where T : struct, Enum
		=> Enum.GetValues<T>().Distinct().OrderBy(v => v).ToArray();
}
