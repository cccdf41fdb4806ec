/*
 * Turns two host-supplied delegates into the IInteropService surface. One delegate carries
 * request/response calls and the other carries one-way messages. InvokeAsync forwards a fully
 * specified call straight to the call delegate. Every Call, BroadcastCall, Message and
 * BroadcastMessage overload only constructs a builder object around the target delegate, its
 * argument values and an operation id, and hands that builder the matching host delegate. The
 * class itself never invokes the delegate it gives to a builder, and both delegates are fixed at
 * construction and shared by every builder an instance creates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK.Firefly;
using Polly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    /// <summary>
    /// The class is sealed and has no access modifier, so it is internal to its assembly and cannot
    /// be subclassed; callers reach it through IInteropService. It holds no mutable state, because
    /// both fields are readonly and set once. One instance can therefore hand out builders
    /// repeatedly, and each call produces a fresh builder object.
    /// </summary>
    [HideApiDocumentation]
    sealed class InteropService : IInteropService
    {
        /// <summary>
        /// Host delegate for calls that produce a result task. InvokeAsync invokes it directly, and
        /// every Call and BroadcastCall overload passes it into the builder it creates; no Message
        /// overload uses it.
        /// </summary>
        private readonly FireflyModule.CallAsyncDelegate CallAsyncCB;
        /// <summary>
        /// Host delegate for one-way messages. Only the Message and BroadcastMessage overloads hand
        /// it on, always to a MessageActionBuilder variant, and nothing in this class calls it
        /// directly.
        /// </summary>
        private readonly FireflyModule.SendMessageDelegate SendMessageCB;

        /// <summary>
        /// Stores both host delegates exactly as given and does not validate them. The parameter
        /// names are the same as the field names, which is why the assignments below need the this
        /// qualifier.
        /// </summary>
        public InteropService(FireflyModule.CallAsyncDelegate CallAsyncCB, FireflyModule.SendMessageDelegate SendMessageCB)
        {
            // There is no null check. A null CallAsyncCB is accepted here and fails only when
            // InvokeAsync runs, with a NullReferenceException; the builder overloads simply pass
            // the null along.
            this.CallAsyncCB = CallAsyncCB;
            // Without the this qualifier, the assignment would target the parameter itself and
            // leave the readonly field null, because the parameter has the same name as the field.
            this.SendMessageCB = SendMessageCB;
        }

        /// <summary>
        /// This is a pure pass-through: all seventeen arguments go to CallAsyncCB in the same
        /// order, and its task is returned as is, not awaited. An exception that the delegate
        /// throws synchronously therefore reaches the caller of InvokeAsync directly instead of
        /// being stored in the task. Cancellation, timeouts, response caching, the broadcast flag
        /// and the Polly policy all take effect only through what the delegate does with them.
        /// Headers map each name to StringValues, so one header name can carry several values.
        /// </summary>
        public Task<object> InvokeAsync(MethodInfo Action, string EntityId, string OperationID, object Request, Type ReturnType, TimeSpan? Timeout, CancellationToken cancellationToken, TimeSpan? ResponseCacheTimeout, string RequestCacheKey, bool ThrowExceptions, Action<SDK.IPhotonException> OnError, bool IsBroadcast, System.Collections.Generic.Dictionary<string, StringValues> Headers, Dictionary<Type, string> ServiceTags, InteropProgressReportCallbackDelegate ProgressReportCB, ISet<Type> AllowedReturnTypes, IsPolicy ResiliencePolicy)
            => CallAsyncCB(Action, EntityId, OperationID, Request, ReturnType, Timeout, cancellationToken, ResponseCacheTimeout, RequestCacheKey, ThrowExceptions, OnError, IsBroadcast, Headers, ServiceTags, ProgressReportCB, AllowedReturnTypes, ResiliencePolicy);

        /// <summary>
        /// Zero-argument call to a void target, built as an ActionCallVoidBuilder over CallAsyncCB.
        /// The operation id comes from converting a null string to OperationId, so the builder gets
        /// whatever that conversion yields for null. The overloads that take arguments pass a bare
        /// null instead.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call(Action Action) => new SDK.Firefly.ActionCallVoidBuilder(CallAsyncCB, (OperationId)(string)null, Action);
        /// <summary>
        /// Same as the void overload, but for a target that returns a value. For example, Call(()
        /// =&gt; GetCount()) with int GetCount() gives an ActionCallBuilder&lt;int&gt;, and the
        /// returned generic interface keeps TResp visible to the caller. C# prefers this overload
        /// over Call(Action) for such a lambda because the lambda has an inferred return type.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TResp>(Func<TResp> Action) => new SDK.Firefly.ActionCallBuilder<TResp>(CallAsyncCB, (OperationId)(string)null, Action);
        /// <summary>
        /// Lets the caller choose the operation id. The caller's OperationID goes into the second
        /// constructor position, the slot that the id-less overload fills with its converted null;
        /// nothing here validates or normalises it.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call(OperationId OperationID, Action Action) => new SDK.Firefly.ActionCallVoidBuilder(CallAsyncCB, OperationID, Action);
        /// <summary>
        /// Result-returning call with an explicit id. For example, Call(id, () =&gt; Load()) with
        /// string Load() yields new ActionCallBuilder&lt;string&gt;(CallAsyncCB, id, target).
        /// Supplying an id changes only the value the builder holds, not which host delegate it
        /// receives.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TResp>(OperationId OperationID, Func<TResp> Action) => new SDK.Firefly.ActionCallBuilder<TResp>(CallAsyncCB, OperationID, Action);

        /// <summary>
        /// Broadcast form of the void call. It passes the same CallAsyncCB as Call and differs only
        /// in the builder type it chooses, BroadcastActionCallVoidBuilder; unlike the message
        /// overloads, it takes no flag argument.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall(Action Action) => new SDK.Firefly.BroadcastActionCallVoidBuilder(CallAsyncCB, (OperationId)(string)null, Action);
        /// <summary>
        /// Returns the generic broadcast interface, so the response type travels with the builder.
        /// No broadcast overload takes an OperationId parameter, so this one also passes the
        /// converted null.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TResp>(Func<TResp> Action) => new SDK.Firefly.BroadcastActionCallBuilder<TResp>(CallAsyncCB, (OperationId)(string)null, Action);

        /// <summary>
        /// The message overloads switch to SendMessageCB and MessageActionBuilder. They mark the
        /// message as non-broadcast by passing false after the target delegate; BroadcastMessage
        /// differs only in passing true there.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message(Action Action) => new SDK.Firefly.MessageActionBuilder(SendMessageCB, (OperationId)(string)null, Action, false);
        /// <summary>
        /// Accepts a value-returning target but returns the non-generic IMessageActionBuilder.
        /// TResp therefore reaches only the MessageActionBuilder&lt;TResp&gt; instance and is not
        /// visible to the caller through the returned interface.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TResp>(Func<TResp> Action) => new SDK.Firefly.MessageActionBuilder<TResp>(SendMessageCB, (OperationId)(string)null, Action, false);
        /// <summary>
        /// Explicit-id form of the void message. The id comes before the target delegate and the
        /// false broadcast flag comes after it, the same order that every MessageActionBuilder
        /// construction in this class uses.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message(OperationId OperationID, Action Action) => new SDK.Firefly.MessageActionBuilder(SendMessageCB, OperationID, Action, false);
        /// <summary>
        /// Value-returning message with a caller-chosen id. Message and Message&lt;TResp&gt; both
        /// return IMessageActionBuilder, so a caller cannot tell from the result which form built
        /// it.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TResp>(OperationId OperationID, Func<TResp> Action) => new SDK.Firefly.MessageActionBuilder<TResp>(SendMessageCB, OperationID, Action, false);

        /// <summary>
        /// Broadcast message with no arguments. It differs from Message(Action) only in the true
        /// flag; the operation id is the converted null, because no BroadcastMessage overload
        /// accepts an id.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage(Action Action) => new SDK.Firefly.MessageActionBuilder(SendMessageCB, (OperationId)(string)null, Action, true);
        /// <summary>
        /// Value-returning broadcast message. For example, BroadcastMessage(() =&gt; Ping()) with
        /// bool Ping() constructs MessageActionBuilder&lt;bool&gt;(SendMessageCB, converted null,
        /// target, true).
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TResp>(Func<TResp> Action) => new SDK.Firefly.MessageActionBuilder<TResp>(SendMessageCB, (OperationId)(string)null, Action, true);


        /// <summary>
        /// From here on, every overload takes argument values after the target and forwards them in
        /// declared order. For example, Call(SaveName, "x") with void SaveName(string) builds
        /// ActionCallVoidBuilder&lt;string&gt;(CallAsyncCB, null, SaveName, "x"); SaveName itself
        /// is not run here.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1>(Action<TArg1> Action, TArg1 Arg1) => new SDK.Firefly.ActionCallVoidBuilder<TArg1>(CallAsyncCB, null, Action, Arg1);
        /// <summary>
        /// Explicit-id version of the one-argument void call. The caller's OperationID takes the
        /// slot that the overload above fills with a bare null, and everything else is passed the
        /// same way.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1>(OperationId OperationID, Action<TArg1> Action, TArg1 Arg1) => new SDK.Firefly.ActionCallVoidBuilder<TArg1>(CallAsyncCB, OperationID, Action, Arg1);

        /// <summary>
        /// The method declares TArg1 before TResp, but the builder is closed as
        /// ActionCallBuilder&lt;TResp, TArg1&gt;, with the response type first. Every
        /// result-bearing overload below keeps that order, and any new overload must do the same.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1>(CallAsyncCB, null, Action, Arg1);
        /// <summary>
        /// For example, Call(id, Square, 4) with int Square(int) yields ActionCallBuilder&lt;int,
        /// int&gt;(CallAsyncCB, id, Square, 4). Square is not evaluated by this method.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TResp>(OperationId OperationID, Func<TArg1, TResp> Action, TArg1 Arg1) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1>(CallAsyncCB, OperationID, Action, Arg1);

        /// <summary>
        /// One-argument broadcast with a void target. Like every broadcast overload that takes
        /// arguments, it puts a bare null in the id slot rather than the converted null used by the
        /// zero-argument overloads.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1>(Action<TArg1> Action, TArg1 Arg1) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1>(CallAsyncCB, null, Action, Arg1);

        /// <summary>
        /// BroadcastActionCallBuilder uses the same response-first generic order, here &lt;TResp,
        /// TArg1&gt;. The returned interface keeps TResp, so callers can type what comes back.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1>(CallAsyncCB, null, Action, Arg1);

        /// <summary>
        /// Message overloads with arguments accept only a Func, so the target must have a return
        /// type. The constructor order is host delegate, id, target, broadcast flag, then the
        /// argument values.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1>(SendMessageCB, null, Action, false, Arg1);
        /// <summary>
        /// Same one-argument message, but with the caller's OperationID instead of null; the false
        /// flag and SendMessageCB are unchanged.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TResp>(OperationId OperationID, Func<TArg1, TResp> Action, TArg1 Arg1) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1>(SendMessageCB, OperationID, Action, false, Arg1);

        /// <summary>
        /// For example, BroadcastMessage(Notify, 7) with bool Notify(int) builds
        /// MessageActionBuilder&lt;bool, int&gt;(SendMessageCB, null, Notify, true, 7). The true
        /// flag is the only marker of broadcast in this call.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1>(SendMessageCB, null, Action, true, Arg1);


        /// <summary>
        /// Two-argument void call. With a method-group target, C# infers TArg1 and TArg2 only from
        /// the argument values. A bare null argument leaves its type open, so the type arguments
        /// must then be written out.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2>(Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2>(CallAsyncCB, null, Action, Arg1, Arg2);
        /// <summary>
        /// Explicit-id form. The builder receives the host delegate, id, target, Arg1 and Arg2,
        /// five values in total.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2>(OperationId OperationID, Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2>(CallAsyncCB, OperationID, Action, Arg1, Arg2);

        /// <summary>
        /// For example, Call(Add, 2, 3) with int Add(int, int) yields ActionCallBuilder&lt;int,
        /// int, int&gt;(CallAsyncCB, null, Add, 2, 3). This method does not compute the sum.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2>(CallAsyncCB, null, Action, Arg1, Arg2);
        /// <summary>
        /// Caller-chosen id for the two-argument result call. The id is forwarded as received, with
        /// no validation in this class.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TResp>(OperationId OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2>(CallAsyncCB, OperationID, Action, Arg1, Arg2);

        /// <summary>
        /// Two-argument broadcast without a result. It hands over the same CallAsyncCB as the
        /// matching Call overload, so only the builder type separates the two paths.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2>(Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2>(CallAsyncCB, null, Action, Arg1, Arg2);

        /// <summary>
        /// Two-argument broadcast with a result. Nothing in this class gathers or combines
        /// responses from several receivers; the distinction is carried onward only by the builder
        /// type.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2>(CallAsyncCB, null, Action, Arg1, Arg2);

        /// <summary>
        /// Two-argument message with a value-returning target. TResp appears in the builder's
        /// generic arguments but not in the IMessageActionBuilder the caller gets back.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2>(SendMessageCB, null, Action, false, Arg1, Arg2);
        /// <summary>
        /// Two-argument message with an explicit id; the false flag still follows the target.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TResp>(OperationId OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2>(SendMessageCB, OperationID, Action, false, Arg1, Arg2);

        /// <summary>
        /// Two-argument broadcast message. Compared with the message above, only the flag changes
        /// to true and the id is fixed to null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2>(SendMessageCB, null, Action, true, Arg1, Arg2);


        /// <summary>
        /// Three-argument void call. Each invocation allocates a new builder; this class never
        /// caches builders or shares one between calls, so each call's arguments stay with its own
        /// builder.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3);
        /// <summary>
        /// Explicit id plus three arguments. Value-type arguments are copied into the constructor
        /// call at this point, so later changes to the caller's variables do not reach the builder.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3>(OperationId OperationID, Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3);

        /// <summary>
        /// Three-argument result call. Reference-type arguments are passed as references, so
        /// mutating such an object after this call changes the object the builder holds.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3);
        /// <summary>
        /// For example, Call(id, Pick, "a", "b", 1) with char Pick(string, string, int) closes
        /// ActionCallBuilder&lt;char, string, string, int&gt;. That is four type arguments for the
        /// four this method declares.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3);

        /// <summary>
        /// Three-argument broadcast with a void target, a bare null id and CallAsyncCB as the host
        /// delegate.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3);

        /// <summary>
        /// Three-argument broadcast with a result. The builder's generic order is TResp, then
        /// TArg1, TArg2 and TArg3.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3);

        /// <summary>
        /// Three-argument message. The builder receives SendMessageCB rather than CallAsyncCB, and
        /// that is the only link from these overloads to the message path.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3);
        /// <summary>
        /// Three-argument message with the caller's OperationID in place of null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3);

        /// <summary>
        /// Three-argument broadcast message, with the flag set to true and the id to null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3);


        /// <summary>
        /// Four-argument void call. The constructor receives seven values: the host delegate, the
        /// null id, the target and the four arguments. The arguments are evaluated left to right
        /// before the builder exists.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4);
        /// <summary>
        /// With an explicit id the count stays at seven values; the id only replaces the bare null.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4);

        /// <summary>
        /// Four-argument result call. The builder takes five type arguments, TResp first and then
        /// TArg1 to TArg4, matching the five this method declares.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4);
        /// <summary>
        /// Explicit-id form of the four-argument result call; everything else matches the overload
        /// above.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4);

        /// <summary>
        /// Four-argument broadcast without a result. If any argument expression throws while the
        /// caller evaluates it, this method never runs and no builder is created.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4);

        /// <summary>
        /// For example, BroadcastCall(Count, a, b, c, d) with long Count(...) returns an
        /// IBroadcastActionCallBuilder&lt;long&gt; backed by a BroadcastActionCallBuilder whose
        /// first type argument is long.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4);

        /// <summary>
        /// Four-argument message. It passes eight constructor values, because the broadcast flag
        /// sits between the target and the four arguments.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4);
        /// <summary>
        /// Explicit-id four-argument message. It still passes eight values, with the id in place of
        /// null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4);

        /// <summary>
        /// Four-argument broadcast message, with the same eight-value shape and true as the flag.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4);


        /// <summary>
        /// Five-argument void call. A lambda with implicitly typed parameters, such as (a, b, c, d,
        /// e) =&gt; Log(a, e), gets its parameter types from the five argument values, so those
        /// values drive type inference.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);

        /// <summary>
        /// Five-argument void call with a caller-chosen id, forwarded unchanged; the constructor
        /// count becomes eight values.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5);

        /// <summary>
        /// Five-argument result call. C# first fixes TArg1 to TArg5 from the arguments and only
        /// then infers TResp from the target's return type, so a lambda body can rely on the
        /// argument types.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);

        /// <summary>
        /// Same five-argument result call, but with a caller-supplied OperationId in the second
        /// constructor position.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5);

        /// <summary>
        /// Five-argument broadcast with a void target and a bare null id; eight constructor values
        /// reach BroadcastActionCallVoidBuilder.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);

        /// <summary>
        /// Five-argument broadcast with a result. The builder has six type arguments, with the
        /// response type first.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5);

        /// <summary>
        /// For example, Message(Store, 1, 2, 3, 4, 5) with bool Store(int, int, int, int, int)
        /// constructs MessageActionBuilder&lt;bool, int, int, int, int, int&gt; with the false
        /// flag.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5);

        /// <summary>
        /// Explicit-id five-argument message. The id and the false flag are the only values besides
        /// the host delegate, target and arguments.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5);

        /// <summary>
        /// Five-argument broadcast message. It passes nine constructor values: SendMessageCB, null,
        /// the target, true and the five arguments.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5);


        /// <summary>
        /// Six-argument void call. Nine constructor values reach ActionCallVoidBuilder, and its six
        /// type arguments are the method's own, in the same order.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

        /// <summary>
        /// Six arguments plus an explicit id. The id is the first parameter, and it is what
        /// separates this overload from the one above during overload resolution.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

        /// <summary>
        /// Six-argument result call. ActionCallBuilder closes over seven types, with TResp first.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

        /// <summary>
        /// Explicit-id six-argument result call. It passes nine constructor values, the id
        /// replacing the bare null.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

        /// <summary>
        /// Six-argument broadcast with a void target and a bare null id, handing CallAsyncCB to the
        /// builder.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

        /// <summary>
        /// Six-argument broadcast with a result. The concrete builder type is hidden behind
        /// IBroadcastActionCallBuilder&lt;TResp&gt;, so callers depend only on the interface.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

        /// <summary>
        /// Six-argument message. It passes ten constructor values, including the false flag after
        /// the target.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

        /// <summary>
        /// Six-argument message with the caller's id, still ten constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);

        /// <summary>
        /// Six-argument broadcast message, with the flag set to true and the id to null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6);


        /// <summary>
        /// Seven-argument void call. Every overload returns an interface type, so callers never
        /// name the concrete builder classes constructed here.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

        /// <summary>
        /// Seven arguments with a caller-supplied id, giving ten constructor values for
        /// ActionCallVoidBuilder.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

        /// <summary>
        /// Seven-argument result call. ActionCallBuilder gets eight type arguments: TResp, then
        /// TArg1 to TArg7.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

        /// <summary>
        /// Explicit-id seven-argument result call. It is the same as the overload above except for
        /// the id slot.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

        /// <summary>
        /// Seven-argument broadcast with a void target. The id is null and the host delegate is
        /// CallAsyncCB.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

        /// <summary>
        /// Seven-argument broadcast with a result. Its eight type arguments lead with TResp.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

        /// <summary>
        /// Seven-argument message. It passes eleven constructor values, with false after the
        /// target.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

        /// <summary>
        /// Seven-argument message with an explicit id, still eleven values.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);

        /// <summary>
        /// Seven-argument broadcast message: eleven values, flag true, id null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7);


        /// <summary>
        /// Eight-argument void call with eleven constructor values. A statement-lambda target such
        /// as (a, b, c, d, e, f, g, h) =&gt; { } binds here rather than to the Func overload,
        /// because its body yields no value.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

        /// <summary>
        /// Eight arguments with an explicit id. The id becomes the second constructor value.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

        /// <summary>
        /// Eight-argument result call. An expression lambda whose body produces a value could
        /// convert to both shapes, but C# prefers this Func overload because the lambda has an
        /// inferred return type.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

        /// <summary>
        /// Explicit-id eight-argument result call. It passes eleven constructor values and nine
        /// type arguments.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

        /// <summary>
        /// Eight-argument broadcast with a void target and a bare null id.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

        /// <summary>
        /// Eight-argument broadcast with a result. The builder takes nine type arguments, with the
        /// response type first.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

        /// <summary>
        /// Eight-argument message. It passes twelve constructor values, including the false flag.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

        /// <summary>
        /// Eight-argument message with a caller id; the constructor shape is unchanged.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);

        /// <summary>
        /// Eight-argument broadcast message, with the flag set to true.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8);


        /// <summary>
        /// Nine-argument void call. Null is a legal value for any reference-type argument; it is
        /// forwarded untouched, and whether the builder accepts it is decided outside this method.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

        /// <summary>
        /// Nine arguments with an explicit id, giving twelve constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

        /// <summary>
        /// Nine-argument result call. Its ten type arguments lead with TResp.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

        /// <summary>
        /// Explicit-id nine-argument result call. It is otherwise identical to the overload above.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

        /// <summary>
        /// Nine-argument broadcast with a void target and a bare null id.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

        /// <summary>
        /// Nine-argument broadcast with a result, returned through the generic broadcast interface.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

        /// <summary>
        /// Nine-argument message. It passes thirteen constructor values: host delegate, id, target,
        /// false and nine arguments.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

        /// <summary>
        /// Nine-argument message with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);

        /// <summary>
        /// Nine-argument broadcast message, with the flag set to true.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9);


        /// <summary>
        /// Ten-argument void call with thirteen constructor values. Each argument keeps its own
        /// type parameter, so a value-type argument is not boxed to object in this call.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Ten arguments with a caller-chosen id, placed before the target as in every Call
        /// overload.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Ten-argument result call. ActionCallBuilder gets eleven type arguments.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Explicit-id ten-argument result call.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Ten-argument broadcast with a void target and a bare null id.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Ten-argument broadcast with a result. Its eleven type arguments start with TResp.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Ten-argument message. It passes fourteen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Ten-argument message with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Ten-argument broadcast message, with the flag true and the id null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10);

        /// <summary>
        /// Eleven-argument void call. It passes fourteen constructor values, in the same host, id,
        /// target, arguments order as every Call overload.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Eleven arguments with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Eleven-argument result call. It has twelve type arguments, with TResp first.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Explicit-id eleven-argument result call.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Eleven-argument broadcast with a void target.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Eleven-argument broadcast with a result.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Eleven-argument message. It passes fifteen constructor values, with false after the
        /// target.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Eleven-argument message with a caller id.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Eleven-argument broadcast message, with the flag set to true.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11);

        /// <summary>
        /// Twelve-argument void call. It passes fifteen constructor values: host delegate, null,
        /// target and twelve arguments.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Twelve arguments with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Twelve-argument result call. ActionCallBuilder gets thirteen type arguments, with the
        /// response type first.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Explicit-id twelve-argument result call.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Twelve-argument broadcast with a void target and a bare null id.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Twelve-argument broadcast with a result.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Twelve-argument message. It passes sixteen constructor values, including the false flag.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Twelve-argument message with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Twelve-argument broadcast message, with the flag true and the id null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12);

        /// <summary>
        /// Thirteen-argument void call. It passes sixteen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Thirteen arguments with a caller-supplied id.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Thirteen-argument result call. It has fourteen type arguments, with TResp leading.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Explicit-id thirteen-argument result call.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Thirteen-argument broadcast with a void target.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Thirteen-argument broadcast with a result.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Thirteen-argument message. It passes seventeen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Thirteen-argument message with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Thirteen-argument broadcast message, with the flag set to true.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13);

        /// <summary>
        /// Fourteen-argument void call. It passes seventeen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Fourteen arguments with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Fourteen-argument result call. It has fifteen type arguments, with the response type
        /// first.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Explicit-id fourteen-argument result call.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Fourteen-argument broadcast with a void target and a bare null id.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Fourteen-argument broadcast with a result.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Fourteen-argument message. It passes eighteen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Fourteen-argument message with a caller id.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Fourteen-argument broadcast message, with the flag true and the id null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14);

        /// <summary>
        /// Fifteen-argument void call. It passes eighteen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Fifteen arguments with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Fifteen-argument result call. ActionCallBuilder gets sixteen type arguments.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Explicit-id fifteen-argument result call.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Fifteen-argument broadcast with a void target.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Fifteen-argument broadcast with a result.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Fifteen-argument message. It passes nineteen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Fifteen-argument message with an explicit id.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Fifteen-argument broadcast message, with the flag set to true.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15);

        /// <summary>
        /// Sixteen-argument void call, the widest shape here. The standard Action and Func
        /// delegates in System stop at sixteen parameters, which bounds how far this series of
        /// overloads can go. The builder receives nineteen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);

        /// <summary>
        /// Sixteen arguments with an explicit id, still nineteen constructor values.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);

        /// <summary>
        /// Sixteen-argument result call. Func&lt;T1..T16, TResult&gt; makes seventeen type
        /// arguments, reordered response-first for ActionCallBuilder.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);

        /// <summary>
        /// Explicit-id sixteen-argument result call, the widest Call overload that takes an id.
        /// </summary>
        [HideApiDocumentation]
        public IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, OperationID, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);

        /// <summary>
        /// Sixteen-argument broadcast with a void target and a bare null id.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);

        /// <summary>
        /// Sixteen-argument broadcast with a result. Its seventeen type arguments start with TResp.
        /// </summary>
        [HideApiDocumentation]
        public IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(CallAsyncCB, null, Action, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);

        /// <summary>
        /// Sixteen-argument message. It passes twenty constructor values: host delegate, null,
        /// target, false and sixteen arguments.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(SendMessageCB, null, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);

        /// <summary>
        /// Sixteen-argument message with an explicit id in place of null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(SendMessageCB, OperationID, Action, false, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);

        /// <summary>
        /// Sixteen-argument broadcast message, with twenty constructor values, the flag true and
        /// the id null.
        /// </summary>
        [HideApiDocumentation]
        public IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action,
            TArg1 Arg1,
            TArg2 Arg2,
            TArg3 Arg3,
            TArg4 Arg4,
            TArg5 Arg5,
            TArg6 Arg6,
            TArg7 Arg7,
            TArg8 Arg8,
            TArg9 Arg9,
            TArg10 Arg10,
            TArg11 Arg11,
            TArg12 Arg12,
            TArg13 Arg13,
            TArg14 Arg14,
            TArg15 Arg15,
            TArg16 Arg16) => new SDK.Firefly.MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(SendMessageCB, null, Action, true, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16);
    }
}
