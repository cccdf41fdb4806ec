/*
 * Sends a message through the module's send delegate and returns its bool outcome without awaiting
 * it here. The broadcast flag comes from the subclass constructor, not a fixed value.
 */
using Polly;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;

[HideApiDocumentation]
public abstract class MessageActionBuilderBase : ActionCallBuilderBase<bool>, IMessageActionBuilder
{
	private readonly FireflyModule.SendMessageDelegate CallHandlerCB;

	internal MessageActionBuilderBase(FireflyModule.SendMessageDelegate CallHandlerCB, string OperationID, MethodInfo Action, bool IsBroadcast, string[]? ArgumentNames, Type[]? ArgumentTypes, object[]? ArgumentValues) :
		base(OperationID, Action, IsBroadcast, ArgumentNames, ArgumentTypes, ArgumentValues)
	{
		this.CallHandlerCB = CallHandlerCB;
	}

	public override Task<bool> InvokeAsync()
	{
		var msg = new AnonymousApiMsg()
		{
			Keys = ArgumentNames,
			Types = ArgumentTypes,
			Values = ArgumentValues
		};
		// Only headers and service tags reach the delegate among the fluent options; timeout,
		// cancellation, cache, progress, remote-exception and policy settings are stored but not
		// passed here.
		return (CallHandlerCB ?? throw new Exception("Invalid CallHandlerCB")).Invoke(Action ?? throw new InvalidOperationException("Action cannot be null"), OperationId, msg, IsBroadcast, _Headers, _ServiceTags);
	}
}
