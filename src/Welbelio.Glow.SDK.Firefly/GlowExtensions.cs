/*
 * Wraps a target delegate and its argument values into builder objects for the Firefly module,
 * with one generic class per delegate shape and argument count. Each constructor does no work of
 * its own. It reads the delegate's MethodInfo, lists the generic argument types with typeof and
 * the values in the same order, and hands these, with the operation ID and the callback, to one of
 * three base classes. RPC and broadcast call builders take a CallAsyncDelegate, while message
 * builders take a SendMessageDelegate and an IsBroadcast flag. Void variants accept an Action and
 * pass object as the base's response type; the others accept a Func and carry its TResp.
 */
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Four-argument broadcast call builder for a Func target; TResp matches the Func's last type
/// argument and becomes the base's type argument.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4>
	: BroadcastActionCallBuilderBase<TResp>
{
	/// <summary>
	/// Only Action.Method is handed on, so the base never receives the delegate itself; a null
	/// Action throws NullReferenceException when .Method is read, before the base constructor runs.
	/// </summary>
	internal BroadcastActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 )], [Arg1!,Arg2!,Arg3!,Arg4!] )
	{
	}
}

/// <summary>
/// Four-argument message builder; it derives from the non-generic MessageActionBuilderBase, so
/// TResp only limits which Func can be passed and is not given to the base as a type argument.
/// </summary>
[HideApiDocumentation]
public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4>
	: MessageActionBuilderBase
{
	/// <summary>
	/// IsBroadcast is forwarded unchanged right after the MethodInfo; the type list and value list
	/// then follow in the same positional layout the call builders use.
	/// </summary>
	internal MessageActionBuilder( FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4 )
		: base( CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 )], [Arg1!,Arg2!,Arg3!,Arg4!] )
	{
	}
}
/// <summary>
/// Five-argument void RPC builder: it takes an Action, passes object as the base's response type,
/// and also implements IRPCActionCallBuilder, which the ActionCallBuilder classes in this file do
/// not declare.
/// </summary>
[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>
	: RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
	/// <summary>
	/// The type list comes from the generic parameters, not from the values' runtime types: with
	/// TArg1 = object and Arg1 = "x", index 0 holds typeof(object), not typeof(string).
	/// </summary>
	internal ActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!] )
	{
	}
}
/// <summary>
/// Five-argument RPC builder typed by the Func's return type, so a Func ending in int yields an
/// RPCActionCallBuilderBase&lt;int&gt;.
/// </summary>
[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>
	: RPCActionCallBuilderBase<TResp>
{
	/// <summary>
	/// The null-forgiving ! on each value only silences nullable warnings; a null argument still
	/// enters the value list as null, and its slot in the type list still names the declared
	/// generic type.
	/// </summary>
	internal ActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!] )
	{
	}
}
/// <summary>
/// Five-argument void broadcast builder; like the void RPC builder it passes object as the response
/// type and adds an interface, here IBroadcastActionCallBuilder.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5>
	: BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
	/// <summary>
	/// Both lists are written in the same Arg1..Arg5 order so that position i in each describes the
	/// same argument; reordering one list alone would pair values with the wrong types.
	/// </summary>
	internal BroadcastActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!] )
	{
	}
}
/// <summary>
/// Five-argument broadcast builder with a result; its constructor matches ActionCallBuilder of the
/// same arity and differs only in the base class it feeds.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>
	: BroadcastActionCallBuilderBase<TResp>
{
	/// <summary>
	/// The class's generic arity fixes the argument count, so each list here has exactly five
	/// entries whatever values are passed.
	/// </summary>
	internal BroadcastActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!] )
	{
	}
}

/// <summary>
/// Five-argument message builder; every message builder in this file takes a Func, so a method with
/// no return value cannot be passed to one.
/// </summary>
[HideApiDocumentation]
public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5>
	: MessageActionBuilderBase
{
	/// <summary>
	/// Takes a SendMessageDelegate where the call builders take a CallAsyncDelegate; the base
	/// arguments run: callback, operation ID, MethodInfo, IsBroadcast, null, types, values.
	/// </summary>
	internal MessageActionBuilder( FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5 )
		: base( CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!] )
	{
	}
}
/// <summary>
/// Six-argument void RPC builder; its constructor is internal, so only code inside this assembly
/// can create one.
/// </summary>
[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>
	: RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
	/// <summary>
	/// Each value is typed by the matching Action parameter, so a caller passing arguments in a
	/// different order than the Action declares gets a compile error unless the types happen to
	/// match.
	/// </summary>
	internal ActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!] )
	{
	}
}
/// <summary>
/// Six-argument RPC builder with a result; constructors cannot infer generic parameters, so code
/// creating it names all seven type arguments explicitly.
/// </summary>
[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>
	: RPCActionCallBuilderBase<TResp>
{
	/// <summary>
	/// A MethodInfo describes the method but not the object it would run on, so for an instance
	/// method the target instance is not passed on from here.
	/// </summary>
	internal ActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!] )
	{
	}
}
/// <summary>
/// Six-argument void broadcast builder, feeding BroadcastActionCallBuilderBase&lt;object&gt; as the
/// five-argument one does.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>
	: BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
	/// <summary>
	/// The constructor body is empty, so any checking of the operation ID or the values can only
	/// happen in the base constructor or later.
	/// </summary>
	internal BroadcastActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!] )
	{
	}
}
/// <summary>
/// Six-argument broadcast builder whose response type comes from the Func.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>
	: BroadcastActionCallBuilderBase<TResp>
{
	/// <summary>
	/// OperationID is passed through untouched; this constructor rejects neither an empty nor a
	/// null string.
	/// </summary>
	internal BroadcastActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!] )
	{
	}
}

/// <summary>
/// Six-argument message builder; here broadcast is a per-instance constructor value, whereas the
/// call builders express it through their class and base type.
/// </summary>
[HideApiDocumentation]
public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>
	: MessageActionBuilderBase
{
	/// <summary>
	/// The values follow the Func's parameter order: Arg1 fills slot 0 of both lists and Arg6 fills
	/// slot 5.
	/// </summary>
	internal MessageActionBuilder( FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6 )
		: base( CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!] )
	{
	}
}
/// <summary>
/// Seven-argument void RPC builder; with no TResp parameter, object is passed as the base's type
/// argument.
/// </summary>
[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>
	: RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
	/// <summary>
	/// Each typeof resolves to the closed type chosen when the class is constructed, so
	/// typeof(TArg3) yields typeof(DateTime) when TArg3 is DateTime.
	/// </summary>
	internal ActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!] )
	{
	}
}
/// <summary>
/// Seven-argument RPC builder returning TResp.
/// </summary>
[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>
	: RPCActionCallBuilderBase<TResp>
{
	/// <summary>
	/// Because TResp is also the base's type argument, builders for the same method and arguments
	/// but different TResp values are distinct closed types.
	/// </summary>
	internal ActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!] )
	{
	}
}
/// <summary>
/// Seven-argument void broadcast builder implementing IBroadcastActionCallBuilder.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>
	: BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
	/// <summary>
	/// Values are captured when the constructor runs; reassigning a caller's variable later does
	/// not change the list, though changes inside a referenced object still show.
	/// </summary>
	internal BroadcastActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!] )
	{
	}
}
/// <summary>
/// Seven-argument broadcast builder with a TResp result.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>
	: BroadcastActionCallBuilderBase<TResp>
{
	/// <summary>
	/// Mirrors the seven-argument RPC builder argument for argument; only the base class differs.
	/// </summary>
	internal BroadcastActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!] )
	{
	}
}

/// <summary>
/// Seven-argument message builder taking a Func.
/// </summary>
[HideApiDocumentation]
public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>
	: MessageActionBuilderBase
{
	/// <summary>
	/// IsBroadcast is a plain bool with no default, so each caller must choose it explicitly.
	/// </summary>
	internal MessageActionBuilder( FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7 )
		: base( CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!] )
	{
	}
}
/// <summary>
/// Eight-argument void RPC builder.
/// </summary>
[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>
	: RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
	/// <summary>
	/// Generic parameters may be nullable types: with TArg8 = int? and Arg8 = null, slot 7 holds
	/// typeof(Nullable&lt;int&gt;) and a null value.
	/// </summary>
	internal ActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!] )
	{
	}
}
/// <summary>
/// Eight-argument RPC builder; TResp comes first in the class's type parameters, while in the Func
/// it comes last.
/// </summary>
[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>
	: RPCActionCallBuilderBase<TResp>
{
	/// <summary>
	/// Eight typeof entries and eight values are built, one pair for each Func parameter before
	/// TResp.
	/// </summary>
	internal ActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!] )
	{
	}
}
/// <summary>
/// Eight-argument void broadcast builder.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>
	: BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
	/// <summary>
	/// An Action target returns void, so the forwarded MethodInfo reports a void return even though
	/// the base is typed with object.
	/// </summary>
	internal BroadcastActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!] )
	{
	}
}
/// <summary>
/// Eight-argument broadcast builder with a result.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>
	: BroadcastActionCallBuilderBase<TResp>
{
	/// <summary>
	/// Each list's length equals the Func's type-argument count minus one, here nine minus one for
	/// eight entries.
	/// </summary>
	internal BroadcastActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!] )
	{
	}
}

/// <summary>
/// Eight-argument message builder.
/// </summary>
[HideApiDocumentation]
public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>
	: MessageActionBuilderBase
{
	/// <summary>
	/// Apart from the callback type and IsBroadcast, this base call matches the call builders' base
	/// calls in order and content.
	/// </summary>
	internal MessageActionBuilder( FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8 )
		: base( CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!] )
	{
	}
}
/// <summary>
/// Nine-argument void RPC builder.
/// </summary>
[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>
	: RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
	/// <summary>
	/// Action with nine type parameters is a standard .NET delegate, as are Action and Func forms
	/// up to sixteen parameters.
	/// </summary>
	internal ActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 ),typeof( TArg9 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!,Arg9!] )
	{
	}
}
/// <summary>
/// Nine-argument RPC builder; nine argument types plus TResp make ten type parameters on the class.
/// </summary>
[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>
	: RPCActionCallBuilderBase<TResp>
{
	/// <summary>
	/// Nine typeof entries and nine values go to RPCActionCallBuilderBase&lt;TResp&gt;, indexes 0
	/// through 8.
	/// </summary>
	internal ActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 ),typeof( TArg9 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!,Arg9!] )
	{
	}
}
/// <summary>
/// Nine-argument void broadcast builder.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>
	: BroadcastActionCallBuilderBase<object>, IBroadcastActionCallBuilder
{
	/// <summary>
	/// Forwards to BroadcastActionCallBuilderBase&lt;object&gt; with nine types and nine values.
	/// </summary>
	internal BroadcastActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 ),typeof( TArg9 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!,Arg9!] )
	{
	}
}
/// <summary>
/// Nine-argument broadcast builder with a result.
/// </summary>
[HideApiDocumentation]
public class BroadcastActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>
	: BroadcastActionCallBuilderBase<TResp>
{
	/// <summary>
	/// Same nine-entry lists as the RPC builder of this arity, sent to the broadcast base instead.
	/// </summary>
	internal BroadcastActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 ),typeof( TArg9 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!,Arg9!] )
	{
	}
}

/// <summary>
/// Nine-argument message builder.
/// </summary>
[HideApiDocumentation]
public class MessageActionBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>
	: MessageActionBuilderBase
{
	/// <summary>
	/// The Func here has ten type arguments, nine inputs and TResp, while only the nine inputs
	/// appear in the type list.
	/// </summary>
	internal MessageActionBuilder( FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, bool IsBroadcast, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9 )
		: base( CallHandlerCB, OperationID, Action.Method, IsBroadcast, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 ),typeof( TArg9 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!,Arg9!] )
	{
	}
}
/// <summary>
/// Ten-argument void RPC builder.
/// </summary>
[HideApiDocumentation]
public class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>
	: RPCActionCallBuilderBase<object>, IRPCActionCallBuilder
{
	/// <summary>
	/// Ten entries in each list, at indexes 0 through 9.
	/// </summary>
	internal ActionCallVoidBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 ),typeof( TArg9 ),typeof( TArg10 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!,Arg9!,Arg10!] )
	{
	}
}
/// <summary>
/// Ten-argument RPC builder with a result.
/// </summary>
[HideApiDocumentation]
public class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10>
	: RPCActionCallBuilderBase<TResp>
{
	/// <summary>
	/// The Func has eleven type arguments; TArg10 fills the last slot of both lists and TResp
	/// appears only as the base's type argument.
	/// </summary>
	internal ActionCallBuilder( FireflyModule.CallAsyncDelegate CallHandlerCB, string OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TArg10, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9, TArg10 Arg10 )
		: base( CallHandlerCB, OperationID, Action.Method, null, [typeof( TArg1 ),typeof( TArg2 ),typeof( TArg3 ),typeof( TArg4 ),typeof( TArg5 ),typeof( TArg6 ),typeof( TArg7 ),typeof( TArg8 ),typeof( TArg9 ),typeof( TArg10 )], [Arg1!,Arg2!,Arg3!,Arg4!,Arg5!,Arg6!,Arg7!,Arg8!,Arg9!,Arg10!] )
	{
	}
}
