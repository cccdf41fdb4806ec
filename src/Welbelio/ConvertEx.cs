using System;
using System.ComponentModel;
using System.Globalization;

namespace Welbelio;

/// <summary>
/// Converts single text values to typed values.
/// </summary>
public static class ConvertEx
{
	/// <summary>
	/// Converts value to type (invariant culture). For object the value's own kind is taken:
	/// an integer, a decimal number, true/false, or else the text itself. False when it cannot be
	/// converted.
	/// </summary>
	public static bool SingleValueConvert(string? value, Type type, out object? result)
	{
		result = null;
		if (value is null)
			return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;

		if (type == typeof(object))
		{
			if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) result = l;
			else if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) result = d;
			else if (bool.TryParse(value, out var b)) result = b;
			else result = value;
			return true;
		}

		try
		{
			var target = Nullable.GetUnderlyingType(type) ?? type;
			result = target == typeof(string) ? value : TypeDescriptor.GetConverter(target).ConvertFromString(null, CultureInfo.InvariantCulture, value);
			return true;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>The text converted to T (as SingleValueConvert does); throws when it can't be.</summary>
	public static T Convert<T>(string? value)
	{
		if (!SingleValueConvert(value, typeof(T), out var result))
			throw new FormatException($"'{value}' is not a valid {typeof(T).Name}");
		return (T)result!;
	}
}
