using System;
using System.Text.Json;

namespace Welbelio;

// Small helpers asked for by the Deployer.
public static partial class Extensions
{
	/// <summary>
	/// True for an absolute http or https address (the sources VFTools.ReadOrDownloadFile and
	/// Http.DownloadFile fetch).
	/// </summary>
	public static bool IsUrl(this string? str)
		=> Uri.TryCreate(str, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);

	/// <summary>
	/// True when str is well-formed JSON whose root is an object (allowObject), a string, number,
	/// boolean or null (allowScalar), or an array (allowArray).
	/// </summary>
	public static bool IsValidJson(this string? str, bool allowObject, bool allowScalar, bool allowArray)
	{
		if (string.IsNullOrWhiteSpace(str)) return false;
		try
		{
			using var doc = JsonDocument.Parse(str);
			return doc.RootElement.ValueKind switch
			{
				JsonValueKind.Object => allowObject,
				JsonValueKind.Array => allowArray,
				_ => allowScalar,
			};
		}
		catch (JsonException)
		{
			return false;
		}
	}

	/// <summary>JSON bytes read back as T.</summary>
	public static T? FromJSONUnsafe<T>(this byte[] json) => FromJSON<T>(json);

	/// <summary>JSON text read back as T.</summary>
	public static T? FromJSONUnsafe<T>(this string json) => FromJSON<T>(json);
}
