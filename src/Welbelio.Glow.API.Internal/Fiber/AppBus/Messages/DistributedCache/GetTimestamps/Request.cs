/*
 * Asks for the timestamps of many entries of one quantum space at once. EntryIds defaults to null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamps;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
	{
	[Key(0)]
	public long QuantumSpaceId { get; set; } = default;

	[Key(1)]
	public List<long> EntryIds { get; set; } = default;
	}
