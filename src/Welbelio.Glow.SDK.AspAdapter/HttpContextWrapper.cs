/*
 * Presents a framework action context as an ASP.NET Core HttpContext. Items, User, RequestAborted
 * and the fallback service provider pass straight through to the action context. Connection,
 * features, request and response are wrappers built once in the constructor and kept for the
 * object's life.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.RateLimiting;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Photons;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Welbelio.Glow.SDK.AspAdapter;

public sealed class HttpContextWrapper : HttpContext {
	public readonly IActionContext ActionContext;
    private readonly ConnectionInfoWrapper _Connection;
	private readonly FeatureCollectionWrapper _Features;
	internal readonly HttpRequestWrapper _Request;
	internal readonly HttpResponseWrapper _Response;
	private IServiceProvider? _RequestServices;

    public override ConnectionInfo Connection => this._Connection;
    public override IFeatureCollection Features => this._Features;
    public override IDictionary<object, object?> Items { get => this.ActionContext.Items; set => this.ActionContext.Items = value; }
    public override HttpRequest Request => this._Request;
    public override HttpResponse Response => this._Response;
    public override CancellationToken RequestAborted { get => this.ActionContext.CancellationToken; set => this.ActionContext.CancellationToken = value; }
    /// <summary>
    /// A provider set here takes precedence; until one is set, the action context's Services is
    /// returned.
    /// </summary>
    public override IServiceProvider? RequestServices { get => this._RequestServices ?? this.ActionContext.Services; set => this._RequestServices = value; }
    /// <summary>
    /// The session lives on the ISessionFeature; with no such feature the getter returns null and
    /// the setter does nothing.
    /// </summary>
    public override ISession? Session {
		get => Features.Get<ISessionFeature>()?.Session;
		set {
			var sess = Features.Get<ISessionFeature>();
			if (sess is not null) sess.Session = value;
		}
	}
    public override string TraceIdentifier { get; set; }
    public override System.Security.Claims.ClaimsPrincipal? User { get => this.ActionContext.User; set => this.ActionContext.User = value; }
    public override WebSocketManager WebSockets => NullWebSocketManager.NullInstance;

    /// <summary>
    /// ActionContext is assigned first because the response wrapper's constructor reads it back
    /// through this object.
    /// </summary>
    internal HttpContextWrapper(IActionContext Context) {
		this.ActionContext = Context;
		// The trace identifier is the string form of the context's RayId, fixed at construction.
		this.TraceIdentifier = Context.RayId.ToString();
		this._Connection = new(Context);
		this._Features = new(this, Context.Features);
		this._Request = new(this, Context.Request);
		this._Response = new(this, Context.Response);
	}

	public override void Abort() => throw new Exception("Abort");
}
