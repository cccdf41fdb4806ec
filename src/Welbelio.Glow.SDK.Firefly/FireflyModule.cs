/*
 * Serves as the base class for service modules. It exposes the current request context, a
 * per-module service scope, push, job, cache, mutex and state-machine services, and helpers for
 * validation, serialization, sticky operations, views, redirects and HTTP status results. Call,
 * BroadcastCall, Message and BroadcastMessage do not send anything themselves: each overload wraps
 * the target method and its arguments in a builder, together with a transport delegate taken from
 * an instance slot or, failing that, a static slot shared by every module. The internal fields
 * _Service, _Context, _ServiceScope, _PushService and _logger are assigned from outside before
 * actions use them. DisposeAsync runs once: it calls the OnDisposeAsync hook, drops the context,
 * resets model state, then releases the cached request stream and the service scope.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using MessagePack;

using Microsoft.AspNetCore.Mvc;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Primitives;

using Welbelio.Glow.SDK.Firefly.Info;

using Polly;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>
    /// Abstract, so only subclasses are instantiated. Almost every member either reads the injected
    /// fields below or forwards to the action context, so a module created without them yields
    /// nulls from the property shortcuts and NullReferenceException from the status helpers.
    /// </summary>
    public abstract class FireflyModule : IFireflyModule, IAsyncDisposable, IInteropService
    {
        /// <summary>
        /// Service instance hosting this module; Service, QuantumSpace, ServiceName and the
        /// assembly lookup in RedirectToAction read it. The three attributes keep it out of binary,
        /// MessagePack and System.Text.Json serialization, the same treatment every infrastructure
        /// field in this class gets, so serializing a module only carries its own data.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal IFireflyService _Service;

        /// <summary>
        /// Completed tasks created once per process, so action code can return a fixed boolean
        /// result without allocating a new Task each time; both are readonly and shared by every
        /// module instance.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        [HideApiDocumentation]
        public static readonly Task<bool> False = Task.FromResult(false);

        /// <summary>
        /// Cached completed true result, the counterpart of False.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        [HideApiDocumentation]
        public static readonly Task<bool> True = Task.FromResult(true);

        /// <summary>
        /// Static, so one callback serves every module in the process; StartStickyOperation copies
        /// it on each call and throws when it is still null.
        /// </summary>
        internal static StartStickyOperationDelegate StartOperationCB;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IFireflyService Service => _Service;

        /// <summary>
        /// Two null-conditional steps, so this returns null when either the service or its Info is
        /// unset instead of throwing.
        /// </summary>
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public QuantumSpaceInfo QuantumSpace => _Service?.Info?.QuantumSpace;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public string ServiceName => _Service?.ServiceName;

        /// <summary>
        /// Name under which this module's actions are addressed; RedirectToAction builds
        /// '~/{ModuleName}/{action}' paths from it, and a null value interpolates as an empty
        /// segment.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal string _ModuleName;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public string ModuleName => _ModuleName;

        /// <summary>
        /// Per-request action context. The request and response shortcuts below read it with ?. and
        /// return null outside a request, while the status helpers and ReportIncident dereference
        /// it directly. DisposeAsync sets it back to null.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal IActionContext _Context;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IActionContext Context => _Context;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IPhotonRequest PhotonRequest => _Context?.PhotonRequest;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IPhotonResponse PhotonResponse => _Context?.PhotonResponse;

        /// <summary>
        /// Request and Response are the action-level views of the context. The RedirectToAction
        /// overloads treat a null Response as "not a REST request" and throw, whereas RedirectTo
        /// quietly returns.
        /// </summary>
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IPhotonActionRequest Request => _Context?.Request;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IPhotonActionResponse Response => _Context?.Response;

        /// <summary>
        /// Interop request and response views of the same context; both are null whenever _Context
        /// is null.
        /// </summary>
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IPhotonInteropRequest InteropRequest => _Context?.InteropRequest;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IPhotonInteropResponse InteropResponse => _Context?.InteropResponse;

        /// <summary>
        /// Optional DI scope belonging to this module. DisposeAsync removes it with
        /// Interlocked.Exchange before disposing it, so only one disposer ever receives the
        /// instance.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal IServiceScope _ServiceScope;

        /// <summary>
        /// Prefers the module's own scope and falls back to the context's provider; null when
        /// neither exists. GetService and ToMsgPack return null in that case.
        /// </summary>
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IServiceProvider Services => (_ServiceScope?.ServiceProvider) ?? Context?.Services;

        /// <summary>
        /// Push transport. The Push methods treat a null value as "no push available" and return a
        /// default result rather than throwing; DisconnectPushClient returns a failure result
        /// instead.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal IPushService _PushService;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IPushService PushService => _PushService;

        /// <summary>
        /// Resolved on every access, not cached. GetRequiredService throws
        /// InvalidOperationException when the service is not registered, and the same applies to
        /// the three properties that follow.
        /// </summary>
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IAppJobService AppJobService => Services.GetRequiredService<IAppJobService>();

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IAppCacheService AppCacheService => Services.GetRequiredService<IAppCacheService>();

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IAppMutexService AppMutexService => Services.GetRequiredService<IAppMutexService>();

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public IAppStateMachineService AppStateMachineService => Services.GetRequiredService<IAppStateMachineService>();

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public Microsoft.Extensions.Configuration.IConfiguration Configuration => _Context?.Configuration;

        /// <summary>
        /// The property pattern reads Services once into p, so the scope/context fallback is
        /// evaluated a single time. With no provider the result is null rather than an exception.
        /// </summary>
        public T GetService<T>() where T : class
        {
            if (Services is {} p)
            {
                return p.GetService<T>();
            }

            return null;
        }

        /// <summary>
        /// Non-generic form of the same lookup, with the same null result when no provider exists.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return Services?.GetService(serviceType);
        }

        /// <summary>
        /// Process-wide call transport shared by all modules; a single instance can override it
        /// through __inst_CallAsyncCB.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal static CallAsyncDelegate __static_CallAsyncCB;

        /// <summary>
        /// Per-instance override. When it is set, CallAsyncCB returns it in preference to the
        /// static slot.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal CallAsyncDelegate __inst_CallAsyncCB;

        /// <summary>
        /// Evaluated when a builder is created and passed to it as a value. Changing either slot
        /// afterwards does not alter the delegate already handed to existing builders.
        /// </summary>
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        private CallAsyncDelegate CallAsyncCB => __inst_CallAsyncCB ?? __static_CallAsyncCB ;

        /// <summary>
        /// Signature of the call transport. It carries the target MethodInfo with entity and
        /// operation ids, the request payload, the expected return type, timeouts, response caching
        /// options, error and progress callbacks, the broadcast flag, headers, service tags,
        /// allowed return types and a resilience policy.
        /// </summary>
        internal delegate Task<object> CallAsyncDelegate(
           System.Reflection.MethodInfo Action,
           string EntityId,
           string OperationID,
           object Request,
           Type ReturnType,
           TimeSpan? Timeout,
           CancellationToken cancellationToken,
           TimeSpan? ResponseCacheTimeout,
           string RequestCacheKey,
           bool IncludeRemoteExceptions,
           Action<IPhotonException> OnError,
           bool IsBroadcast,
           Dictionary<string, StringValues> Headers,
           Dictionary<Type, string> ServiceTags,
           InteropProgressReportCallbackDelegate progressReport,
           ISet<Type> AllowedReturnTypes,
           IsPolicy ResiliencePolicy);

        /// <summary>
        /// Zero-argument call with no result. The null is cast to string so that a string-typed
        /// builder constructor is the one selected.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call(Action Action)
        {
            return new ActionCallVoidBuilder(CallAsyncCB, (string)null, Action);
        }

        /// <summary>
        /// Same as above for a method with a return value; TResp is inferred from the method group.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TResp>(Func<TResp> Action)
        {
            return new ActionCallBuilder<TResp>(CallAsyncCB, (string)null, Action);
        }

        /// <summary>
        /// The OperationId overloads hand the caller's id to the builder; the plain overloads pass
        /// null.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call(OperationId OperationID, Action Action)
        {
            return new ActionCallVoidBuilder(CallAsyncCB, OperationID, Action);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TResp>(OperationId OperationID, Func<TResp> Action)
        {
            return new ActionCallBuilder<TResp>(CallAsyncCB, OperationID, Action);
        }

        /// <summary>
        /// Every BroadcastCall overload in this class passes a null operation id; none accepts one.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall(Action Action)
        {
            return new BroadcastActionCallVoidBuilder(CallAsyncCB, (string)null, Action);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TResp>(Func<TResp> Action)
        {
            return new BroadcastActionCallBuilder<TResp>(CallAsyncCB, (string)null, Action);
        }

        /// <summary>
        /// Process-wide message transport, resolved the same way as the call transport.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal static SendMessageDelegate __static_SendMessageCB;

        /// <summary>
        /// Per-instance override for the message transport.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal SendMessageDelegate __inst_SendMessageCB;

        /// <summary>
        /// Instance slot first, then static. Like CallAsyncCB, it is read once when each builder is
        /// constructed.
        /// </summary>
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        private SendMessageDelegate SendMessageCB => __inst_SendMessageCB ?? __static_SendMessageCB;

        /// <summary>
        /// Send signature for messages. Compared with CallAsyncDelegate it has no entity id, return
        /// type, timeout, cache or error-callback parameters and yields only a success flag.
        /// </summary>
        internal delegate Task<bool> SendMessageDelegate(
           System.Reflection.MethodInfo Action,
           string OperationID,
           object Request,
           bool IsBroadcast,
           Dictionary<string, StringValues> Headers,
           Dictionary<Type, string> ServiceTags);

        /// <summary>
        /// The trailing false marks a direct message; the BroadcastMessage overloads pass true in
        /// the same position.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message(Action Action)
        {
            return new MessageActionBuilder(SendMessageCB, (string)null, Action, false);
        }

        /// <summary>
        /// TResp only shapes the delegate type here: IMessageActionBuilder is not generic, so no
        /// result type reaches the caller.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TResp>(Func<TResp> Action)
        {
            return new MessageActionBuilder<TResp>(SendMessageCB, (string)null, Action, false);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message(OperationId OperationID, Action Action)
        {
            return new MessageActionBuilder(SendMessageCB, OperationID, Action, false);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TResp>(OperationId OperationID, Func<TResp> Action)
        {
            return new MessageActionBuilder<TResp>(SendMessageCB, OperationID, Action, false);
        }


        /// <summary>
        /// Broadcast messages have no OperationId form; the id is always null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage(Action Action)
        {
            return new MessageActionBuilder(SendMessageCB, (string)null, Action, true);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TResp>(Func<TResp> Action)
        {
            return new MessageActionBuilder<TResp>(SendMessageCB, (string)null, Action, true);
        }

        /// <summary>
        /// Sends a request to one connected client and returns its typed reply, or null when no
        /// push service is present.
        /// </summary>
        public ValueTask<TResponse> PushCall<TRequest, TResponse>(
            string clientId,
            PushTopic<TRequest, TResponse> topic,
            TRequest request,
            CancellationToken cancellationToken = default)
            where TRequest : class
            where TResponse : class
        {
            var pushSvc = PushService;
            // PushCall is not async, so a blank topic name throws synchronously at the call,
            // before any ValueTask exists. The topic is checked before the service, so this
            // happens even when no push service is configured.
            if (string.IsNullOrWhiteSpace(topic.TopicName)) { throw new ArgumentNullException(nameof(topic.TopicName));}
            if (pushSvc is null)
            {
                // default(ValueTask<TResponse>) is already completed, and its result is null
                // because TResponse is constrained to a reference type.
                return default;
            }

            return pushSvc.PushCallAsync(
                clientId,
                topic,
                request,
                cancellationToken);
        }

        /// <summary>
        /// Same check order as PushCall. Without a push service the result is a completed false.
        /// </summary>
        public ValueTask<bool> PushMessage<TMsg>(
            string clientId,
            PushTopic<TMsg> topic,
            TMsg message,
            CancellationToken cancellationToken = default)
            where TMsg : class
        {
            var pushSvc = PushService;
            if (string.IsNullOrWhiteSpace(topic.TopicName)) { throw new ArgumentNullException(nameof(topic.TopicName));}
            if (pushSvc is null)
            {
                return default;
            }

            return pushSvc.PushMessageAsync(clientId, topic, message, cancellationToken);
        }

        public ValueTask<bool> PushBroadcastMessage<TMsg>(
            PushTopic<TMsg> topic,
            TMsg message,
            CancellationToken cancellationToken = default)
            where TMsg : class
        {
            // The 'as' cast gives null both when there is no push service and when the service
            // lacks broadcast support, so both cases end in the completed false below.
            var broadcastPushSvc = PushService as IPushServiceWithBroadcast;

            if (string.IsNullOrWhiteSpace(topic.TopicName)) { throw new ArgumentNullException(nameof(topic.TopicName)); }

            if (broadcastPushSvc is null)
            {
                return default;
            }

            // The module's own name is passed along with the topic and message.
            return broadcastPushSvc.PushBroadcastMessage(
                this.ModuleName,
                topic,
                message,
                cancellationToken);
        }

        /// <summary>
        /// Unlike the push methods, a missing push service is reported as a failed result with the
        /// NoPushServiceAvailable code rather than as default. The client id must not be blank.
        /// </summary>
        public ValueTask<DisconnectPushClientResult> DisconnectPushClient(string clientId, CancellationToken cancellationToken = default)
        {
            var pushSvc = PushService;
            if (string.IsNullOrWhiteSpace(clientId)) { throw new ArgumentNullException(nameof(clientId)); }

            if (pushSvc is null)
            {
                // Built directly from a value, so no Task is allocated for the failure result.
                return new ValueTask<DisconnectPushClientResult>(
                    new DisconnectPushClientResult() {
                        IsSuccess = false,
                        ResultCode = DisconnectPushClientResult.ResultCodes.NoPushServiceAvailable,
                        Message = "No PushService available"
                    });
            }

            return pushSvc.DisconnectClientAsync(clientId, cancellationToken);
        }

        /// <summary>
        /// From here, the overloads take the target's arguments explicitly, from one up to sixteen.
        /// Each value is passed to the builder positionally next to the delegate.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1>(Action<TArg1> Action, TArg1 Arg1)
        {
            return new ActionCallVoidBuilder<TArg1>(CallAsyncCB, null, Action, Arg1);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1>(OperationId OperationID, Action<TArg1> Action, TArg1 Arg1)
        {
            return new ActionCallVoidBuilder<TArg1>(CallAsyncCB, OperationID, Action, Arg1);
        }

        /// <summary>
        /// In the result-returning forms the builder's type arguments list TResp first and then the
        /// argument types, which is the reverse of the Func order.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1)
        {
            return new ActionCallBuilder<TResp, TArg1>(CallAsyncCB, null, Action, Arg1);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TResp>(OperationId OperationID, Func<TArg1, TResp> Action, TArg1 Arg1)
        {
            return new ActionCallBuilder<TResp, TArg1>(CallAsyncCB, OperationID, Action, Arg1);
        }

        /// <summary>
        /// Argument-taking broadcast calls also have no OperationId variant.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1>(Action<TArg1> Action, TArg1 Arg1)
        {
            return new BroadcastActionCallVoidBuilder<TArg1>(CallAsyncCB, null, Action, Arg1);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1>(CallAsyncCB, null, Action, Arg1);
        }

        /// <summary>
        /// With arguments, only Func targets are accepted for messages. A void method with
        /// arguments has no Message overload here; only the zero-argument Message(Action) exists.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1)
        {
            return new MessageActionBuilder<TResp, TArg1>(SendMessageCB, null, Action, false, Arg1);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TResp>(OperationId OperationID, Func<TArg1, TResp> Action, TArg1 Arg1)
        {
            return new MessageActionBuilder<TResp, TArg1>(SendMessageCB, OperationID, Action, false, Arg1);
        }

        /// <summary>
        /// true selects broadcast delivery for this message builder.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1)
        {
            return new MessageActionBuilder<TResp, TArg1>(SendMessageCB, null, Action, true, Arg1);
        }

        /// <summary>
        /// Two-argument family. Each arity up to sixteen repeats the same nine shapes: four Call
        /// forms (void and result, each with and without OperationId), two BroadcastCall forms, two
        /// Message forms and one BroadcastMessage.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2>(Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2>(CallAsyncCB, null, Action, Arg1, Arg2);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2>(OperationId OperationID, Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2>(CallAsyncCB, OperationID, Action, Arg1, Arg2);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2>(CallAsyncCB, null, Action, Arg1, Arg2);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TResp>(OperationId OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2>(CallAsyncCB, OperationID, Action, Arg1, Arg2);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2>(Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2>(CallAsyncCB, null, Action, Arg1, Arg2);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2>(CallAsyncCB, null, Action, Arg1, Arg2);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2>(SendMessageCB, null, Action, false, Arg1, Arg2);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TResp>(OperationId OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2>(SendMessageCB, OperationID, Action, false, Arg1, Arg2);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2>(SendMessageCB, null, Action, true, Arg1, Arg2);
        }

        /// <summary>
        /// Three-argument family. In the void forms the builder's type arguments match the
        /// Action's, in the same order.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3>(OperationId OperationID, Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3);
        }

        /// <summary>
        /// Arguments are evaluated when this method is called, before anything is sent. For
        /// reference types only the reference is passed, so later changes to the object remain
        /// visible to whatever holds it.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4);
        }

        /// <summary>
        /// Each call creates a new builder. Nothing is stored on the module, so builders from
        /// concurrent requests share no state through this class.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5);
        }

        /// <summary>
        /// In every overload that accepts one, the OperationId parameter comes first, before the
        /// target delegate.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);
        }

        /// <summary>
        /// Message overloads receive SendMessageCB, never CallAsyncCB, so they use the message
        /// transport even when the target returns a value.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);
        }

        /// <summary>
        /// Sixteen arguments is the largest arity offered, matching the largest Action and Func
        /// types in the base library.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }

        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }

        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }

        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }


        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16)
        {
            return new MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
        }

        /// <summary>
        /// When no IModelValidator is registered, validation is skipped entirely. Otherwise the
        /// validator fills validatorErrors, and a false outcome throws ModelValidationException
        /// carrying that list.
        /// </summary>
        public async ValueTask ValidateModelAsync(object model, string name)
        {
            var validator = Services.GetService<IModelValidator>();
            if (validator != null)
            {
                var validatorErrors = new List<ModelValidationResults.Result>();
                if (!await validator.ValidateAsync(name, model, validatorErrors, null))
                {
                    // Thrown inside an async method, so the caller receives it when awaiting the
                    // returned task.
                    throw new ModelValidationException(validatorErrors);
                }
            }
        }

        public ValueTask<bool> TryValidateModelAsync(object model, string name)
        {
            // If no validator is registered, ?. turns the whole ValidateAsync expression into null
            // and ?? substitutes a completed true. A null error list is passed, so only the
            // boolean outcome is available.
            return Services.GetService<IModelValidator>()?.ValidateAsync(name, model, null, null) ?? new ValueTask<bool>(true);
        }

        public ValueTask<bool> TryValidateModelAsync(object model, string name, out List<ModelValidationResults.Result> errors)
        {
            // An out parameter must be assigned on every path, so errors gets a fresh empty list
            // first; it is still empty on the no-validator path.
            errors = new List<ModelValidationResults.Result>();

            var validator = Services.GetService<IModelValidator>();
            if (validator == null)
            {
                return new ValueTask<bool>(true);
            }

            // The same list is handed to the validator and may be filled while its ValueTask is
            // pending, so await the result before reading errors.
            return validator.ValidateAsync(name, model, errors, null);
        }

        /// <summary>
        /// callerFilePath and callerMemberName are supplied automatically at the call site by their
        /// attributes unless passed explicitly. All values go to the context, so this needs a live
        /// Context.
        /// </summary>
        public Task<bool> ReportIncident(
            IncidentTypes type,
            string title,
            string description,
            object data,
            string category = null,
            bool IsEntitySpecific = false,
            [System.Runtime.CompilerServices.CallerFilePath] string callerFilePath = null,
            [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null)
        {
            return this.Context.ReportIncident(type, title, description, data, category, IsEntitySpecific, callerFilePath, callerMemberName);
        }

        /// <summary>
        /// Static view-rendering callback shared by all modules; View reads it on each call and
        /// fails when it is null.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal static ViewDelegate ViewCB;

        /// <summary>
        /// StartStickyOperation always passes null for Parent from this class.
        /// </summary>
        internal delegate Task<StickyOperation> StartStickyOperationDelegate(StickyOperation Parent, object Request, Type operationType);

        internal delegate Task<HtmlString> ViewDelegate(IActionContext Context, string ViewName, object Model);

        /// <summary>
        /// Starts the operation with no request object.
        /// </summary>
        public Task<Top> StartStickyOperation<Top>() where Top : StickyOperation
        {
            return StartStickyOperation<Top>(null);
        }

        /// <summary>
        /// Virtual, so a module can replace the start logic. The callback is copied to a local
        /// before the null check, so the check and the invocation use the same delegate. The cast
        /// to Top throws InvalidCastException if a different operation type comes back.
        /// </summary>
        public virtual async Task<Top> StartStickyOperation<Top>(object Request) where Top : StickyOperation
        {
            var cb = StartOperationCB;
            if (cb is not null)
            {
                return (Top)(await cb(null, Request, typeof(Top)));
            }

            // Thrown inside an async method, so it surfaces when the returned task is awaited.
            throw new Exception("Could not start operation (null cb)");
        }

        /// <summary>
        /// Uses the current action's name as the view name, so it requires a Context.
        /// </summary>
        public Task<HtmlString> View()
        {
            return View(Context.ActionName);
        }

        /// <summary>
        /// Same action-name default, with a model passed through to the view.
        /// </summary>
        public Task<HtmlString> View(object Model)
        {
            return View(Context.ActionName, Model);
        }

        /// <summary>
        /// Explicit view name with a null model.
        /// </summary>
        public Task<HtmlString> View(string ViewName)
        {
            return View(ViewName, null);
        }

        public async Task<HtmlString> View(string ViewName, object Model)
        {
            var callback = ViewCB;
            if (callback is null || string.IsNullOrWhiteSpace(ViewName))
            {
                // A missing callback and a blank view name raise the same internal-server-error
                // PhotonException with the "View name is invalid" message. Because the method is
                // async, the exception arrives through the returned task.
                throw PhotonException.InternalServerError.WithMessage("View name is invalid");
            }
            return await callback(this.Context, ViewName, Model);
        }

        /// <summary>
        /// Returns null for a null model without touching Services; otherwise it resolves
        /// IJsonSerializer on each call.
        /// </summary>
        public string ToJson(object model)
        {
            if (model is not null)
            {
                var M = this.Services.GetService<IJsonSerializer>();
                return M.SerializeToString(model);
            }

            return null;
        }

        /// <summary>
        /// A null string yields default(T), which is null for reference types and zero-like for
        /// value types. An empty string is still handed to the serializer.
        /// </summary>
        public T FromJson<T>(string json)
        {
            if (json is not null)
            {
                var M = this.Services.GetService<IJsonSerializer>();
                return M.Deserialize<T>(json);
            }

            return default;
        }

        /// <summary>
        /// Empty memory is treated like missing input and returns default(T) without resolving a
        /// serializer.
        /// </summary>
        public T FromJson<T>(ReadOnlyMemory<byte> json)
        {
            if (!json.IsEmpty)
            {
                var M = this.Services.GetService<IJsonSerializer>();
                return M.Deserialize<T>(json);
            }

            return default;
        }

        /// <summary>
        /// For a null stream, default(ValueTask&lt;T&gt;) is already completed with default(T).
        /// </summary>
        public ValueTask<T> FromJsonAsync<T>(System.IO.Stream json, CancellationToken cancellationToken = default)
        {
            if (json is not null)
            {
                var M = this.Services.GetService<IJsonSerializer>();
                return M.DeserializeAsync<T>(json, cancellationToken);
            }

            return default;
        }

        /// <summary>
        /// Unlike the JSON helpers, this one also checks for a missing service provider and returns
        /// null.
        /// </summary>
        public byte[] ToMsgPack(object model)
        {
            if (model is not null)
            {
                var S = this.Services;
                if (S is null) return null;
                var M = S.GetService<IMsgPackSerializer>();
                return M.Serialize(model);
            }

            return null;
        }

        /// <summary>
        /// Empty input returns default(T) without touching Services.
        /// </summary>
        public T FromMsgPack<T>(ReadOnlyMemory<byte> input)
        {
            if (!input.IsEmpty)
            {
                var M = this.Services.GetService<IMsgPackSerializer>();
                return M.Deserialize<T>(input);
            }

            return default;
        }

        /// <summary>
        /// Passes a default CancellationToken, so the caller cannot cancel this read.
        /// </summary>
        public ValueTask<T> FromMsgPackAsync<T>(System.IO.Stream input)
        {
            if (input is not null)
            {
                var M = this.Services.GetService<IMsgPackSerializer>();
                return M.DeserializeAsync<T>(input, default);
            }

            return default;
        }

        /// <summary>
        /// Does nothing when there is no action response, and a null location becomes the site root
        /// '/'. The redirect is always temporary.
        /// </summary>
        public void RedirectTo(string location)
        {
            var Res = this.Response;
            if (Res is null) return;
            Res.AsRedirect(location ?? "/", HttpRedirectType.Temporary);
        }

        /// <summary>
        /// The generic forms only turn T into a Type and forward to the Type overload.
        /// </summary>
        public void RedirectToAction<T>(string actionName) where T : IFireflyModule
        {
            RedirectToAction(typeof(T), actionName);
        }

        public void RedirectToAction<T>(string actionName, string queryString) where T : IFireflyModule
        {
            RedirectToAction(typeof(T), actionName, queryString);
        }

        /// <summary>
        /// Forwards with no query string.
        /// </summary>
        public void RedirectToAction(Type module, string actionName)
        {
            RedirectToAction(module, actionName, null);
        }

        public void RedirectToAction(Type module, string actionName, string queryString)
        {
            var Res = Response;
            // Response is checked first, so without an action response the NotSupportedException
            // is thrown even when actionName is also blank.
            if (Res == null) { throw new NotSupportedException("RedirectToAction available only for REST requests"); }
            if (string.IsNullOrWhiteSpace(actionName)) { throw new NullReferenceException("Action name cannot be null"); }

            // Trimmed before the emptiness test: ' a=1 ' becomes '?a=1', and a whitespace-only
            // string adds nothing.
            queryString = queryString?.Trim();
            if (!string.IsNullOrEmpty(queryString))
            {
                queryString = "?" + queryString;
            }

            // A null module, or this module's own runtime type, resolves against ModuleName with
            // an app-relative '~/' path, and the assembly lookup below is skipped.
            if (module is null || module == GetType())
            {
                Res.AsRedirect($"~/{ModuleName}/{actionName}{queryString}", HttpRedirectType.Temporary);
                return;
            }

            // The host assembly name and the same name with a trailing dot are kept in static
            // fields, computed on first use and reused afterwards by every module.
            string asmName = _asmName;
            var asmWithDot = _asmNameWithDot;

            if (
                (asmName is null)
                ||
                (asmWithDot is null)
            )
            {
                lock (this)
                {
                    // The prefix comes from the service's assembly, not the module's, and reading
                    // it requires Service to be set.
                    asmName = _asmName = this.Service.GetType().Assembly.GetName().Name;
                    asmWithDot = _asmNameWithDot = asmName + ".";
                }
            }

            // Example: with assembly name 'Shop' and module 'Shop.Modules.Orders', 'Shop.' is
            // removed, then 'modules.' ignoring case, giving '~/Orders/List?id=5' for action
            // 'List' and query 'id=5'. Only the 'modules.' test ignores case.
            var moduleFullName = module.FullName;
            if (moduleFullName.StartsWith(_asmNameWithDot))
            {
                moduleFullName = moduleFullName.Substring(_asmNameWithDot.Length);
                if (moduleFullName.StartsWith("modules.", StringComparison.OrdinalIgnoreCase))
                {
                    moduleFullName = moduleFullName.Substring("modules.".Length);
                }
                Res.AsRedirect($"~/{moduleFullName}/{actionName}{queryString}", HttpRedirectType.Temporary);
            }
            else
            {
                // A type outside the host assembly keeps its full name and gets a root-relative
                // '/' path instead of '~/', for example '/Other.Lib.Reports/Show'.
                Res.AsRedirect($"/{moduleFullName}/{actionName}{queryString}", HttpRedirectType.Temporary);
            }
        }

        /// <summary>
        /// Forwards with no query string.
        /// </summary>
        public void RedirectToAction(string actionName)
        {
            RedirectToAction(actionName, null);
        }

        /// <summary>
        /// Neither value is trimmed here, and actionName is not checked. A blank queryString is
        /// dropped; any other value is appended after '?' exactly as given.
        /// </summary>
        public void RedirectToAction(string actionName, string queryString)
        {
            var Res = Response;
            if (Res == null) { throw new NotSupportedException("RedirectToAction available only for REST requests"); }

            if (string.IsNullOrWhiteSpace(queryString))
            {
                Res.AsRedirect("~/" + ModuleName + "/" + actionName, HttpRedirectType.Temporary);
                return;
            }

            Res.AsRedirect($"~/{ModuleName}/{actionName}?{queryString}", HttpRedirectType.Temporary);
        }

        /// <summary>
        /// RedirectToApi takes the module type and action name from the delegate's target method;
        /// the type parameters only describe the delegate shape. A null delegate gives a null
        /// module and a null name, which the Type overload rejects with NullReferenceException once
        /// a response exists.
        /// </summary>
        public void RedirectToApi<TArg1>(Action<TArg1> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1>(Action<TArg1> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1>(Func<TArg1> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1>(Func<TArg1> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        /// <summary>
        /// Two type parameters. Action and Func, each with and without a query string, repeat in
        /// the same four forms at every arity up to sixteen.
        /// </summary>
        public void RedirectToApi<TArg1, TArg2>(Action<TArg1, TArg2> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2>(Action<TArg1, TArg2> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2>(Func<TArg1, TArg2> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2>(Func<TArg1, TArg2> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3>(Func<TArg1, TArg2, TArg3> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3>(Func<TArg1, TArg2, TArg3> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4>(Func<TArg1, TArg2, TArg3, TArg4> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4>(Func<TArg1, TArg2, TArg3, TArg4> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5>(Func<TArg1, TArg2, TArg3, TArg4, TArg5> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5>(Func<TArg1, TArg2, TArg3, TArg4, TArg5> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }
        /// <summary>
        /// Last arity. For the Func forms the final type parameter is the return type, so they
        /// cover targets with up to fifteen parameters, while the Action forms cover sixteen.
        /// </summary>
        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> action)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name);
        }

        public void RedirectToApi<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> action, string queryString)
        {
            RedirectToAction(action?.Method?.DeclaringType, action?.Method?.Name, queryString);
        }

        /// <summary>
        /// The status helpers forward straight to Context without null checks, so they throw
        /// NullReferenceException outside a request.
        /// </summary>
        public void WithStatusCode(HttpStatusCode code)
        {
            this.Context.WithStatusCode(code);
        }


        public void NotImplemented() { this.Context.NotImplemented(); }
        
        public void NotFound() { this.Context.NotFound(); }

        public void BadRequest() { this.Context.BadRequest(); }

        public void BadGateway() { this.Context.BadGateway(); }

        public void InternalServerError() { this.Context.InternalServerError(); }

        public void Unauthorized() { this.Context.Unauthorized(); }

        public void Forbidden() { this.Context.Forbidden(); }

        public void ExpectationFailed() { this.Context.ExpectationFailed(); }

        public void NotAcceptable() { this.Context.NotAcceptable(); }

        public void Accepted() { this.Context.Accepted(); }

        public void OK() { this.Context.OK(); }

        /// <summary>
        /// The generic forms return whatever the context returns for the given response, so an
        /// action can set the status and produce its return value in one expression.
        /// </summary>
        public T WithStatusCode<T>(HttpStatusCode code, T response) { return this.Context.WithStatusCode<T>(code, response); }
        public T NotImplemented<T>(T response) { return this.Context.NotImplemented<T>(response); }
        
        public T NotFound<T>(T response) { return this.Context.NotFound<T>(response); }

        public T BadRequest<T>(T response) { return this.Context.BadRequest<T>(response); }

        public T BadGateway<T>(T response) { return this.Context.BadGateway<T>(response); }

        public T InternalServerError<T>(T response) { return this.Context.InternalServerError<T>(response); }

        public T Unauthorized<T>(T response) { return this.Context.Unauthorized<T>(response); }

        public T Forbidden<T>(T response) { return this.Context.Forbidden<T>(response); }

        public T ExpectationFailed<T>(T response) { return this.Context.ExpectationFailed<T>(response); }

        public T NotAcceptable<T>(T response) { return this.Context.NotAcceptable<T>(response); }

        public T Accepted<T>(T response) { return this.Context.Accepted<T>(response); }
        public T OK<T>(T response) { return this.Context.OK<T>(response); }

        /// <summary>
        /// ProblemDetails overloads exist only for error statuses; there is none for OK or
        /// Accepted.
        /// </summary>
        public void NotImplemented(ProblemDetails problem) { this.Context.NotImplemented(problem); }

        public void NotFound(ProblemDetails problem) { this.Context.NotFound(problem); }

        public void BadRequest(ProblemDetails problem) { this.Context.BadRequest(problem); }

        public void BadGateway(ProblemDetails problem) { this.Context.BadGateway(problem); }

        public void InternalServerError(ProblemDetails problem) { this.Context.InternalServerError(problem); }

        public void Unauthorized(ProblemDetails problem) { this.Context.Unauthorized(problem); }

        public void Forbidden(ProblemDetails problem) { this.Context.Forbidden(problem); }

        public void ExpectationFailed(ProblemDetails problem) { this.Context.ExpectationFailed(problem); }

        public void NotAcceptable(ProblemDetails problem) { this.Context.NotAcceptable(problem); }

        /// <summary>
        /// Overridable per-module hook; the base returns true without inspecting the context.
        /// </summary>
        protected internal virtual ValueTask<bool> Before(IActionContext Context)
        {
            return new ValueTask<bool>(true);
        }

        /// <summary>
        /// The base does nothing and returns an already completed ValueTask.
        /// </summary>
        protected internal virtual ValueTask After(IActionContext Context)
        {
            return default;
        }

        /// <summary>
        /// The base returns false without inspecting the context.
        /// </summary>
        protected internal virtual ValueTask<bool> OnModelValidationError(IActionContext Context)
        {
            return new ValueTask<bool>(false);
        }

        /// <summary>
        /// Empty overridable hook.
        /// </summary>
        protected internal virtual void Initialize()
        {
        }

        /// <summary>
        /// Logger injected from outside and exposed to subclasses read-only through the protected
        /// logger property; it is null until assigned.
        /// </summary>
        [NonSerialized]
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        internal Microsoft.Extensions.Logging.ILogger _logger;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        protected Microsoft.Extensions.Logging.ILogger logger => _logger;

        /// <summary>
        /// Backing field for ModelState. The getter creates it on demand, and DisposeAsync resets
        /// it rather than discarding it.
        /// </summary>
        internal ModelState _ModelState;

        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public ModelState ModelState
        {
            get
            {
                // Created on first read and then reused, so every later access sees the same
                // instance and its accumulated errors.
                if (_ModelState is not null) return _ModelState;
                _ModelState = new ModelState();
                return _ModelState;
            }
        }

        /// <summary>
        /// Set at the very start of DisposeAsync; the internal setter also lets other code in this
        /// assembly mark the module as disposed.
        /// </summary>
        [IgnoreMember]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool IsDisposed { get; internal set; } = false;

        /// <summary>
        /// Static, so it is shared by every instance of every module subclass; it is filled the
        /// first time a cross-module redirect is built.
        /// </summary>
        private static string _asmName;

        private static string _asmNameWithDot;

        public async ValueTask DisposeAsync()
        {
            // The flag is set before any await, so a later call made during disposal returns at
            // once instead of repeating the cleanup.
            if(IsDisposed) return;
            IsDisposed = true;
            // Suppresses the finalizer, which would otherwise call DisposeAsync again from the
            // finalizer thread.
            GC.SuppressFinalize(this);

            // The subclass hook runs first, while Context, Request and the service scope are still
            // available to it.
            await OnDisposeAsync();
            // Request reads through _Context, so it is captured before the field is cleared; the
            // cached stream below is reached through this local.
            var request = Request;
            _Context = null;
            {
                var ms = _ModelState;
                if (ms != null)
                {
                    // Resets the existing object to valid with no errors instead of nulling it, so
                    // code still holding the ModelState sees a clean state.
                    ms.IsValid = true;
                    ms.Errors?.Clear();
                }
            }

            // Only a PhotonActionRequest carries a cached stream; any other request type skips
            // this step.
            if (request is PhotonActionRequest photonRequest)
            {
                if (photonRequest._cached_Stream is not null)
                {
                    // Errors while disposing the stream are swallowed so that the service scope
                    // below is still released.
                    try
                    {
                        await photonRequest._cached_Stream.DisposeAsync();
                    }
                    catch
                    {
                    }
                }
            }
            {
                // Exchange reads and clears the field in one atomic step, so concurrent disposers
                // cannot both obtain the scope.
                var serviceScope = Interlocked.Exchange(ref this._ServiceScope, null);
                // Asynchronous disposal is used when the scope supports it; otherwise Dispose is
                // called. A null scope fails the pattern check and reaches the null-conditional
                // Dispose, which does nothing.
                if (serviceScope is IAsyncDisposable sa)
                {
                    try
                    {
                        await sa.DisposeAsync();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        serviceScope?.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Virtual, so a subclass can override this with its own cleanup. DisposeAsync calls it;
        /// the base version does nothing.
        /// </summary>
        protected virtual ValueTask OnDisposeAsync() { return default; }

        /// <summary>
        /// Runs only if DisposeAsync was never called, because DisposeAsync suppresses
        /// finalization. Wait gives up after one second even if cleanup is still running, and any
        /// exception is swallowed so the finalizer thread is never brought down.
        /// </summary>
        ~FireflyModule()
        {
            try
            {
                DisposeAsync().AsTask().Wait(TimeSpan.FromSeconds(1));
            }
            catch { }
        }
    }
}
