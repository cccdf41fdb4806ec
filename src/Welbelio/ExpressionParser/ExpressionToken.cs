using System;
using System.Collections.Generic;
using System.Globalization;

namespace Welbelio.ExpressionParser;

/// <summary>
/// Truth values as the evaluator writes them: comparisons and logic give "1" or "0"; a result
/// counts as false when its text is "0", "false" or empty.
/// </summary>
public static class Constants
{
	public const string True = "1";
	public const string False = "0";

	public static bool IsTrue(string? text) => text != null && text != False && text != "false" && text != "";
}

/// <summary>
/// What the evaluator hands around: the text of a value (or a label) and, in Tag, the object a
/// function produced (a single object or a sequence), for the next function of a chain.
/// </summary>
public class ExpressionToken
{
	public ExpressionToken(string? text)
	{
		Text = text ?? string.Empty;
	}

	public string Text { get; }

	public object? Tag { get; set; }

	/// <summary>The text; trimmed when <paramref name="trim"/> is set.</summary>
	public string GetStringValue(bool trim = true) => trim ? Text.Trim() : Text;

	/// <summary>
	/// The numeric value: Tag when it holds a number, else the text parsed with the invariant
	/// culture; null when neither is a number.
	/// </summary>
	public double? GetNumberValue()
	{
		switch (Tag)
		{
			case double d: return d;
			case float f: return f;
			case int i: return i;
			case uint u: return u;
			case long l: return l;
			case ulong ul: return ul;
			case short s: return s;
			case ushort us: return us;
			case byte b: return b;
			case sbyte sb: return sb;
			case decimal m: return (double)m;
		}
		return double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;
	}

	public bool IsTrue() => Constants.IsTrue(Text);

	public override string ToString() => Text;
}

public static class ExpressionTokenExtensions
{
	/// <summary>The text of parameter <paramref name="index"/>, or null when there is none.</summary>
	public static string? GetStringValue(this IList<ExpressionToken> parameters, int index)
		=> parameters != null && index >= 0 && index < parameters.Count ? parameters[index]?.GetStringValue() : null;
}

/// <summary>What one evaluation runs against: Tag and Tag2 are for the registered functions.</summary>
public class EvaluationContext
{
	public object? Tag { get; set; }
	public object? Tag2 { get; set; }
}

/// <summary>
/// A registered function: gets the context, its evaluated arguments and the result of the call
/// before it in a chain (a->b(): carry is a's result; null for the first call).
/// </summary>
public delegate ExpressionToken FunctionRoutine(EvaluationContext ctx, List<ExpressionToken> parameters, ExpressionToken? carry);

public class ExpressionException : Exception
{
	public ExpressionException(string message) : base(message) { }
}
