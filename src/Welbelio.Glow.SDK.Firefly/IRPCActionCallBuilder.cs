using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Call to a single service instance whose result is TResp. Returned by the Call overloads; the
/// options come from IActionCallBuilder&lt;TResp&gt;.
/// </summary>
public interface IRPCActionCallBuilder<TResp> : IActionCallBuilder<TResp>
{
}

/// <summary>
/// Call to a single service instance to an action that returns nothing.
/// </summary>
public interface IRPCActionCallBuilder : IRPCActionCallBuilder<object>
{
}

/// <summary>
/// Call sent to every instance of the service; the result holds one TResp per instance that
/// answered.
/// </summary>
public interface IBroadcastActionCallBuilder<TResp> : IActionCallBuilder<IEnumerable<TResp>>
{
}

/// <summary>
/// Broadcast call to an action that returns nothing.
/// </summary>
public interface IBroadcastActionCallBuilder : IBroadcastActionCallBuilder<object>
{
}

/// <summary>
/// One-way message; awaiting it gives only whether the message was sent.
/// </summary>
public interface IMessageActionBuilder : IActionCallBuilder<bool>
{
}

/// <summary>
/// Arguments of a call built by the Call/BroadcastCall/Message builders. The three arrays run in
/// parallel by position; Keys may be null, then the host names the entries by position.
/// </summary>
internal sealed class AnonymousApiMsg
{
    public string[]? Keys;
    public Type[]? Types;
    public object[]? Values;
}
