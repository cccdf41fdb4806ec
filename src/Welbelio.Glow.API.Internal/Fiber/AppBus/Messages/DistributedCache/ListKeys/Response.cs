/*
 * Returns a page of keys with a success flag and a message. NextId is the id that goes with the
 * next page.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.ListKeys;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
	{
	[Key(0)]
	public bool IsSuccess { get; set; } = default;

	[Key(1)]
	public string Message { get; set; } = default;

	[Key(2)]
	public List<string> Keys { get; set; } = default;

	/// <summary>
	/// NextId is a long that defaults to 0 when the responder leaves it unset.
	/// </summary>
	[Key(3)]
	public long NextId { get; set; } = default;
	}
