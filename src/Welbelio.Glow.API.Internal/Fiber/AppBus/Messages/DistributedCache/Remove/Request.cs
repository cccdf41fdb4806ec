/*
 * Asks to remove one entry, given by quantum space, cache name, key and scope. Names are interned
 * on deserialization.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Remove;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
	{
	[Key(0)]
	public long QuantumSpaceId { get; set; } = default;

	[Key(1)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string CacheName { get; set; } = default;

	[Key(2)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string Key { get; set; } = default;

	[Key(3)]
	public GlowAppScope Scope { get; set; } = GlowAppScope.None;
	}
