/*
 * Holds middleware registration data, a service that finds and starts sticky operations, and
 * adapters that run untyped async delegates under typed Polly policies. The operation service
 * reads a shared thread-safe dictionary of running operations and starts new ones through a
 * callback supplied at construction. The adapter interface builds a closed
 * pollyPolicyExecutionAdapter<T> for a return type through reflection and caches it in three ways:
 * closed types per return type, adapters per policy object, and shared default-policy adapters per
 * key and return type. The adapter then casts the delegate's object result to T so a typed
 * IAsyncPolicy<T> can execute it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.SDK.Firefly.Abstractions;
using Welbelio.Glow.SDK.Firefly.AspHost;
using Welbelio.Glow.SDK.Firefly.ApiExplorer;
using Welbelio.Glow.SDK.Serialization.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Welbelio.SPChannel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Http.Features;
using System.Reflection.PortableExecutable;
using System.Security.Cryptography.X509Certificates;
using Welbelio.Glow.SDK.Firefly.Helpers;
using MessagePack;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Primitives;
using Welbelio.VFSharp.Common.Types.Collections._Bases;
using Polly;
using System.Collections.Concurrent;
using System.Data.Common;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    /// <summary>
    /// Plain field bag: the middleware type, an optional attribute type, constructor options, a
    /// scope and an optional handler.
    /// </summary>
    [HideApiDocumentation]
    internal sealed class MiddlewareDescriptor
    {
        public Type Type = default!;
        public Type? AttributeType;
        public bool HasOptions;
        public object? Options;
        public MiddlewareScope Scope;
        public AnonymousMiddlewareHandler? Handler;
    }

    [HideApiDocumentation]
    internal sealed class OperationService : IStickyOperationService
    {
        /// <summary>
        /// When null, every StartOperation call throws.
        /// </summary>
        private readonly StartOperationDelegate? cb_StartOperation;
        private readonly DictionaryTS<string, Program.OperationRuntimeInfo> operations;

        public OperationService(DictionaryTS<string, Program.OperationRuntimeInfo> operations, StartOperationDelegate? cb_StartOperation)
        {
            this.operations = operations;
            this.cb_StartOperation = cb_StartOperation;
        }

        public Task<Top> StartOperation<Top>() where Top : StickyOperation
        {
            // Starts an operation without a request object.
            return StartOperation<Top>(null);
        }

        public async Task<Top> StartOperation<Top>(object? Request) where Top : StickyOperation
        {
            var callback = cb_StartOperation;
            if (callback == null)
                throw new Exception("Could not start operation (null cb)");
            // Passes no parent; the result is cast to Top, so a callback returning a different
            // operation type throws InvalidCastException.
            return (Top)await callback(null, Request, typeof(Top));
        }

        public Top? GetOperation<Top>(OperationId operationId) where Top : StickyOperation
        {
            // An unknown id and an operation of another type both give null.
            if (operations.TryGetOrDefault(operationId, null)?.Instance is Top op)
                return op;
            return null;
        }

        public IList<Top> GetOperations<Top>() where Top : StickyOperation
        {
            // Filters on each entry's recorded Type rather than the live instance, so operations
            // of types derived from Top are included.
            return operations.Values.Where(o => typeof(Top).IsAssignableFrom(o.Type)).Select(o => o.Instance).As<Top>().ToList();
        }

        public IList<StickyOperation> GetOperations(Type ofType)
        {
            // Non-generic form of the same query, returning the base type.
            return operations.Values.Where(o => ofType.IsAssignableFrom(o.Type)).Select(o => o.Instance).ToList();
        }

        internal delegate Task<StickyOperation> StartOperationDelegate(StickyOperation? Parent, object? Request, Type operationType);
    }

    internal interface IPollyPolicyExecutionAdapter
    {
        /// <summary>
        /// Closed adapter type per return type, reads and writes guarded by a lock on the
        /// dictionary.
        /// </summary>
        static readonly Dictionary<Type, Type> _cache = new Dictionary<Type, Type>();
        /// <summary>
        /// Keyed weakly by policy object, so an adapter lives only as long as its policy.
        /// </summary>
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IsPolicy, IPollyPolicyExecutionAdapter> _adapterCache = new System.Runtime.CompilerServices.ConditionalWeakTable<IsPolicy, IPollyPolicyExecutionAdapter>();
        /// <summary>
        /// Shared default adapters per key and return type; entries are held strongly and never
        /// removed here.
        /// </summary>
        static readonly Dictionary<(string, Type), IPollyPolicyExecutionAdapter> _defaultAdapterCache = new Dictionary<(string, Type), IPollyPolicyExecutionAdapter>();

        IsPolicy Policy { get; set; }
        IsPolicy DefaultPolicy { get; }
        Task<object> ExecuteAsync(Func<Task<object>> del);

        private static Type GetAdapterType(Type retType)
        {
            Type? closed;
            lock (_cache)
                if (!_cache.TryGetValue(retType, out closed))
                {
                    // For retType int this yields pollyPolicyExecutionAdapter<int>.
                    closed = typeof(pollyPolicyExecutionAdapter<>).MakeGenericType(retType);
                    _cache[retType] = closed;

                    return closed;
                }

            return closed;
        }
        public static IPollyPolicyExecutionAdapter GetAdapter(IsPolicy policy, Type retType)
        {
            if (!_adapterCache.TryGetValue(policy, out var adapter))
            {
                // The Policy setter keeps the value only if it is IAsyncPolicy<T> for this return
                // type; otherwise the adapter holds null.
                adapter = (Activator.CreateInstance(GetAdapterType(retType))! as IPollyPolicyExecutionAdapter)!;
                adapter.Policy = policy;
                _adapterCache.AddOrUpdate(policy, adapter);
            }
            return adapter;
        }
        public static IPollyPolicyExecutionAdapter GetSharedAdapter(string key, Type retType)
        {
            IPollyPolicyExecutionAdapter adapter;
            lock (_defaultAdapterCache)
            {
                if (!_defaultAdapterCache.TryGetValue((key, retType), out adapter))
                {
                    adapter = (Activator.CreateInstance(GetAdapterType(retType))! as IPollyPolicyExecutionAdapter)!;
                    // Every caller using the same key and return type shares this one policy, so
                    // their failures count toward the same circuit breaker.
                    adapter.Policy = adapter.DefaultPolicy;
                    _defaultAdapterCache[(key, retType)] = adapter;
                }
            }

            return adapter;
        }
    }

    internal sealed class pollyPolicyExecutionAdapter<T> : IPollyPolicyExecutionAdapter
    {
        IAsyncPolicy<T>? typedPolicy;
        public IsPolicy Policy {
            // Returns null when the assigned policy did not match IAsyncPolicy<T>.
            get => typedPolicy!;
            set {
                typedPolicy = value as IAsyncPolicy<T>;
            }
        }

        public async Task<object> ExecuteAsync(Func<Task<object>> del)
        {
            // The delegate's result is cast to T inside the policy, so a result of the wrong type
            // throws there and the policy sees it as a failure.
            return await typedPolicy!.ExecuteAsync(async () => (T)await del());
        }

        /// <summary>
        /// Builds a new policy on every read; GetSharedAdapter reads it once per key and return
        /// type.
        /// </summary>
        public IsPolicy DefaultPolicy => InteropResiliencePolicy<T>.New.AdvancedCircuitBreakerAsync(0.7d, TimeSpan.FromSeconds(20), 10, TimeSpan.FromSeconds(5));

    }
}
