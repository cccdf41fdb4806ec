/*
 * Defines the contract for turning a delegate plus typed argument values into an interop
 * invocation, in four families of overloads: Call, Message, BroadcastCall and BroadcastMessage. No
 * member returns a result directly. Each returns a builder: IRPCActionCallBuilder for Call,
 * IBroadcastActionCallBuilder for BroadcastCall, and IMessageActionBuilder for both message
 * families. The call and broadcast-call forms that take a Func use a builder generic over TResp.
 * Every argument is its own typed parameter alongside the delegate, so the compiler checks it
 * against the delegate's signature at the call site. Only Call and Message have overloads that
 * begin with an OperationId.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// An implementing class must supply all 156 overloads declared below. Callers pick among them
/// purely by C# overload resolution and generic type inference, so changing one signature can
/// silently move existing call sites onto a different overload. Any such edit should be checked
/// against the parallel overloads in the same family. Parameters named Action hold a Func in the
/// value-returning forms; the name does not tell the two apart, only the type does.
/// </summary>
public interface IInteropService
{
    /// <summary>
    /// This is the parameterless void form of BroadcastCall. It returns the non-generic builder, so
    /// no response type travels with the call. With a lambda such as () =&gt; Count(), where Count
    /// returns int, C# prefers the Func&lt;TResp&gt; overload that follows, because converting to a
    /// delegate with a return type beats converting to a void delegate. A block lambda like ()
    /// =&gt; { Count(); } can only bind here. No BroadcastCall overload accepts an OperationId.
    /// </summary>
    IBroadcastActionCallBuilder BroadcastCall(Action Action);

    /// <summary>
    /// TResp is inferred from the delegate's return type and carried into the returned builder's
    /// type. For example, BroadcastCall(() =&gt; "ok") infers TResp as string and yields
    /// IBroadcastActionCallBuilder&lt;string&gt;. A method group that returns a value cannot
    /// convert to the void Action form, so it always lands on a Func overload like this one.
    /// </summary>
    IBroadcastActionCallBuilder<TResp> BroadcastCall<TResp>(Func<TResp> Action);

    /// <summary>
    /// This is the only BroadcastMessage overload that takes a void delegate. Every
    /// BroadcastMessage form with arguments requires a Func. A void method with parameters
    /// therefore has to be wrapped in a parameterless lambda that captures its inputs. A captured
    /// variable is read whenever the delegate runs, not at the moment BroadcastMessage is called.
    /// </summary>
    IMessageActionBuilder BroadcastMessage(Action Action);

    /// <summary>
    /// The return type stays the non-generic IMessageActionBuilder even though the delegate returns
    /// TResp. TResp only types the delegate here and is not visible to whoever holds the builder.
    /// For example, BroadcastMessage(() =&gt; 42) infers TResp as int, but the caller receives a
    /// plain IMessageActionBuilder.
    /// </summary>
    IMessageActionBuilder BroadcastMessage<TResp>(Func<TResp> Action);

    /// <summary>
    /// This opens the Call family, which has four parallel blocks of seventeen overloads each,
    /// covering zero to sixteen arguments. The blocks are: Action without an id, Action with a
    /// leading OperationId, Func without an id, and Func with an id. This zero-argument form works
    /// only through what the delegate captures. Captured variables are read whenever the delegate
    /// runs, unlike the ArgN parameters of the wider overloads, which are evaluated once, when Call
    /// itself is invoked.
    /// </summary>
    IRPCActionCallBuilder Call(Action Action);

    /// <summary>
    /// TArg1 can be inferred from both the delegate and Arg1. For example, Call(Log, "started")
    /// with Log(string) infers TArg1 as string. With an implicitly typed lambda such as x =&gt;
    /// Log(x), TArg1 can come only from Arg1. So Call(x =&gt; Log(x), null) fails inference,
    /// because the null literal has no type. Writing Call&lt;string&gt;(...) or giving the lambda
    /// an explicit parameter type resolves it.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1>(Action<TArg1> Action, TArg1 Arg1);

    /// <summary>
    /// C# evaluates the argument expressions left to right, once, before this method runs. In
    /// Call(Save, NextId(), Clock()), NextId() is evaluated before Clock(), and both results are
    /// fixed before the builder is returned. Later reassignment of variables used in those
    /// expressions does not change what was passed. For a reference type, though, the object itself
    /// can still be mutated afterwards.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1, TArg2>(Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2);

    /// <summary>
    /// Inference takes each TArgN from the matching argument value. A method group then has to fit
    /// the inferred delegate type exactly. For example, with Add(int, int, int), Call(Add, 1, 2,
    /// 3L) infers TArg3 as long, and the method cannot bind to Action&lt;int, int, long&gt;. The
    /// call fails to compile until the literal is changed or explicit type arguments are given.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    /// <summary>
    /// This is the four-argument void form. Like the rest of the block, the value in position N
    /// must be assignable to the delegate's parameter N. The delegate type is
    /// Action&lt;TArg1..TArg4&gt; with exactly as many parameters as there are ArgN values, so a
    /// count mismatch selects no overload at all.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// At eight arguments the signature still follows the same shape: one delegate, then one ArgN
    /// per delegate parameter, in order. Reordering the ArgN parameters in any overload would
    /// change which value feeds which delegate parameter at every existing call site that uses
    /// positional arguments.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// Sixteen is the widest arity, matching the largest generic System.Action. A target method
    /// with more parameters cannot be passed directly to any Call overload. It has to be wrapped in
    /// a lambda that captures the extra values or groups them into one argument.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);

    /// <summary>
    /// The OperationId comes first, ahead of the delegate. Because it sits in a different position,
    /// it never competes with the delegate or the ArgN values during overload resolution. Apart
    /// from that leading parameter, this block mirrors the Action block above it one for one.
    /// </summary>
    IRPCActionCallBuilder Call(OperationId OperationID, Action Action);

    /// <summary>
    /// This is the same shape as the one-argument Action form, shifted by the leading id. For
    /// example, Call(id, Log, "started") infers TArg1 as string and returns the same non-generic
    /// IRPCActionCallBuilder as the form without an id.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1>(OperationId OperationID, Action<TArg1> Action, TArg1 Arg1);

    IRPCActionCallBuilder Call<TArg1, TArg2>(OperationId OperationID, Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3>(OperationId OperationID, Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// With the id included this overload takes ten parameters: the OperationId, the
    /// Action&lt;...&gt; with eight type arguments, and eight values. The inference and
    /// evaluation-order rules are the same as in the forms without an id.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// This is the widest form with an id: eighteen parameters in all, namely the OperationId, the
    /// delegate and sixteen values. It is bounded by the same sixteen-parameter limit of
    /// System.Action.
    /// </summary>
    IRPCActionCallBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);

    /// <summary>
    /// This begins the value-returning Call block. TResp flows into
    /// IRPCActionCallBuilder&lt;TResp&gt;, so the response type stays visible to the caller. When a
    /// lambda's expression body yields a value, this overload wins over Call(Action), because a
    /// conversion to a delegate with a return type is preferred. Call(() =&gt; Count()) therefore
    /// returns IRPCActionCallBuilder&lt;int&gt; when Count returns int.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TResp>(Func<TResp> Action);

    /// <summary>
    /// TResp is the last type parameter, matching the order used by System.Func. If type arguments
    /// are written out, Call&lt;int, string&gt;(Describe, 5) means TArg1 is int and TResp is
    /// string. Swapping them would ask for a Func&lt;string, int&gt; and fail against a method that
    /// takes int and returns string.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1);

    /// <summary>
    /// Both argument types and the response type are inferred together. For example, Call((int a,
    /// int b) =&gt; a * b, 6, 7) infers TArg1 and TArg2 as int from the lambda's explicit
    /// parameters and the values. It infers TResp as int from the body and returns
    /// IRPCActionCallBuilder&lt;int&gt;.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// This is the eight-argument value-returning form. A method group works here only when its
    /// return type converts to TResp and its parameters accept the inferred TArgN types. A void
    /// method group never binds to any Func overload and falls back to the matching Action overload
    /// in the first block.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// This is the widest value-returning Call without an id. Sixteen inputs plus TResp exactly
    /// fill the largest generic System.Func, so there is no room for a seventeenth argument.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);

    /// <summary>
    /// This mirrors Call&lt;TResp&gt;(Func&lt;TResp&gt;) with a leading OperationId and also
    /// returns the generic builder. The id does not take part in type inference: TResp still comes
    /// only from the delegate's return type.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TResp>(OperationId OperationID, Func<TResp> Action);

    /// <summary>
    /// For example, Call(id, (string s) =&gt; s.Length, "abc") infers TArg1 as string and TResp as
    /// int. It returns IRPCActionCallBuilder&lt;int&gt;, the same type as the form without an id.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TArg1, TResp>(OperationId OperationID, Func<TArg1, TResp> Action, TArg1 Arg1);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TResp>(OperationId OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// With eight inputs the type parameter list has nine entries: TArg1 through TArg8, followed by
    /// TResp. Explicit type arguments must list them in that order, or the call will not compile.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// This is the last Call overload: an OperationId, a Func with sixteen inputs and a response,
    /// and sixteen values. It completes the four blocks of seventeen that make up the Call family.
    /// </summary>
    IRPCActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);

    /// <summary>
    /// This opens the Message family. Every Message overload returns the non-generic
    /// IMessageActionBuilder, including the Func forms, so no response type reaches the caller
    /// through the builder. For delegates with arguments, only Func forms exist. A void method with
    /// parameters must be wrapped in a parameterless lambda to use Message.
    /// </summary>
    IMessageActionBuilder Message(Action Action);

    /// <summary>
    /// This is the parameterless void Message form with a leading OperationId. It is one of only
    /// two void Message overloads; the other has no id. Every Message overload that takes argument
    /// values requires a Func.
    /// </summary>
    IMessageActionBuilder Message(OperationId OperationID, Action Action);

    /// <summary>
    /// When given an expression-bodied lambda that yields a value, C# picks this overload over
    /// Message(Action). Both return the same builder type, so the choice only affects which
    /// delegate type the implementation receives. For example, Message(() =&gt; 1) binds here with
    /// TResp as int.
    /// </summary>
    IMessageActionBuilder Message<TResp>(Func<TResp> Action);

    /// <summary>
    /// This has the same choice rules as the Func form without an id. The OperationId leads, and
    /// TResp is inferred only from the delegate, not from the id.
    /// </summary>
    IMessageActionBuilder Message<TResp>(OperationId OperationID, Func<TResp> Action);

    /// <summary>
    /// This resumes the void BroadcastCall forms, now with argument values. It continues the
    /// parameterless BroadcastCall(Action) near the top up to sixteen arguments, and every form
    /// returns the non-generic IBroadcastActionCallBuilder. The argument values are evaluated once,
    /// when BroadcastCall is invoked. Inference follows the same rules as Call: BroadcastCall(Log,
    /// "hi") infers TArg1 as string.
    /// </summary>
    IBroadcastActionCallBuilder BroadcastCall<TArg1>(Action<TArg1> Action, TArg1 Arg1);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2>(Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4>(Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5>(Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// This is the eight-argument void broadcast form. There is no OperationId variant at this or
    /// any other arity, so the signature is just the delegate followed by its eight values.
    /// </summary>
    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// This is the widest void BroadcastCall, with sixteen values, the limit of System.Action. It
    /// shares that ceiling with the other three families.
    /// </summary>
    IBroadcastActionCallBuilder BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16>(Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);

    /// <summary>
    /// These value-returning BroadcastCall forms return IBroadcastActionCallBuilder&lt;TResp&gt;,
    /// so TResp stays visible, as it does for Call. For example, BroadcastCall((int n) =&gt; n &gt;
    /// 0, 5) infers TArg1 as int and TResp as bool and yields
    /// IBroadcastActionCallBuilder&lt;bool&gt;.
    /// </summary>
    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// With eight inputs the type parameters are TArg1 through TArg8 and then TResp. Together with
    /// the void overload of the same arity, this gives a caller a Func form and an Action form with
    /// matching argument lists.
    /// </summary>
    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// This is the widest value-returning broadcast form: sixteen inputs plus a response, which
    /// fills System.Func's largest generic shape.
    /// </summary>
    IBroadcastActionCallBuilder<TResp> BroadcastCall<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);

    /// <summary>
    /// These are the argument-taking Message forms, and they accept only a Func. A void method
    /// group with one parameter cannot bind to any Message overload. TResp must still be inferable
    /// even though the returned IMessageActionBuilder does not expose it. For example, Message((int
    /// x) =&gt; x + 1, 2) infers TArg1 and TResp as int.
    /// </summary>
    IMessageActionBuilder Message<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1);

    IMessageActionBuilder Message<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// With eight inputs the shape is a Func with eight inputs and a response, followed by eight
    /// values. The return type stays non-generic, as it does across the whole Message family.
    /// </summary>
    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// This is the widest Message form without an id: a Func with sixteen inputs and a response,
    /// plus sixteen values.
    /// </summary>
    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);

    /// <summary>
    /// This block repeats the argument-taking Message forms with a leading OperationId, from one to
    /// sixteen values. As with Call, the id's fixed first position keeps it separate from the
    /// delegate during overload resolution. For example, Message(id, (string s) =&gt; s.Trim(), " a
    /// ") infers TArg1 and TResp as string.
    /// </summary>
    IMessageActionBuilder Message<TArg1, TResp>(OperationId OperationID, Func<TArg1, TResp> Action, TArg1 Arg1);

    IMessageActionBuilder Message<TArg1, TArg2, TResp>(OperationId OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// This is the eight-argument Message form with an id. It has ten parameters in all: the
    /// OperationId, the delegate and eight values.
    /// </summary>
    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// This is the widest Message form with an id, taking eighteen parameters. It closes the
    /// Message family, which is a Func-only family once argument values are involved.
    /// </summary>
    IMessageActionBuilder Message<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);

    /// <summary>
    /// These are the argument-taking BroadcastMessage forms. Like Message, they accept only a Func
    /// and return the non-generic IMessageActionBuilder. Unlike Message, none of them takes an
    /// OperationId. For example, BroadcastMessage((int n) =&gt; n * 2, 4) infers TArg1 and TResp as
    /// int, but the caller receives a plain IMessageActionBuilder.
    /// </summary>
    IMessageActionBuilder BroadcastMessage<TArg1, TResp>(Func<TArg1, TResp> Action, TArg1 Arg1);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TResp>(Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TResp>(Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7);

    /// <summary>
    /// With eight inputs the type parameter list is TArg1 through TArg8 and then TResp. Explicit
    /// type arguments must be given in that order, as with every Func-based overload in this
    /// interface.
    /// </summary>
    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14);

    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15);

    /// <summary>
    /// This is the last member and the widest BroadcastMessage form: a Func with sixteen inputs and
    /// a response, followed by sixteen values. It uses the same sixteen-argument ceiling as every
    /// other family.
    /// </summary>
    IMessageActionBuilder BroadcastMessage<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp>(Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TArg14, TArg15, TArg16, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13, TArg14 Arg14, TArg15 Arg15, TArg16 Arg16);
}
