/*
 * Asks to read one cache entry, located by quantum space, interned cache name and key, and scope.
 * Flags can be combined, since the enum is marked Flags.
 */
using System;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Read;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
	{
	/// <summary>
	/// Touch is bit 0. None (0) reads with no extra option.
	/// </summary>
	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
		{
		None		= 0,
		Touch		= 1 << 0,
		}

	[Key(0)]
	public long QuantumSpaceId { get; set; } = default;

	[Key(1)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string CacheName { get; set; } = default;

	[Key(2)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string Key { get; set; } = default;

	[Key(3)]
	public eFlags Flags { get; set; } = default;

	/// <summary>
	/// Scope defaults to None unless the sender sets it.
	/// </summary>
	[Key(4)]
	public GlowAppScope Scope { get; set; } = GlowAppScope.None;
	}
