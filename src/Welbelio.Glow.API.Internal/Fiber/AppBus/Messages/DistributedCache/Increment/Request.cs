/*
 * Asks to add ByValue to a distributed cache value, located by quantum space, cache name, key and
 * scope. Positional integer keys fix the wire layout.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Increment;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
	{
	[Key(0)]
	public long QuantumSpaceId { get; set; } = default;

	/// <summary>
	/// Interning makes repeated cache names and keys share one string instance after deserializing.
	/// </summary>
	[Key(1)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string CacheName { get; set; } = default;

	[Key(2)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string Key { get; set; } = default;

	/// <summary>
	/// Scope defaults to None when the sender leaves it unset.
	/// </summary>
	[Key(3)]
	public GlowAppScope Scope { get; set; } = GlowAppScope.None;

	[Key(4)]
	public long ByValue { get; set; } = default;
	}
