/*
 * Message announcing that domain names move from one quantum space to another, identified by
 * source and target ids.
 */
using Welbelio.Glow.SDK.Fiber;
using System.Collections.Generic;
namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class QuantumSpaceDomainTransferAnnouncement : FiberMsg
{
	[MessagePack.Key("FromQuantumSpaceId")]
	public required long FromQuantumSpaceId { get; set; }
	[MessagePack.Key("ToQuantumSpaceId")]
	public required long ToQuantumSpaceId { get; set; }
	/// <summary>
	/// A list, so order and duplicates are kept as sent; nothing here checks that the two ids
	/// differ.
	/// </summary>
	[MessagePack.Key("Domains")]
	public required List<string> Domains { get; set; }
}
