/*
 * Request, sent as a FiberMsg, to restart the service named ServiceName in the given quantum
 * space. It carries no options beyond those two values.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart;


[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
	[MessagePack.Key("ServiceName")]
	public required string ServiceName { get; set; }
}
