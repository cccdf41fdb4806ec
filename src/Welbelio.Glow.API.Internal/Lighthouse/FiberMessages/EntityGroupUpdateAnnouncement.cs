/*
 * Message announcing an entity group update: which quantum space ids were removed, whether any
 * were added, and which entity names are affected. The HashSets hold each id and name once.
 */
using Welbelio.Glow.SDK.Fiber;
using System.Collections.Generic;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class EntityGroupUpdateAnnouncement : FiberMsg
{
	[MessagePack.Key("RemovedQuantumSpaces")]
	public required HashSet<long> RemovedQuantumSpaces { get; set; }
	/// <summary>
	/// Only a flag: added spaces are not listed, so a receiver learns that additions happened but
	/// not which.
	/// </summary>
	[MessagePack.Key("QuantumSpacesAdded")]
	public required bool QuantumSpacesAdded { get; set; }
	[MessagePack.Key("AffectedEntities")]
	public required HashSet<string> AffectedEntities { get; set; }
}
