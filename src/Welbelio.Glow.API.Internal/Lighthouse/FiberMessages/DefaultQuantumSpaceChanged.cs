/*
 * Message carrying the id of the quantum space that became the new default, serialized under the
 * string key shown.
 */
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;


[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class DefaultQuantumSpaceChanged : FiberMsg
{
	[MessagePack.Key("NewDefaultQuantumSpace")]
	public required long NewDefaultQuantumSpace {  get; set; }
}
