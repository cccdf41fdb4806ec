/*
 * Holds the state of one action call: services, configuration, identity, the request and response,
 * cancellation, lazily created features and items, and the callbacks and disposables registered
 * while the action runs. An AsyncLocal slot exposes the current instance to accessors.
 * DisposeAsync first runs the response-completed callbacks. Then, on its first run, it marks the
 * context disposed, releases or resets the request, disposes registered sync objects and then
 * async ones, and disposes the service scope. Finally it clears every field through Reset and
 * empties the ambient slot. Reset(false) also clears the disposed flag, so a pooled instance can
 * serve the next action.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;

using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    [HideApiDocumentation]
	internal sealed class ActionContext : IActionContext
    {
		private IFeatureCollection _Features;
		private IDictionary<object, object> _Items;

        public IServiceScope ServiceScope { get; set; }
		public IServiceProvider Services { get; set; }
		public IConfiguration Configuration { get; internal set; }
		public IFireflyModule Module { get; set; }
		public string ActionName { get; set; }
		public PhotonId PhotonId { get; internal set; }
		public RayId RayId => PhotonId.RayId;
        /// <summary>
        /// Request is null whenever PhotonRequest is not an action request, so ConnectionType falls
        /// back to Unknown and ConnectionInfo and ClientId become null.
        /// </summary>
        public ClientConnectionTypes ConnectionType => Request?.ConnectionType ?? ClientConnectionTypes.Unknown;
		public IClientConnectionInfo ConnectionInfo => Request?.ConnectionInfo;
		public string ClientId => ConnectionInfo?.ClientId;
		/// <summary>
		/// The client id is returned only when the request method is a push hub method; for every
		/// other method this is null.
		/// </summary>
		public string PushClientId => Request.Method.IsPushHub() ? ConnectionInfo?.ClientId : null;
		public string OperationId { get; internal set; }
		public StickyOperation Operation { get; internal set; }
		public CancellationToken CancellationToken { get; set; }
		public bool IsCancellationRequested => CancellationToken.IsCancellationRequested;
		public void ThrowIfCancellationRequested() => CancellationToken.ThrowIfCancellationRequested();
		public ILogger Logger { get; internal set; }
		public IPhotonRequest PhotonRequest { get; set; }
		public IPhotonResponse PhotonResponse { get; set; }
		/// <summary>
		/// These four properties are typed views over the same two backing properties. Setting one
		/// replaces the others, and a getter returns null when the stored object is of the other
		/// kind.
		/// </summary>
		public IPhotonActionRequest Request { get => PhotonRequest as IPhotonActionRequest; set => PhotonRequest = value; }
		public IPhotonActionResponse Response { get => PhotonResponse as IPhotonActionResponse; set => PhotonResponse = value; }
		public IPhotonInteropRequest InteropRequest { get => PhotonRequest as IPhotonInteropRequest; set => PhotonRequest = value; }
		public IPhotonInteropResponse InteropResponse { get => PhotonResponse as IPhotonInteropResponse; set => PhotonResponse = value; }
        public bool IsDisposed { get; private set; } = false;

        /// <summary>
        /// Trace events and activities go to the logger context current at the time of the call,
        /// not to this instance. With no current context they do nothing, and StartTraceActivity
        /// returns null.
        /// </summary>
        public void AddTraceEvent(string name) => FireflyLogger.GetCurrentContext()?.AddTraceEvent(name);
		public void AddTraceEvent(string name, LogLevel type) => FireflyLogger.GetCurrentContext()?.AddTraceEvent(name, type);
		public void AddTraceEvent(string name, Dictionary<string, object> tags) => FireflyLogger.GetCurrentContext()?.AddTraceEvent(name, tags);
		public void AddTraceEvent(string name, LogLevel type, Dictionary<string, object> tags) => FireflyLogger.GetCurrentContext()?.AddTraceEvent(name, type, tags);
		public void AddTraceEvent(string name, Dictionary<string, object> tags, DateTimeOffset timestamp) => FireflyLogger.GetCurrentContext()?.AddTraceEvent(name, tags, timestamp);
		public void AddTraceEvent(string name, LogLevel type, Dictionary<string, object> tags, DateTimeOffset timestamp) => FireflyLogger.GetCurrentContext()?.AddTraceEvent(name, type, tags, timestamp);
		public Activity StartTraceActivity(string name) => FireflyLogger.GetCurrentContext()?.StartTraceActivity(name);
		public Activity StartTraceActivity(string name, ActivityKind kind) => FireflyLogger.GetCurrentContext()?.StartTraceActivity(name, kind);

		/// <summary>
		/// The collection is created on first read and returns null once the context is disposed;
		/// Reset drops it, so a reused context starts with an empty collection.
		/// </summary>
		public IFeatureCollection Features
		{
			get
			{
				if (IsDisposed)
					return null;
				if (_Features == null)
					_Features = new FeatureCollection();
				return _Features;
			}
		}
		/// <summary>
		/// Assigning null is allowed: the next read then creates a fresh dictionary, unless the
		/// context is disposed, in which case the read returns null.
		/// </summary>
		public IDictionary<object, object> Items
		{
			get
			{
				if (IsDisposed)
					return null;
				if (_Items == null)
					_Items = new Dictionary<object, object>();
				return _Items;
			}
			set
			{
				_Items = value;
			}
		}
		public ClaimsPrincipal User { get; set; }
		/// <summary>
		/// When ActionInfo is null, one shared empty read-only list is returned, so callers never
		/// receive null.
		/// </summary>
		public IReadOnlyList<Attribute> EndpointAttributes => ActionInfo?.Attributes ?? _emptyAttributeArray;
		private static readonly IReadOnlyList<Attribute> _emptyAttributeArray = (new List<Attribute>()).AsReadOnly();
		public MethodInfo ActionMethod { get; internal set; }
		/// <summary>
		/// Session reads _Features directly rather than Features, so it returns null without
		/// creating a collection when no feature has been added yet.
		/// </summary>
		public ISession Session => _Features?.Get<ISessionFeature>()?.Session;
	    public void OnResponseStarting(Func<object, Task> callback, object state)
        {
            // The list is created lazily with a double check: a read without a lock, then ??=
            // under a lock on this, so concurrent callers share one list. Adds then lock the list
            // itself.
            var callbacks = _OnResponseStartingCallbacks;
            if (callbacks == null)
            {
                lock (this)
                    callbacks = _OnResponseStartingCallbacks ??= new List<(Func<object, Task> Callback, object State)>();
            }
            lock (callbacks)
            {
                callbacks.Add((callback, state));
            }
        }

		/// <summary>
		/// These callbacks run once in DisposeAsync, in registration order, and each one receives
		/// the state given here.
		/// </summary>
		public void OnResponseCompleted(Func<object, Task> callback, object state)
        {
            var callbacks = _OnResponseCompletedCallbacks;
            if (callbacks == null)
            {
                lock (this)
                    callbacks = _OnResponseCompletedCallbacks ??= new List<(Func<object, Task> Callback, object State)>();
            }
            lock (callbacks)
            {
                callbacks.Add((callback, state));
            }
        }

		/// <summary>
		/// Null is ignored. Registered objects are disposed in registration order during
		/// DisposeAsync, and any exception they throw is swallowed.
		/// </summary>
		public void RegisterForDispose(IDisposable obj)
		{
			if (obj == null)
				return;
            var list = _toDispose;
            if (list == null)
            {
                lock (this)
                    list = _toDispose ??= new List<IDisposable>();
            }
            lock (list)
				list.Add(obj);
		}

		/// <summary>
		/// Async disposables are disposed after the sync ones, from a snapshot of this list, and
		/// each failure is logged.
		/// </summary>
		public void RegisterForDispose(IAsyncDisposable obj)
		{
			if (obj == null)
				return;
            var list = _toDisposeAsync;
            if (list == null)
            {
                lock (this)
                    list = _toDisposeAsync ??= new List<IAsyncDisposable>();
            }
            lock (list)
                list.Add(obj);
        }

		/// <summary>
		/// If Services is null or no IIncidentReportService is registered, the result is a
		/// completed task holding false. Otherwise the user name, module and action names and the
		/// PhotonId are attached to the report.
		/// </summary>
		public Task<bool> ReportIncident(IncidentTypes type, string title, string description, object data, string category = null, bool IsEntitySpecific = false, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null) => 
			Services?.GetService<IIncidentReportService>()?.ReportIncident(type, title, description, data, category, User?.Identity?.Name, ModuleInfo?.Name, ActionInfo?.Name, PhotonId, IsEntitySpecific, false, callerFilePath, callerMemberName) ?? Task.FromResult(false);

		/// <summary>
		/// Progress is forwarded only when an RPC handler context has been set; otherwise the call
		/// does nothing.
		/// </summary>
		public void SubmitProgressUpdate(byte progress, byte state, string status)
		{
            rpc_Handler_Context?.UpdateProgress(progress, state, status);
		}

        /// <summary>
        /// DB time from each call is summed into a uint that Reset sets back to zero.
        /// </summary>
        void IActionContext.AddInternalMetricDB(uint elapsedMS) => internalMetric_DB_ElapsedMS_Total += elapsedMS;

		public Program.ActionInfo ActionInfo;
		public Program.OperationRuntimeInfo OperationInfo;
		public Program.ModuleInfo ModuleInfo;

		public IHandlerContext rpc_Handler_Context;
        internal List<(Func<object, Task> Callback, object State)> _OnResponseStartingCallbacks;
        internal List<(Func<object, Task> Callback, object State)> _OnResponseCompletedCallbacks;
		internal List<IDisposable> _toDispose;
		internal List<IAsyncDisposable> _toDisposeAsync;
        /// <summary>
        /// An AsyncLocal value flows with async calls, so each logical flow sees its own context;
        /// DisposeAsync sets it to null.
        /// </summary>
        internal static readonly AsyncLocal<ActionContext> CurrentActionContext = new();

        internal uint internalMetric_DB_ElapsedMS_Total = 0; // local internal execution metric

		/// <summary>
		/// Every field is cleared. With isDisposing true, IsDisposed stays set, so Features and
		/// Items keep returning null until Reset(false) prepares the object for reuse.
		/// </summary>
		public void Reset(bool isDisposing) // NOTE: To be used when preparing an object for reuse in a pool
		{
            // Clean up context data
            ServiceScope = null;
			Services = null;
			Configuration = null;
			Module = null;
			ActionName = null;
			OperationId = null;
			PhotonId = default;
			CancellationToken = default;
			Logger = null;
			PhotonRequest = null;
			PhotonResponse = null;
			_Features = null;
			_Items = null;
            User = null;
			ActionMethod = null;
			ActionInfo = null;
			Operation = null;
			OperationInfo = null;
			ModuleInfo = null;
			rpc_Handler_Context = null;
			_OnResponseStartingCallbacks = null;
			_OnResponseCompletedCallbacks = null;
			_toDispose = null;
			_toDisposeAsync = null;

            internalMetric_DB_ElapsedMS_Total = 0;

            if (!isDisposing)
                IsDisposed = false;
		}

		/// <summary>
		/// This blocks the calling thread until the async disposal finishes.
		/// </summary>
		public void Dispose() => DisposeAsync().Wait();

        public async ValueTask DisposeAsync()
        {
            // Interlocked.Exchange takes the list and nulls the field in one step, so each
            // callback runs once. Because this comes before the IsDisposed check, a repeat call
            // still runs callbacks registered after the first one. A failing callback is logged
            // and the rest still run.
            if (Interlocked.Exchange(ref _OnResponseCompletedCallbacks, null) is var completionCallbacks && completionCallbacks != null)
            {
                foreach (var (callback, state) in completionCallbacks)
                {
                    if (callback == null)
                        continue;

                    try
                    {
                        await callback(state);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex, "Unhandled exception while invoking OnResponseCompleted callback");
                    }
                }
            }

            // Everything below runs only once per use of the context, until Reset(false) clears
            // the flag.
            if (IsDisposed)
                return;

            IsDisposed = true;

            // Action requests are only dereferenced; any other PhotonRequest is reset.
            if (PhotonRequest is PhotonActionRequest)
                PhotonRequest = null; // Actions extend stateless requests and responses and we don't recycle those. They will be released by GC later. Kill the reference and disregard ;)
            else if (PhotonRequest is PhotonRequest req)
                req.Reset(); // Try to move the buffer ownership to the message so that it can be properly disposed later

            // Sync disposables are disposed while holding both locks, so no registration can
            // change the list during the loop.
            lock (this)
            {
                if (_toDispose != null)
                {
                    lock (_toDispose)
                        foreach (var v in _toDispose)
                            try { v.Dispose(); } catch { }
                }
            }

            // The async list is copied under the locks so that the awaits below run without
            // holding any lock.
            List<IAsyncDisposable> asyncDisposables = null;
            lock (this)
            {
                if (_toDisposeAsync != null)
                {
                    lock (_toDisposeAsync)
                        asyncDisposables = new List<IAsyncDisposable>(_toDisposeAsync);
                }
            }

            if (asyncDisposables != null)
            {
                foreach (var v in asyncDisposables)
                {
                    try { await v.DisposeAsync(); }
                    catch (Exception ex) { Logger?.LogError(ex, "Unhandled exception while disposing a registered async disposable"); }
                }
            }

            // The scope is disposed after the registered objects. Reset(true) then clears every
            // field, including ServiceScope.
            ServiceScope?.Dispose();
            Reset(true);
            CurrentActionContext.Value = null;
        }
    }
}
