/*
 * Assembly-level, repeatable rules for static files, each keyed by a file pattern or an extension.
 * They cover extra response headers, a Cache-Control value, a compression choice and a content
 * type mapping, and each attribute only stores its values.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class StaticFileHeaderAttribute : Attribute
{
	public string FilePattern;
	public string Key;
	public string Value;

	/// <summary>
	/// Each attribute holds one header, so a pattern that needs two headers needs two attributes.
	/// </summary>
	public StaticFileHeaderAttribute(string filePattern, string key, string value)
	{
		FilePattern = filePattern;
		Key = key;
		Value = value;
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class StaticFileCacheControlAttribute : Attribute
{
	public string FilePattern;
	public string CacheControl;

	public StaticFileCacheControlAttribute(string filePattern, string cacheControl)
	{
		FilePattern = filePattern;
		CacheControl = cacheControl;
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class StaticFileResponseCompressionAttribute : Attribute
{
	public string FilePattern;
	/// <summary>
	/// Has three states: true, false, or null when no choice is given, which the one-argument
	/// constructor sets.
	/// </summary>
	public bool? Compress;

	public StaticFileResponseCompressionAttribute(string filePattern, bool? compress)
	{
		FilePattern = filePattern;
		Compress = compress;
	}

	/// <summary>
	/// Since bool? is not a valid attribute argument type, this overload is the one that binds when
	/// a plain true or false is written in attribute syntax.
	/// </summary>
	public StaticFileResponseCompressionAttribute(string filePattern, bool compress)
	{
		FilePattern = filePattern;
		Compress = compress;
	}

	public StaticFileResponseCompressionAttribute(string filePattern)
	{
		FilePattern = filePattern;
		Compress = null;
	}
}

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public class StaticFileContentTypeAttribute : Attribute
{
	public string FileExtension;
	public string ContentType;

	/// <summary>
	/// Maps one extension to one content type per attribute, so each extension needs its own
	/// attribute.
	/// </summary>
	public StaticFileContentTypeAttribute(string fileExtension, string contentType)
	{
		FileExtension = fileExtension;
		ContentType = contentType;
	}
}
