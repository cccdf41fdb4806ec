/*
 * Message naming the entities whose suspension state changed. The set holds each entity string
 * once and carries no new state, only which entities are affected.
 */
using Welbelio.Glow.SDK.Fiber;
using System.Collections.Generic;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class EntitySuspensionUpdateAnnouncement : FiberMsg
{
	[MessagePack.Key("AffectedEntities")]
	public required HashSet<string> AffectedEntities { get; set; }
}
