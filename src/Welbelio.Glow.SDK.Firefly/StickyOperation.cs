/*
 * Base class for long-lived operations that can have child operations, save and load their state,
 * and expire after a time to live. Starting a child, ending and saving all go through static
 * callbacks that only this assembly can assign. When a callback is null, the call completes
 * without doing anything, and StartOperation then returns null. Subclasses change behaviour by
 * overriding OnStart, OnEnd, OnTimeout, OnSaveStateAsync and OnLoadStateAsync. The service, scope
 * and logger fields are excluded from binary, MessagePack and System.Text.Json serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Threading.Tasks;
using MessagePack;

namespace Welbelio.Glow.SDK.Firefly {
    public abstract class StickyOperation : IStickyOperation {
        /// <summary>
        /// Runtime-only references: the three attributes keep them out of every serializer listed
        /// here, so they must be set again after an instance is deserialized.
        /// </summary>
        [NonSerialized][IgnoreMember][System.Text.Json.Serialization.JsonIgnore] protected internal IFireflyService Service;
        [NonSerialized][IgnoreMember][System.Text.Json.Serialization.JsonIgnore] internal Microsoft.Extensions.DependencyInjection.IServiceScope _ServiceScope;
        [NonSerialized][IgnoreMember][System.Text.Json.Serialization.JsonIgnore] internal Microsoft.Extensions.Logging.ILogger _logger;


        public OperationId ParentOperationId { get; internal set; }
        public OperationId Id { get; internal set; }
        public IReadOnlyDictionary<OperationId, StickyOperation> ChildOperations => _ChildOperations;
        internal readonly Dictionary<OperationId, StickyOperation> _ChildOperations = new();
        public bool OperationEnding { get; set; }
        public bool OperationCompleted { get; internal set; }

        [IgnoreMember][System.Text.Json.Serialization.JsonIgnore]
        public IServiceProvider Services => _ServiceScope?.ServiceProvider;
        [IgnoreMember][System.Text.Json.Serialization.JsonIgnore]
        protected Microsoft.Extensions.Logging.ILogger logger => _logger;

        private TimeSpan? _TimeToLive;
        /// <summary>
        /// Setting this property recomputes Expires from the current UTC time. For example, 10
        /// minutes set at 08:00 UTC gives Expires 08:10 UTC, and setting null clears Expires.
        /// Expires also has its own public setter, so the two values can be changed independently.
        /// </summary>
        public TimeSpan? TimeToLive { 
            get => _TimeToLive;
            set {
                _TimeToLive = value;
                Expires = value.HasValue ? DateTime.UtcNow + value.Value : null;
            }
        }
        public DateTime? Expires { get; set; }

        public StickyOperation() { }
        public Task SaveStateAsync() {
           // Returns a completed task when SaveStateCB has not been assigned.
           return SaveStateCB?.Invoke(this) ?? Task.CompletedTask;
        }
        protected internal virtual Task OnSaveStateAsync(Stream stream) {
            return Task.CompletedTask;
        }
        protected internal virtual Task OnLoadStateAsync(Stream stream) {
            return Task.CompletedTask;
        }

        public virtual async Task<StickyOperation> StartOperation<Top>(object Request)
            where Top : StickyOperation
            => await (StartOperationCB?.Invoke(this, Request, typeof(Top)) ?? Task.FromResult<StickyOperation>(null)).ConfigureAwait(false);
        public Task EndAsync()
            => EndAsync(null);
        public async Task EndAsync(object request)
            => await (EndCB?.Invoke(this, request) ?? Task.CompletedTask).ConfigureAwait(false);

        protected internal virtual Task<bool> OnStart(object request) {
            return Task.FromResult(true);
        }
        protected internal virtual Task OnEnd(object request) {
            return Task.CompletedTask;
        }
        /// <summary>
        /// By default a timeout ends the operation through EndAsync with a null request.
        /// </summary>
        protected internal virtual Task OnTimeout() {
            return this.EndAsync();
        }

        internal delegate Task EndDelegate(StickyOperation operation, object request);
        internal delegate Task SaveStateDelegate(StickyOperation inst);
        internal delegate Task<StickyOperation> StartOperationDelegate(StickyOperation Parent, object Request, Type operationType);

        /// <summary>
        /// Static fields, so every StickyOperation instance shares the same callbacks.
        /// </summary>
        internal static SaveStateDelegate SaveStateCB;
        internal static StartOperationDelegate StartOperationCB;
        internal static EndDelegate EndCB;
    }
}
