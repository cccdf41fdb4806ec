using Microsoft.AspNetCore.Http;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Welbelio.Glow.SDK.AspAdapter;

/// <summary>
/// Presents the host cookies as the request cookie collection (name to value) and as the response
/// cookies; appended and deleted cookies are written to the host dictionary.
/// </summary>
public sealed class CookiesDictionaryWrapper : IRequestCookieCollection, IResponseCookies {
	public readonly IDictionary<string, ICookie>? Cookies;

	public CookiesDictionaryWrapper(IDictionary<string, ICookie>? Cookies) {
		this.Cookies = Cookies;
	}

	/// <summary>
	/// A missing cookie reads as null, as ASP.NET Core callers expect.
	/// </summary>
	public string? this[string key] => this.Cookies is not null && this.Cookies.TryGetValue(key, out var c) ? c?.Value : null;

	public int Count => this.Cookies?.Count ?? 0;
	public ICollection<string> Keys => this.Cookies?.Keys ?? Array.Empty<string>();

	public bool ContainsKey(string key) => this.Cookies?.ContainsKey(key) ?? false;

	public bool TryGetValue(string key, [NotNullWhen(true)] out string? value) {
		value = null;
		if (this.Cookies is null || !this.Cookies.TryGetValue(key, out var c) || c?.Value is null)
			return false;
		value = c.Value;
		return true;
	}

	public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		=> (this.Cookies ?? new Dictionary<string, ICookie>()).Select(kv => new KeyValuePair<string, string>(kv.Key, kv.Value?.Value!)).GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

	public void Append(string key, string value) => this.Append(key, value, new CookieOptions());

	public void Append(string key, string value, CookieOptions options) {
		if (this.Cookies is null)
			return;
		this.Cookies[key] = new Cookie {
			Value = value,
			Domain = options.Domain,
			Path = options.Path,
			Expires = options.Expires,
			HttpOnly = options.HttpOnly,
			Secure = options.Secure,
			MaxAge = options.MaxAge,
			IsEssential = options.IsEssential,
			SameSite = options.SameSite == SameSiteMode.Unspecified ? null : options.SameSite.ToString().ToLowerInvariant()
		};
	}

	public void Delete(string key) => this.Delete(key, new CookieOptions());

	/// <summary>
	/// Deleting sends the cookie again, empty and already expired, so the client drops it.
	/// </summary>
	public void Delete(string key, CookieOptions options) {
		this.Append(key, string.Empty, new CookieOptions(options) { Expires = DateTimeOffset.UnixEpoch, MaxAge = null });
	}
}
