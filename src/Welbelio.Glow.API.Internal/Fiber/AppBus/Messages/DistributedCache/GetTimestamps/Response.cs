/*
 * Replies to the batch timestamp request with one pair per entry: the entry id, then its
 * last-modified timestamp.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamps;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
	{
	[Key(0)]
	public bool IsSuccess { get; set; } = default;

	[Key(1)]
	public string Message { get; set; } = default;

	/// <summary>
	/// Tuple element names are not serialized. Only the order counts: entry id first, timestamp
	/// second.
	/// </summary>
	[Key(2)]
	public List<(long entryId, long lastModifiedTimestamp)> Timestamps { get; set; } = default;
	}
