/*
 * Replies to an invalidation with success, a message, and a Deleted count as a long.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.InvalidationEvent;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
	{
	[Key(0)]
	public bool IsSuccess { get; set; } = default;

	[Key(1)]
	public string Message { get; set; } = default;

	[Key(2)]
	public long Deleted { get; set; } = default;
	}
