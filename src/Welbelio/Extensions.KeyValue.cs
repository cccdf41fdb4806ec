namespace Welbelio;

public static partial class Extensions
{
	/// <summary>
	/// Splits "a=1;B=2" style text into its pairs. Keys compare without regard to case; trim trims
	/// keys and values, lowerCaseKeys stores the keys lowercased. A later duplicate key wins; a
	/// part without keyValueSeparator becomes a key with an empty value. Null text gives null.
	/// </summary>
	public static Dictionary<string, string>? BreakToSimpleKeyValuePairDictionary(this string? text, char pairSeparator, char keyValueSeparator, bool trim = false, bool lowerCaseKeys = false)
	{
		if (text == null)
			return null;

		var ret = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		foreach (var pair in text.Split(pairSeparator, StringSplitOptions.RemoveEmptyEntries))
		{
			var sep = pair.IndexOf(keyValueSeparator);
			var key = sep < 0 ? pair : pair[..sep];
			var value = sep < 0 ? string.Empty : pair[(sep + 1)..];
			if (trim)
			{
				key = key.Trim();
				value = value.Trim();
			}
			if (lowerCaseKeys)
				key = key.ToLowerInvariant();
			if (key.Length > 0)
				ret[key] = value;
		}
		return ret;
	}
}
