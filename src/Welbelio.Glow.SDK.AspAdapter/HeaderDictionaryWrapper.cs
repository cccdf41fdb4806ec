/*
 * Adapts a plain string-to-StringValues dictionary to ASP.NET Core's IHeaderDictionary, so the
 * header maps of the request and response wrappers can be passed to ASP.NET Core code. Every
 * member reads or writes the wrapped dictionary directly, with no copy, and most members treat a
 * null dictionary as empty.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Welbelio.Glow.SDK.AspAdapter;

public sealed class HeaderDictionaryWrapper : Microsoft.AspNetCore.Http.IHeaderDictionary {
	public readonly IDictionary<string, StringValues> Headers;
	public HeaderDictionaryWrapper(IDictionary<string, StringValues> Headers) {
		this.Headers = Headers;
	}

	public StringValues this[string key] {
		// A missing key yields StringValues.Empty instead of throwing, which is what ASP.NET Core
		// callers expect from a header lookup.
		get => this.Headers.TryGetValue(key, out var v) ? v : StringValues.Empty;
		set => this.Headers[key] = value;
	}

    /// <summary>
    /// Always reports no length and discards writes; the Content-Length entry in the dictionary is
    /// not consulted.
    /// </summary>
    public long? ContentLength { get => null; set { } }
    public ICollection<string> Keys => this.Headers?.Keys!;
    public ICollection<StringValues> Values => this.Headers?.Values!;
    public int Count => this.Headers?.Count ?? 0;
    public bool IsReadOnly => false;

    /// <summary>
    /// Overwrites an existing key rather than throwing on a duplicate, and the pair overload below
    /// does the same.
    /// </summary>
    public void Add(string key, StringValues value) {
		if (this.Headers is not null)
			this.Headers[key] = value;
	}

    public void Add(KeyValuePair<string, StringValues> item) {
		if (this.Headers is not null)
			this.Headers[item.Key] = item.Value;
    }

    public void Clear() {
		this.Headers?.Clear();
    }

    public bool Contains(KeyValuePair<string, StringValues> item) {
		return this.Headers is not null && this.Headers.TryGetValue(item.Key, out var v) && v == item.Value;
	}

    public bool ContainsKey(string key) => this.Headers?.ContainsKey(key) ?? false;

    public void CopyTo(KeyValuePair<string, StringValues>[] array, int arrayIndex) {
		this.Headers?.CopyTo(array, arrayIndex);
    }

    public IEnumerator<KeyValuePair<string, StringValues>> GetEnumerator() {
		return this.Headers?.GetEnumerator() ?? Enumerable.Empty<KeyValuePair<string, StringValues>>().GetEnumerator();
	}

    public bool Remove(string key) => this.Headers?.Remove(key) ?? false;
    /// <summary>
    /// Removes by key alone; the value in the pair is not compared.
    /// </summary>
    public bool Remove(KeyValuePair<string, StringValues> item) => this.Headers?.Remove(item.Key) ?? false;

    public bool TryGetValue(string key, [MaybeNullWhen(false)] out StringValues value) {
        // Pre-set so that a null dictionary still leaves value as Empty when false is returned.
        value = StringValues.Empty;
        return this.Headers?.TryGetValue(key, out value) ?? false;
	}

	IEnumerator IEnumerable.GetEnumerator() {
		return this.Headers?.GetEnumerator() ?? Enumerable.Empty<KeyValuePair<string, StringValues>>().GetEnumerator();
    }
}
