using System;
using System.Collections.Generic;

namespace Welbelio;

public static partial class Extensions
{
	/// <summary>Same length and same bytes (two nulls are equal).</summary>
	public static bool ArraysEqual(this byte[]? a, byte[]? b)
		=> a is null ? b is null : b is not null && a.AsSpan().SequenceEqual(b);

	/// <summary>|a - b| &lt;= epsilon.</summary>
	public static bool AlmostEqual(this int a, int b, int epsilon) => Math.Abs((long)a - b) <= Math.Abs((long)epsilon);

	/// <summary>The integers from <paramref name="from"/> to <paramref name="to"/>, both included, counting up or down.</summary>
	public static IEnumerable<int> EnumerateToValue(this int from, int to)
	{
		var step = from <= to ? 1 : -1;
		for (var i = from; ; i += step)
		{
			yield return i;
			if (i == to)
				yield break;
		}
	}

	/// <summary>|a - b| &lt;= epsilon.</summary>
	public static bool AlmostEqual(this uint a, uint b, uint epsilon) => (a > b ? a - b : b - a) <= epsilon;

	/// <summary>
	/// True when <paramref name="type"/> implements IEnumerable&lt;T&gt;; <paramref name="elementType"/>
	/// is then T (else object, for a plain IEnumerable, or null).
	/// </summary>
	public static bool IsIEnumerable(this Type type, out Type elementType)
	{
		if (type.IsArray)
		{
			elementType = type.GetElementType()!;
			return true;
		}
		foreach (var i in type.IsInterface ? [type, .. type.GetInterfaces()] : type.GetInterfaces())
		{
			if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
			{
				elementType = i.GetGenericArguments()[0];
				return true;
			}
		}
		elementType = typeof(System.Collections.IEnumerable).IsAssignableFrom(type) ? typeof(object) : null!;
		return elementType != null;
	}
}

public static partial class Extensions
{
	/// <summary>Each string trimmed (null stays null).</summary>
	public static IEnumerable<string?> Trim(this IEnumerable<string?> source)
	{
		foreach (var s in source)
			yield return s?.Trim();
	}
}
