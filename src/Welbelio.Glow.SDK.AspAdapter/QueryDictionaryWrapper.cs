/*
 * Adapts a string-to-StringValues dictionary to ASP.NET Core's IQueryCollection, reading the
 * wrapped dictionary live with no copy.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.SDK.AspAdapter;

public sealed class QueryDictionaryWrapper : IQueryCollection {
	public readonly IDictionary<string, StringValues> Query;
	public QueryDictionaryWrapper(IDictionary<string, StringValues> Query) {
		this.Query = Query;
	}

	/// <summary>
	/// Uses the dictionary's own indexer, so, unlike TryGetValue, a missing key behaves as that
	/// dictionary's indexer does rather than yielding Empty.
	/// </summary>
	public StringValues this[string key] { get => this.Query[key]; set => this.Query[key] = value; }

	public int Count => this.Query.Count;
	public ICollection<string> Keys => this.Query.Keys;
	public bool ContainsKey(string key) => this.Query?.ContainsKey(key) ?? false;
	public bool TryGetValue(string key, out StringValues value) {
		// Pre-set so that value is Empty when the dictionary is null.
		value = StringValues.Empty;
		return this.Query?.TryGetValue(key, out value) ?? false;
    }

    public IEnumerator<KeyValuePair<string, StringValues>> GetEnumerator() => this.Query?.GetEnumerator() ?? Enumerable.Empty<KeyValuePair<string, StringValues>>().GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => this.Query?.GetEnumerator() ?? Enumerable.Empty<KeyValuePair<string, StringValues>>().GetEnumerator();
}
