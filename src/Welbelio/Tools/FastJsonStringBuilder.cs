using System.Text;
using System.Text.Json;

namespace Welbelio.Tools;

/// <summary>
/// Writes one flat JSON object of string entries without a serializer: Create, WriteEntry per
/// key, then ToString closes the object. Keys and values are JSON-escaped.
/// </summary>
public sealed class FastJsonStringBuilder
{
	private readonly StringBuilder sb = new();
	private readonly bool indent;
	private bool hasEntries;

	private FastJsonStringBuilder(bool indent)
	{
		this.indent = indent;
		sb.Append('{');
	}

	public static FastJsonStringBuilder Create(bool indent) => new(indent);

	public FastJsonStringBuilder WriteEntry(string key, string? value)
	{
		if (hasEntries) sb.Append(',');
		if (indent) sb.Append("\n  ");
		sb.Append('"').Append(JsonEncodedText.Encode(key).ToString()).Append("\":");
		if (indent) sb.Append(' ');
		if (value is null) sb.Append("null");
		else sb.Append('"').Append(JsonEncodedText.Encode(value).ToString()).Append('"');
		hasEntries = true;
		return this;
	}

	public override string ToString() => sb.ToString() + (indent && hasEntries ? "\n}" : "}");
}
