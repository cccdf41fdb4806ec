/*
 * Replies to a removal. IsSuccess reports whether the request ran; Removed separately reports
 * whether an entry was deleted.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Remove;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
	{
	[Key(0)]
	public bool IsSuccess { get; set; } = default;

	/// <summary>
	/// The message string is interned here too.
	/// </summary>
	[Key(1)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string Message { get; set; } = default;

	[Key(2)]
	public bool Removed { get; set; } = default;
	}
