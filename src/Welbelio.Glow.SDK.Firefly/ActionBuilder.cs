/*
 * Generic builder classes for delegates of ten to thirteen parameters, each of which only forwards
 * to a shared base class. Each constructor takes the delegate's MethodInfo, the declared parameter
 * types built from its generic arguments, and the argument values in the same order. Call
 * builders, in both RPC and broadcast forms, receive a CallAsyncDelegate. Message builders receive
 * a SendMessageDelegate plus an IsBroadcast flag. Void variants wrap an Action, pass dynamic as
 * the base response type and add a non-generic interface, while the others wrap a Func whose last
 * type argument becomes the response type.
 */
using System;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>
    /// Broadcast builder for a ten-parameter method with no return value. Action has no result
    /// type, so the base is closed over dynamic, and IBroadcastActionCallBuilder lets callers hold
    /// the builder without naming its ten type arguments.
    /// </summary>
    [HideApiDocumentation]
    public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> : BroadcastActionCallBuilderBase<dynamic>, IBroadcastActionCallBuilder
    {
        /// <summary>
        /// Only Action.Method reaches the base. The delegate's Target is not passed and the
        /// delegate is not invoked here, so the builder describes the method rather than calling
        /// it. Passing a null Action throws NullReferenceException on the Method access before the
        /// base constructor runs. The fourth base argument is always null in this file.
        /// </summary>
        internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10 }) { }
    }


    /// <summary>
    /// Counterpart of the void broadcast builder for a method with a result. TResp is the Func's
    /// last type argument and becomes the base's type argument, so no non-generic interface is
    /// added.
    /// </summary>
    [HideApiDocumentation]
    public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> : BroadcastActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// The Type array is built from the generic parameters, not from the runtime types of the
        /// values. With TArg3 = object and Arg3 = "abc", types[2] is typeof(object) while values[2]
        /// is "abc". A null argument still gets its declared type in the matching slot.
        /// </summary>
        internal BroadcastActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10 }) { }
    }


    /// <summary>
    /// Message builder for ten parameters. Its base is not generic, so TResp only fixes the shape
    /// of the Func that can be passed in and is not handed on as a response type.
    /// </summary>
    [HideApiDocumentation]
    public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> : MessageActionBuilderBase
    {
        /// <summary>
        /// IsBroadcast goes to the base between the MethodInfo and the null argument, so one class
        /// covers both broadcast and non-broadcast sends. Value-type arguments are boxed into the
        /// object array; an int Arg1 of 5 arrives as a boxed 5.
        /// </summary>
        internal MessageActionBuilder(FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10) : base(CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10 }) { }
    }


    /// <summary>
    /// RPC builder for an eleven-parameter method with no return value. It pairs
    /// RPCActionCallBuilderBase&lt;dynamic&gt; with IRPCActionCallBuilder in the same way the void
    /// broadcast builders pair their base and interface.
    /// </summary>
    [HideApiDocumentation]
    public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> : RPCActionCallBuilderBase<dynamic>, IRPCActionCallBuilder
    {
        /// <summary>
        /// Both arrays list the arguments in declaration order, so index i in each refers to
        /// Arg(i+1). With eleven arguments, types[10] is typeof(TArg11) and values[10] is Arg11.
        /// Reordering one array without the other would break the pairing the base receives.
        /// </summary>
        internal ActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11 }) { }
    }


    /// <summary>
    /// RPC builder for an eleven-parameter method with a result. TResp flows into
    /// RPCActionCallBuilderBase&lt;TResp&gt;.
    /// </summary>
    [HideApiDocumentation]
    public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> : RPCActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create these builders.
        /// Arguments are captured when the builder is constructed. For reference types the
        /// reference itself is stored, so later changes to that object are still visible through
        /// the array.
        /// </summary>
        internal ActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11 }) { }
    }


    /// <summary>
    /// Void broadcast builder for eleven parameters, built like the ten-parameter form with one
    /// more type and value slot.
    /// </summary>
    [HideApiDocumentation]
    public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> : BroadcastActionCallBuilderBase<dynamic>, IBroadcastActionCallBuilder
    {
        /// <summary>
        /// The array lengths equal the generic arity, eleven here, and each array is freshly
        /// allocated per builder, so two builders never share an argument array.
        /// </summary>
        internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11 }) { }
    }


    /// <summary>
    /// Broadcast builder for an eleven-parameter method with a result of type TResp.
    /// </summary>
    [HideApiDocumentation]
    public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> : BroadcastActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// As in every constructor here, the base receives the handler callback and OperationID
        /// unchanged, with no null or empty check at this level.
        /// </summary>
        internal BroadcastActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11 }) { }
    }


    /// <summary>
    /// Message builder for eleven parameters. It takes SendMessageDelegate rather than
    /// CallAsyncDelegate and has no interface.
    /// </summary>
    [HideApiDocumentation]
    public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11> : MessageActionBuilderBase
    {
        /// <summary>
        /// IsBroadcast is forwarded untouched. Whether the message is broadcast is decided per
        /// instance by this flag, not by the class chosen.
        /// </summary>
        internal MessageActionBuilder(FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11) : base(CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11 }) { }
    }


    /// <summary>
    /// RPC void builder for twelve parameters.
    /// </summary>
    [HideApiDocumentation]
    public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> : RPCActionCallBuilderBase<dynamic>, IRPCActionCallBuilder
    {
        /// <summary>
        /// The twelve typeof entries follow TArg1 through TArg12 in order, matching Arg1 through
        /// Arg12 in the value array.
        /// </summary>
        internal ActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12 }) { }
    }


    /// <summary>
    /// RPC builder with result for twelve parameters.
    /// </summary>
    [HideApiDocumentation]
    public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> : RPCActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// A method group such as an instance method passed as the Func yields the same Method for
        /// every instance, because Target is not forwarded.
        /// </summary>
        internal ActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12 }) { }
    }


    /// <summary>
    /// Void broadcast builder for twelve parameters.
    /// </summary>
    [HideApiDocumentation]
    public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> : BroadcastActionCallBuilderBase<dynamic>, IBroadcastActionCallBuilder
    {
        /// <summary>
        /// dynamic as the base type argument means any result the base produces is typed for late
        /// binding, because an Action offers no result type to use.
        /// </summary>
        internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12 }) { }
    }


    /// <summary>
    /// Broadcast builder with result for twelve parameters.
    /// </summary>
    [HideApiDocumentation]
    public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> : BroadcastActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// Duplicate argument values are allowed. Each is stored in its own slot even when two
        /// slots hold the same object.
        /// </summary>
        internal BroadcastActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12 }) { }
    }


    /// <summary>
    /// Message builder for twelve parameters.
    /// </summary>
    [HideApiDocumentation]
    public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12> : MessageActionBuilderBase
    {
        /// <summary>
        /// The delegate's result type is fixed at compile time by the Func, but only its
        /// MethodInfo, the flag, the types and the values reach the base.
        /// </summary>
        internal MessageActionBuilder(FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12) : base(CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12 }) { }
    }


    /// <summary>
    /// RPC void builder for thirteen parameters, the largest arity in this file.
    /// </summary>
    [HideApiDocumentation]
    public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> : RPCActionCallBuilderBase<dynamic>, IRPCActionCallBuilder
    {
        /// <summary>
        /// Thirteen entries in each array; types[12] is typeof(TArg13) and values[12] is Arg13.
        /// </summary>
        internal ActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12), typeof(TArg13) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13 }) { }
    }


    /// <summary>
    /// RPC builder with result for thirteen parameters.
    /// </summary>
    [HideApiDocumentation]
    public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> : RPCActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// Same forwarding as the smaller arities. Only the generic parameter list and the length
        /// of the two arrays change.
        /// </summary>
        internal ActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12), typeof(TArg13) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13 }) { }
    }


    /// <summary>
    /// Void broadcast builder for thirteen parameters.
    /// </summary>
    [HideApiDocumentation]
    public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> : BroadcastActionCallBuilderBase<dynamic>, IBroadcastActionCallBuilder
    {
        /// <summary>
        /// Action&lt;...&gt; with thirteen type arguments is a standard BCL delegate, and its
        /// Method property supplies the MethodInfo handed to the base.
        /// </summary>
        internal BroadcastActionCallVoidBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12), typeof(TArg13) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13 }) { }
    }


    /// <summary>
    /// Broadcast builder with result for thirteen parameters.
    /// </summary>
    [HideApiDocumentation]
    public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> : BroadcastActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// TResp is the fourteenth type argument of the Func and is the only generic parameter not
        /// placed in the Type array.
        /// </summary>
        internal BroadcastActionCallBuilder(FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13) : base(CallHandlerCB, OperationID, Action.Method, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12), typeof(TArg13) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13 }) { }
    }


    /// <summary>
    /// Message builder for thirteen parameters.
    /// </summary>
    [HideApiDocumentation]
    public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13> : MessageActionBuilderBase
    {
        /// <summary>
        /// The values go into an object array, so a struct argument is copied when boxed. Changes
        /// made to the caller's struct after construction are not seen by the base.
        /// </summary>
        internal MessageActionBuilder(FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TArg11, TArg12, TArg13, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10, TArg11 Arg11, TArg12 Arg12, TArg13 Arg13) : base(CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, new Type[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9), typeof(TArg10), typeof(TArg11), typeof(TArg12), typeof(TArg13) }, new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13 }) { }
    }

}
