using Microsoft.AspNetCore.Http.Features;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.AspAdapter;

/// <summary>
/// The action context's features, plus a response body feature that writes to the wrapped
/// response when the context has none. The response is read only when that feature is first
/// asked for, because this collection is built before the response wrapper.
/// </summary>
internal sealed class FeatureCollectionWrapper : IFeatureCollection {
	private readonly HttpContextWrapper _HttpContext;
	private readonly IFeatureCollection _Features;
	private HttpResponseBodyFeatureAdapter? _ResponseBodyFeature;

	public FeatureCollectionWrapper(HttpContextWrapper HttpContext, IFeatureCollection? Features) {
		this._HttpContext = HttpContext;
		this._Features = Features ?? new FeatureCollection();
	}

	public bool IsReadOnly => this._Features.IsReadOnly;
	public int Revision => this._Features.Revision;

	public object? this[Type key] {
		get {
			var feature = this._Features[key];
			if (feature is null && key == typeof(IHttpResponseBodyFeature))
				feature = this._ResponseBodyFeature ??= new HttpResponseBodyFeatureAdapter(this._HttpContext._Response);
			return feature;
		}
		set => this._Features[key] = value;
	}

	public TFeature? Get<TFeature>() => (TFeature?)this[typeof(TFeature)];

	public void Set<TFeature>(TFeature? instance) => this[typeof(TFeature)] = instance;

	public IEnumerator<KeyValuePair<Type, object>> GetEnumerator() => this._Features.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}
