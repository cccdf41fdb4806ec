using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Claims;

using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;


namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Per-request context handed to module actions. It bundles the identifiers of the call, the
/// request and response objects, services, logging, tracing and cancellation. Most members are
/// settable, so any filter or action holding the context can replace them for every later step of
/// the same request.
/// </summary>
public interface IActionContext
{
    /// <summary>
    /// Contains information about the module that is currently executing.
    /// </summary>
    IFireflyModule Module { get; set; }


    /// <summary>
    /// Contains the name of the action that is currently executing
    /// </summary>
    string ActionName { get; set; }


    /// <summary>
    /// Gets a newly generated OperationId for this request.
    /// </summary>
    string OperationId { get; }


    /// <summary>
    /// Gets the PhotonId that is currently being processed
    /// </summary>
    PhotonId PhotonId { get; }


    /// <summary>
    /// Gets the RayId that is currently being processed
    /// </summary>
    RayId RayId { get; }


    /// <summary>
    /// Gets the ClientId of the calling client
    /// </summary>
    string ClientId { get; }


    /// <summary>
    /// Gets the PushClientId from the ClientId of the calling client
    /// </summary>
    string PushClientId { get; }


    /// <summary>
    /// Gets the ConnectionType of the calling client
    /// </summary>
    ClientConnectionTypes ConnectionType { get; }


    /// <summary>
    /// Gets the <see cref="IClientConnectionInfo"/> of the calling client
    /// </summary>
    IClientConnectionInfo? ConnectionInfo { get; }


    /// <summary>
    /// Gets the <see cref="IPhotonRequest"/> of the underlined the underlined <see cref="Ray"/>, if any.
    /// </summary>
    IPhotonRequest PhotonRequest { get; set; }


    /// <summary>
    /// Gets the <see cref="IPhotonResponse"/> of the underlined the underlined <see cref="Ray"/>, if any.
    /// </summary>
    IPhotonResponse PhotonResponse { get; set; }


    /// <summary>
    /// Gets the <see cref="IPhotonActionRequest"/> of the underlined <see cref="Ray"/>, if any.
    /// </summary>
    IPhotonActionRequest Request { get; set; }


    /// <summary>
    /// Gets the <see cref="IPhotonActionResponse"/> of the underlined <see cref="Ray"/>, if any.
    /// </summary>
    IPhotonActionResponse Response { get; set; }


    /// <summary>
    /// Gets the <see cref="IPhotonInteropRequest"/> of the underlined the underlined <see cref="Ray"/>, if any.
    /// </summary>
    IPhotonInteropRequest InteropRequest { get; set; }


    /// <summary>
    /// Gets the <see cref="IPhotonInteropResponse"/> of the underlined <see cref="Ray"/>, if any.
    /// </summary>
    IPhotonInteropResponse InteropResponse { get; set; }


    /// <summary>
    /// Gets or sets a <see cref="CancellationToken"/> that may be used to cancel the request.
    /// </summary>
    CancellationToken CancellationToken { get; set; }
    /// <summary>
    /// Reports whether the request has been cancelled without throwing. Use
    /// ThrowIfCancellationRequested when the action should stop with an OperationCanceledException
    /// instead.
    /// </summary>
    bool IsCancellationRequested { get; }


    /// <summary>
    /// Gets the <see cref="System.IServiceProvider"/> that provides access to the application's<br/>
    /// service container.
    /// </summary>
    IServiceProvider Services { get; set; }

    /// <summary>
    /// Gets the <see cref="ILogger"/> for this request.
    /// </summary>
    ILogger Logger { get; }

    /// <summary>
    /// Gets the configuration view of all configuration sources.
    /// </summary>
    IConfiguration Configuration { get; }


    /// <summary>
    /// Gets the <see cref="IFeatureCollection"/> represeting the features for this instance of the client.
    /// </summary>
    IFeatureCollection Features { get; }


    /// <summary>
    /// Gets a key-value bag to share data within this request.
    /// </summary>
    IDictionary<object, object> Items { get; set; }


    /// <summary>
    /// Gets the ClaimsPrincipal associated this request, if any.
    /// </summary>
    ClaimsPrincipal User { get; set; }


    /// <summary>
    /// Gets a list of attributes that were registered via <see cref="IApplicationBuilder.WithAttribute(Attribute)"/>
    /// </summary>
    IReadOnlyList<Attribute> EndpointAttributes { get; }


    /// <summary>
    /// Gets the MethodInfo of the method to which the incoming request is to be routed.
    /// </summary>
    MethodInfo ActionMethod { get; }


    /// <summary>
    /// Gets the <see cref="StickyOperation"/> for this request.
    /// </summary>
    StickyOperation Operation { get; }


    /// <summary>
    /// Adds a callback to execute just before completing the request to the defined groupe name.
    /// </summary>
    /// <param name="callback">The callback method to be invoked</param>
    /// <param name="state">A state that will be passed to the callback method</param>
    void OnResponseStarting(Func<object, Task> callback, object state);


    /// <summary>
    /// Adds a callback to execute after the request is completed to the defined groupe name.
    /// </summary>
    /// <param name="callback">The callback method to be invoked</param>
    /// <param name="state">A state that will be passed to the callback method</param>
    void OnResponseCompleted(Func<object, Task> callback, object state);


    /// <summary>
    /// Reports an incident
    /// </summary>
    /// <param name="type">Incident type</param>
    /// <param name="title">Short title of the incident</param>
    /// <param name="description">Description of the incident</param>
    /// <param name="data">optional extra incident data</param>
    /// <param name="category">Category of the incident</param>
    /// <param name="IsEntitySpecific">Marks the incident as entity specific so that it can be payed attention wherever the Entity summary is presented</param>
    /// <param name="callerFilePath">Automatically populated by the compiler with the file path of the caller</param>
    /// <param name="callerMemberName">Automatically populated by the compiler with the method/property name of the caller</param>
    /// <returns>true if the incident was successfully reported</returns>
    Task<bool> ReportIncident(
        IncidentTypes type,
        string title,
        string description,
        object data,
        string? category = default,
        bool IsEntitySpecific = false,
        [CallerFilePath] string? callerFilePath = null,
        [CallerMemberName] string? callerMemberName = null
    );


    /// <summary>
    /// Adds a new trace event
    /// </summary>
    /// <param name="name">The name of the event</param>
    void AddTraceEvent(string name);


    /// <summary>
    /// Adds a new trace event
    /// </summary>
    /// <param name="name">The name of the event</param>
    /// <param name="type">The log level of the event</param>
    void AddTraceEvent(string name, LogLevel type);


    /// <summary>
    /// Adds a new trace event
    /// </summary>
    /// <param name="name">The name of the event</param>
    /// <param name="tags">A set of tags to attach to the event</param>
    void AddTraceEvent(string name, Dictionary<string, object> tags);


    /// <summary>
    /// Adds a new trace event
    /// </summary>
    /// <param name="name">The name of the event</param>
    /// <param name="type">The log level of the event</param>
    /// <param name="tags">A set of tags to attach to the event</param>
    void AddTraceEvent(string name, LogLevel type, Dictionary<string, object> tags);


    /// <summary>
    /// Adds a new trace event
    /// </summary>
    /// <param name="name">The name of the event</param>
    /// <param name="tags">A set of tags to attach to the event</param>
    /// <param name="timestamp">The timestamp of the event</param>
    void AddTraceEvent(string name, Dictionary<string, object> tags, DateTimeOffset timestamp);


    /// <summary>
    /// Adds a new trace event
    /// </summary>
    /// <param name="name">The name of the event</param>
    /// <param name="type">The log level of the event</param>
    /// <param name="tags">A set of tags to attach to the event</param>
    /// <param name="timestamp">The timestamp of the event</param>
    void AddTraceEvent(string name, LogLevel type, Dictionary<string, object> tags, DateTimeOffset timestamp);


    /// <summary>
    /// Start a trace activity
    /// </summary>
    /// <param name="name">The name of the activity</param>
    /// <returns>The <see cref="Activity"/> that was started</returns>
    Activity? StartTraceActivity(string name);


    /// <summary>
    /// Start a trace activity with specified kind
    /// </summary>
    /// <param name="name">The name of the activity</param>
    /// <param name="kind">The kind of the activity</param>
    /// <returns>The <see cref="Activity"/> that was started</returns>
    Activity? StartTraceActivity(string name, ActivityKind kind);


    /// <summary>
    /// Throws the exception [System.OperationCanceledException] if CancellationToken.IsCancellationRequested is true.
    /// </summary>
    void ThrowIfCancellationRequested();


    /// <summary>
    /// Sends a progress update of a long running action to whoever is listening.
    /// </summary>
    /// <param name="progress">Progress value ranging from 0-100 (0% to 100%)</param>
    /// <param name="state">The current state that the progress represents (for example, discovery, uploading, exporting, publishing e.t.c)</param>
    /// <param name="status">Descriptive text of the current statuss</param>
    void SubmitProgressUpdate(byte progress, byte state, string status);

    /// <summary>
    /// Internal to this assembly, so modules cannot call it. It takes a whole number of elapsed
    /// milliseconds, which cannot be negative.
    /// </summary>
    internal void AddInternalMetricDB(uint elapsedMS);
}
