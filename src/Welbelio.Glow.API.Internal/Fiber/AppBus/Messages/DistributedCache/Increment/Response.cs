/*
 * Replies to the increment request with only a success flag and a message. The message defaults to
 * null.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Increment;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
	{
	[Key(0)]
	public bool IsSuccess { get; set; } = default;

	[Key(1)]
	public string Message { get; set; } = default;
	}
