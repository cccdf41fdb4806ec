using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>
    /// Per-request logging and trace context; instances are mutated by the setters, and trace
    /// events are guarded by a lock on the instance.
    /// </summary>
    public sealed class FireflyLoggerContext : IDisposable
    {
        internal sealed class EventInfo
        {
            public string Name { get; set; }
            public long TimestampTicks { get; set; }

            public LogLevel Type { get; set; }
            public Dictionary<string, object> Tags { get; set; }
        }
        internal sealed class ActivityInfo
        {
            public string Name { get; set; }
            public long TimestampTicks { get; set; }
            public TimeSpan Duration { get; set; }
            public Dictionary<string, object> Tags { get; set; }
            internal List<EventInfo> Events { get; set; }
        }

        internal PhotonId _PhotonId;
        public string PhotonId { get; private set; }
        public string RayId { get; private set; }
        public string ClientId { get; private set; }
        public string RayTag { get; internal set; }
        public string ModuleName { get; internal set; }
        public string ActionName { get; internal set; }
        public string OperationId { get; internal set; }
        public string AppUserId { get; internal set; }
        public string AppUserName { get; internal set; }
        public string AppUserEmail { get; internal set; }
        public bool IsInspecting { get; internal set; }

        /// <summary>
        /// Set only from inside the framework; the public constructors leave it false.
        /// </summary>
        internal bool IsOwnerAnOperation;

        // Internal trace activity
        internal Activity? TraceActivity;
        internal List<EventInfo> Events { get; set; }
        internal List<ActivityInfo> Activities { get; set; }

        /// <summary>
        /// Cleanup action executed when the context is disposed.
        /// </summary>
        internal static Action? DisposeHook;
        /// <summary>
        /// Callback to start a trace activity.
        /// </summary>
        internal static Func<string, ActivityKind, PhotonId, Activity?>? _StartActivity;

        internal FireflyLoggerContext() { }
        public FireflyLoggerContext(PhotonId PhotonId)
            : this(PhotonId, null, null, null, null) { }
        public FireflyLoggerContext(PhotonId PhotonId, string ClientId)
            : this(PhotonId, ClientId, null, null, null) { }
        public FireflyLoggerContext(PhotonId PhotonId, string ClientId, string OperationId)
            : this(PhotonId, ClientId, null, null, OperationId) { }
        public FireflyLoggerContext(PhotonId PhotonId, string? ClientId, string? ModuleName, string? ActionName, string? OperationId)
        {
            this._PhotonId = PhotonId;
            this.ClientId = ClientId;
            this.ModuleName = ModuleName;
            this.ActionName = ActionName;
            this.OperationId = OperationId;
            this.PhotonId = PhotonId.BuildString(out var rid);
            this.RayId = rid;
            // When no activity starter is registered, no trace activity is created and
            // TraceActivity stays null.
            this.TraceActivity = _StartActivity?.Invoke("glow", ActivityKind.Internal, PhotonId);
        }

        /// <summary>
        /// Empty and whitespace values are left out of the text form instead of producing empty
        /// fields.
        /// </summary>
        private string? append(string name, string? value) 
            => string.IsNullOrWhiteSpace(value) ? null : $", \"{name}\":\"{value}\"";

        /// <summary>
        /// Values are inserted without escaping, so quotes inside them pass straight into the
        /// output.
        /// </summary>
        public override string ToString()
            => $"{{ \"PhotonId\":\"{PhotonId}\"{append(nameof(ClientId), ClientId)}{append(nameof(ModuleName), ModuleName)}{append(nameof(ActionName), ActionName)}{append(nameof(OperationId), OperationId)} }}";

        /// <summary>
        /// Creates a new context with a generated photon id.
        /// </summary>
        public static FireflyLoggerContext Create()
        {
            return new FireflyLoggerContext(Welbelio.Glow.SDK.PhotonId.Generate());
        }

        /// <summary>
        /// Creates a new context with a generated photon id.
        /// </summary>
        /// <param name="rayId">An optional ray id to be used while creating a new first generation photon id.</param>
        public static FireflyLoggerContext Create(RayId rayId)
        {
            return new FireflyLoggerContext(Welbelio.Glow.SDK.PhotonId.Generate(rayId));
        }

        /// <summary>
        /// Ends the logging context and executes the cleanup action.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Errors from ending the activity are swallowed so the dispose hook still runs.
                TraceActivity?.Dispose();
            }
            catch { }
            DisposeHook?.Invoke();
        }

        /// <summary>
        /// Sets a ray tag.
        /// </summary>
        /// <param name="value">The value of the tag.</param>
        public void SetRayTag(string? value)
        {
            RayTag = value;
        }

        /// <summary>
        /// Sets the App user id value.
        /// </summary>
        /// <param name="id">The unique identity string identifying a user in the application.</param>
        public void SetRayAppUserId(string? id)
        {
            AppUserId = id;
        }

        /// <summary>
        /// Sets the App user name value.
        /// </summary>
        /// <param name="username">The user name of this session's user.</param>
        public void SetRayAppUserName(string? username)
        {
            AppUserName = username;
        }

        /// <summary>
        /// Sets the App user email value.
        /// </summary>
        /// <param name="email">The email address of this session's user.</param>
        public void SetRayAppUserEmail(string? email)
        {
            AppUserEmail = email;
        }

        /// <summary>
        /// Add a point in time event to the current tracing context.
        /// </summary>
        /// <param name="name">Event name tag.</param>
        public void AddTraceEvent(string name)
        {
            AddTraceEvent(name, LogLevel.Trace, null, default);
        }
        /// <summary>
        /// Add a point in time event to the current tracing context.
        /// </summary>
        /// <param name="name">Event name tag.</param>
        /// <param name="type">Event color/filter type.</param>
        public void AddTraceEvent(string name, LogLevel type)
        {
            AddTraceEvent(name, type, null, default);
        }
        /// <summary>
        /// Add a point in time event to the current tracing context.
        /// </summary>
        /// <param name="name">Event name tag.</param>
        public void AddTraceEvent(string name, Dictionary<string, object>? tags)
        {
            AddTraceEvent(name, LogLevel.Trace, tags, default);
        }
        /// <summary>
        /// Add a point in time event to the current tracing context.
        /// </summary>
        /// <param name="name">Event name tag.</param>
        /// <param name="type">Event color/filter type.</param>
        public void AddTraceEvent(string name, LogLevel type, Dictionary<string, object>? tags)
        {
            AddTraceEvent(name, type, tags, default);
        }
        /// <summary>
        /// Add a point in time event to the current tracing context.
        /// </summary>
        /// <param name="name">Event name tag.</param>
        public void AddTraceEvent(string name, Dictionary<string, object>? tags, DateTimeOffset timestamp)
        {
            AddTraceEvent(name, LogLevel.Trace, tags, timestamp);
        }
        /// <summary>
        /// Add a point in time event to the current tracing context.
        /// </summary>
        /// <param name="name">Event name tag.</param>
        /// <param name="type">Event color/filter type.</param>
        public void AddTraceEvent(string name, LogLevel type, Dictionary<string, object>? tags, DateTimeOffset timestamp)
        {
            // Locking the instance lets several threads add events without corrupting the lazily
            // created list.
            lock (this)
            {
                if (Events == null)
                {
                    Events = new();
                }
                // A default timestamp, whose ticks are zero, means "now"; other timestamps are
                // converted to UTC ticks.
                Events.Add(new EventInfo()
                {
                    Name = name,
                    Type = type,
                    TimestampTicks = timestamp.Ticks == 0 ? DateTimeOffset.UtcNow.Ticks : timestamp.UtcDateTime.Ticks,
                    Tags = tags
                });
            }
        }

        /// <summary>
        /// Starts a trace activity.
        /// </summary>
        public Activity? StartTraceActivity(string name)
            => _StartActivity?.Invoke(name, ActivityKind.Internal, _PhotonId);
        /// <summary>
        /// Starts a trace activity.
        /// </summary>
        public Activity? StartTraceActivity(string name, ActivityKind kind)
            => _StartActivity?.Invoke(name, kind, _PhotonId);
    }
}
