/*
 * Exposes a framework action response as an ASP.NET Core HttpResponse. Status, content type,
 * headers and cookies map directly onto the response. The body is created lazily, as a memory
 * stream given an 8 MB limit, the first time Body or BodyWriter is read while no body exists. That
 * first creation registers two hooks: a start hook that flushes and completes the pipe writer and
 * rewinds the created stream, and a completion hook that removes the shared Items entries and
 * disposes that stream. The Items entries let other wrappers over the same action context reuse
 * one writer.
 */
using Microsoft.AspNetCore.Http;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Photons;
using System;
using System.IO;
using System.IO.Pipelines;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.AspAdapter;

public sealed class HttpResponseWrapper : HttpResponse {
	const int ResponseBodySizeLimit = 1024 * 1024 * 8; // 8mb
	const string _key_ResponseWrapper_NewBodyStream = "ResponseWrapper_NewBodyStream";
	const string _key_ResponseWrapper_BodyWriter = "ResponseWrapper_BodyWriter";
	private readonly IActionContext _ActionContext;
	private readonly HttpContextWrapper _HttpContext;
	public readonly IPhotonActionResponse PhotonResponse;

	private readonly CookiesDictionaryWrapper _Cookies;
	private readonly HeaderDictionaryWrapper _Headers;

	internal HttpResponseWrapper(HttpContextWrapper HttpContext, IPhotonActionResponse PhotonResponse) {
		this._ActionContext = HttpContext.ActionContext;
		this._HttpContext = HttpContext;
		this.PhotonResponse = PhotonResponse;
		this._Cookies = new(PhotonResponse.Cookies);
		this._Headers = new(PhotonResponse.Headers);
	}

    public override Stream? Body { get => this.getOrCreateStream(); set => this.PhotonResponse.SetBody(value); }
    /// <summary>
    /// Reports the length of the byte-array body only, or null when there is none; values written
    /// are dropped.
    /// </summary>
    public override long? ContentLength { get => this.PhotonResponse.Body?.Length; set => _ = value; }
    public override string? ContentType { get => this.PhotonResponse.ContentType; set => this.PhotonResponse.ContentType = value; }
    public override IResponseCookies Cookies => this._Cookies; 
    /// <summary>
    /// Always false, and StartAsync and CompleteAsync do nothing; start and completion work runs
    /// through the OnStarting and OnCompleted callbacks registered on the action context.
    /// </summary>
    public override bool HasStarted => false;
    public override Microsoft.AspNetCore.Http.IHeaderDictionary Headers => this._Headers;
    public override HttpContext HttpContext => this._HttpContext;
    public override int StatusCode { get => (int)this.PhotonResponse.StatusCode; set => this.PhotonResponse.StatusCode = (HttpStatusCode)value; }

    public override void OnStarting(Func<object, Task> callback, object state)
		=> this._HttpContext.ActionContext.OnResponseStarting(callback, state);
	
    public override void OnCompleted(Func<object, Task> callback, object state)
		=> this._HttpContext.ActionContext.OnResponseCompleted(callback, state);

    public override void Redirect(string location, bool permanent) {
        this.PhotonResponse.ContentType = "text/html; charset=utf-8";
        this.PhotonResponse.Body = null;
        this.PhotonResponse.RedirectUri = location;
        // Permanent redirects use 301 and others 303; the body is cleared and the location goes to
        // RedirectUri, not to a header set here.
        this.PhotonResponse.StatusCode = permanent ? (HttpStatusCode)301 : (HttpStatusCode)303;
	}

	private Stream getOrCreateStream() {
		// An existing stream body wins; otherwise a byte-array body is wrapped in a MemoryStream
		// over those bytes, and a new stream is created only when neither exists.
		var body = this.PhotonResponse.BodyStream;
		body ??= this.PhotonResponse.Body is not null ? new MemoryStream(this.PhotonResponse.Body) : null;

		if(body is null) {
			body = this.PhotonResponse.BodyStream = new AspAdapterResponseBodyLimitedMemoryStream(ResponseBodySizeLimit);
			this._ActionContext.Items[_key_ResponseWrapper_NewBodyStream] = body;
			// hookedOnStart is shared with BodyWriter, so the two hooks are registered once per
			// wrapper, whichever member runs first.
			if(!hookedOnStart) {
                this._ActionContext.OnResponseStarting(_StartAsync, null);
                this._ActionContext.OnResponseCompleted(_CompleteAsync, null);
                hookedOnStart = true;
			}
        }

        return body;
    }

    private PipeWriter? _BodyWriter = null;
    public override PipeWriter BodyWriter {
        get {
            if(this._BodyWriter is not null)
				return this._BodyWriter;

			// A writer stored in Items by an earlier wrapper for the same context is reused, so
			// all writes go through one pipe.
			if(this._ActionContext.Items.TryGetValue(_key_ResponseWrapper_BodyWriter, out var bwo)) {
				if(bwo is PipeWriter bw)
					return this._BodyWriter = bw;
			}

			var body = this.getOrCreateStream();

			// leaveOpen keeps the body stream usable after the writer is completed in the start
			// hook.
			this._BodyWriter = PipeWriter.Create(
							body,
							new StreamPipeWriterOptions(leaveOpen: true));

			this._ActionContext.Items[_key_ResponseWrapper_BodyWriter] = this._BodyWriter;

			if(!this.hookedOnStart) {
				this._ActionContext.OnResponseStarting(_StartAsync, null);
				this._ActionContext.OnResponseCompleted(_CompleteAsync, null);
				this.hookedOnStart = true;
			}

			return this._BodyWriter;
		}
	}
	private bool hookedOnStart = false;
    private async Task _StartAsync(object state) {
		if(this._BodyWriter is not null) {
			try {
				await this._BodyWriter.FlushAsync();
				await this._BodyWriter.CompleteAsync();
			}
			catch { }
		}

		// Rewinding lets the body be read from its first byte after writing left the position at
		// the end.
		if(this._ActionContext.Items.TryGetValue(_key_ResponseWrapper_NewBodyStream, out var nbso) && nbso is LimitedMemoryStream nbs)
			nbs.Position = 0;
    }
    private async Task _CompleteAsync(object state) {
		var items = this._ActionContext.Items;
		if(items is null) return;
		
		items.Remove(_key_ResponseWrapper_BodyWriter);

		items.TryGetValue(_key_ResponseWrapper_NewBodyStream, out var nbso);
        items.Remove(_key_ResponseWrapper_NewBodyStream);

        if(nbso is Stream nbs) {
            try {
                await nbs.DisposeAsync();
            }
            catch { }
        }
    }

    public override Task StartAsync(CancellationToken cancellationToken = default)
		=> Task.CompletedTask;

    public override Task CompleteAsync()
		=> Task.CompletedTask;
}
