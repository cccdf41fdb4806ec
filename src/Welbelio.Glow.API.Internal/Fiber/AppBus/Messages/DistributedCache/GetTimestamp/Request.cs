/*
 * Asks for the timestamp of one cache entry within a quantum space. Integer keys make these array
 * positions, so they must not be renumbered.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamp;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
	{
	[Key(0)]
	public long QuantumSpaceId { get; set; } = default;

	[Key(1)]
	public long EntryId { get; set; } = default;
	}
