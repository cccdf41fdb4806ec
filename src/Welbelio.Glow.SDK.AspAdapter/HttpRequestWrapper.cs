/*
 * Exposes a framework action request as an ASP.NET Core HttpRequest. Cookies, headers and query
 * are wrapped once over the request's own dictionaries, and most scalar properties read or write
 * the request live, converting between its segment-list paths and PathString. The setters for
 * host, scheme, method, IsHttps and query string throw NotImplementedException, and the cookie and
 * query setters are ignored. Form data comes through ReadFormAsync, which builds a FormCollection
 * once and caches it.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK.Photons;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipelines;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.AspAdapter;

public sealed class HttpRequestWrapper : HttpRequest {
	private readonly HttpContextWrapper _HttpContext;
	public readonly IPhotonActionRequest PhotonRequest;

	private readonly CookiesDictionaryWrapper _Cookies;
	private readonly HeaderDictionaryWrapper _Headers;
	private readonly QueryDictionaryWrapper _Query;

	internal HttpRequestWrapper(HttpContextWrapper HttpContext, IPhotonActionRequest PhotonRequest) {
		this._HttpContext = HttpContext;
		this.PhotonRequest = PhotonRequest;
		this._Cookies = new(PhotonRequest.Cookies);
		this._Headers = new(PhotonRequest.Headers);
		this._Query = new(PhotonRequest.Query);
	}

    public override Stream Body { get => PhotonRequest.GetBodyStreamAsync().Result; set => PhotonRequest.SetBodyStream(value); }
    public override long? ContentLength { get => PhotonRequest.ContentLength; set => PhotonRequest.ContentLength = value; }
    public override string? ContentType { get => PhotonRequest.ContentType; set => PhotonRequest.ContentType = value; }
    /// <summary>
    /// The setter discards its value, as the Query setter does.
    /// </summary>
    public override IRequestCookieCollection Cookies { get => this._Cookies; set { } }
    public override IFormCollection? Form { get; set; }
    public override bool HasFormContentType => false;
    public override Microsoft.AspNetCore.Http.IHeaderDictionary Headers => this._Headers;
    public override IQueryCollection Query { get => this._Query; set { } }
    public override HostString Host { get => new (PhotonRequest.Url.Host); set => throw new NotImplementedException(); }
    public override HttpContext HttpContext => this._HttpContext;
    /// <summary>
    /// Derived from Scheme and compared case-insensitively, so "HTTPS" also counts.
    /// </summary>
    public override bool IsHttps { get => string.Equals(this.Scheme, "https", StringComparison.OrdinalIgnoreCase); set => throw new NotImplementedException(); }
    public override string Method { get => PhotonRequest.Method.ToString(); set => throw new NotImplementedException(); }
    /// <summary>
    /// Segments are joined under a single leading slash, e.g. [users, 42] gives /users/42; the
    /// setter splits on '/' and drops empty pieces, so /users//42/ is stored as [users, 42].
    /// </summary>
    public override PathString Path { get => PathString.FromUriComponent("/" + string.Join('/', PhotonRequest.Path.ToArray())); set => PhotonRequest.Path = new (value.Value!.Split('/', StringSplitOptions.RemoveEmptyEntries)); }
    /// <summary>
    /// Each non-empty segment gets a leading '/', so no path base gives an empty PathBase, as in
    /// ASP.NET Core, and PathBase + Path has no doubled slash.
    /// </summary>
    public override PathString PathBase { get => PathString.FromUriComponent(string.Concat(PhotonRequest.PathBase.Where(s => !string.IsNullOrEmpty(s)).Select(s => "/" + s))); set => PhotonRequest.PathBase = new(value.Value!.Split('/', StringSplitOptions.RemoveEmptyEntries)); }
    public override string Protocol { get => PhotonRequest.Protocol; set => PhotonRequest.Protocol = value; }
    /// <summary>
    /// Built from the query dictionary on every read; QueryString.Create encodes keys and values
    /// and emits one pair per value.
    /// </summary>
    public override QueryString QueryString { get => QueryString.Create(PhotonRequest.Query); set => throw new NotImplementedException(); }
    public override string Scheme { get => PhotonRequest.Url.Scheme; set => throw new NotImplementedException(); }

    private FormCollection? cached_FormCollection;
    /// <summary>
    /// Builds the form once, under a lock with a second null check so concurrent callers share one
    /// instance; later calls return the cached collection, and the cancellation token is not used.
    /// </summary>
    public override Task<IFormCollection> ReadFormAsync(CancellationToken cancellationToken = default) {
        if(this.cached_FormCollection is null)
            lock(this)
                if(this.cached_FormCollection is null) {
                    var formDic = new Dictionary<string, StringValues>();

                    // Copied into a new dictionary; a repeated key keeps the last value seen.
                    foreach(var item in this.PhotonRequest.Form)
                        formDic[item.Key] = item.Value;

                    var formFileColl = new FormFileCollection();

                    // Each file becomes a FormFile over the stream from its reader, starting at
                    // offset 0, with the file's Length, Name and FileName.
                    foreach(var item in this.PhotonRequest.Files.Values)
                        formFileColl.Add(new Microsoft.AspNetCore.Http.FormFile(item.GetReaderAsync().Result, 0, item.Length, item.Name, item.FileName));

                    this.cached_FormCollection = new (formDic, formFileColl);
                }

        return Task.FromResult((IFormCollection)this.cached_FormCollection);
    }
}
