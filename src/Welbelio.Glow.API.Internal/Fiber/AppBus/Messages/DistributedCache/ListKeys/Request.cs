/*
 * Asks for one page of key names from a cache, located by quantum space, cache name and scope.
 * StartId and Count set where the page starts and how long it is.
 */
using System;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.ListKeys;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
	{
	/// <summary>
	/// Only None is defined, so Flags sets no options.
	/// </summary>
	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
		{
		None = 0,
		}

	[Key(0)]
	public long QuantumSpaceId { get; set; } = default;

	[Key(1)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string CacheName { get; set; } = default;

	[Key(2)]
	public eFlags Flags { get; set; } = default;

	[Key(3)]
	public GlowAppScope Scope { get; set; } = GlowAppScope.None;

	[Key(4)]
	public long StartId { get; set; } = default;

	/// <summary>
	/// Count is an int that defaults to 0, so the sender has to set it.
	/// </summary>
	[Key(5)]
	public int Count { get; set; } = default;
	}
