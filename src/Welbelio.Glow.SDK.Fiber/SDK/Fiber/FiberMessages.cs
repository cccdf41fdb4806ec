using MessagePack;

namespace Welbelio.Glow.SDK.Fiber;

// Low-level generic messages of the Fiber buses (listed first in FiberProtocol.Types).

/// <summary>
/// Handler result telling the bus to drop the message without a reply.
/// </summary>
[MessagePackObject]
public sealed class FiberMsgReject : FiberMsg
{
}

/// <summary>
/// Handler result telling the bus to requeue the message; FiberMsg.RequeueMsg is the shared
/// instance.
/// </summary>
[MessagePackObject]
public sealed class FiberMsgRequeue : FiberMsg
{
}

/// <summary>
/// Error reply of a handler; Message says what went wrong.
/// </summary>
[MessagePackObject]
public class FiberErrorMsg : FiberMsg
{
  [Key(0)]
  public string Message { get; set; }
}

/// <summary>
/// Error reply for a target (operation, module) that could not be found.
/// </summary>
[MessagePackObject]
public sealed class FiberNotFoundErrorMsg : FiberErrorMsg
{
}

/// <summary>
/// Plain reply that carries no data.
/// </summary>
[MessagePackObject]
public sealed class FiberGenericResponse : FiberMsg
{
}

/// <summary>
/// Wrapper asking the fiber to send Message packed with MessagePack; the wrapper itself is not
/// sent, the receiver gets Message's own type.
/// </summary>
[MessagePackObject]
public sealed class FiberMsgpack : FiberMsg
{
  [Key(0)]
  public FiberMsg Message { get; set; }
}

/// <summary>
/// Wrapper asking the fiber to send Message tagged as JSON; the wrapper itself is not sent, the
/// receiver gets Message's own type.
/// </summary>
[MessagePackObject]
public sealed class FiberMsgPackedWithJson : FiberMsg
{
  [Key(0)]
  public FiberMsg Message { get; set; }
}

/// <summary>
/// Message exchanged by component fibers (IComponentFiber) of the Firefly SDK.
/// </summary>
[MessagePackObject]
public class FiberEncapsulatedMsg : FiberMsg
{
}
