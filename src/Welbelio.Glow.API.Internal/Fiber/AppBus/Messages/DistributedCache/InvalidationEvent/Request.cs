/*
 * Announces that cache entries changed, giving the quantum space, cache name, scope, and either
 * one Key with NewTimestamp or a Keys list pairing each key with its timestamp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.InvalidationEvent;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
	{
	/// <summary>
	/// Defines only None, so Flags carries no options for now.
	/// </summary>
	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
		{
		None = 0,
		}

	/// <summary>
	/// A struct that pairs an interned key with the new timestamp for that key.
	/// </summary>
	[MessagePackObject(keyAsPropertyName: false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct KeyTimestampTuple
		{
		[Key(0)]
		[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
		public string Key { get; set; }

		[Key(1)]
		public long NewTimestamp { get; set; }
		}

	[Key(0)]
	public long QuantumSpaceId { get; set; } = default;

	[Key(1)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string CacheName { get; set; } = default;

	[Key(2)]
	[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public string Key { get; set; } = default;

	/// <summary>
	/// Keys defaults to null, so a sender using only the single Key must not expect an empty list
	/// here.
	/// </summary>
	[Key(3)]
	public List<KeyTimestampTuple> Keys { get; set; } = default;

	[Key(4)]
	public eFlags Flags { get; set; } = default;

	[Key(5)]
	public GlowAppScope Scope { get; set; } = GlowAppScope.None;

	/// <summary>
	/// Key 6 is unused, so in the array layout position 6 is written as nil and NewTimestamp takes
	/// position 7.
	/// </summary>
	[Key(7)]
	public long NewTimestamp { get; set; } = default;
	}
