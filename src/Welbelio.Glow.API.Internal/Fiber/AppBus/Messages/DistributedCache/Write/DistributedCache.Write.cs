/*
 * Carries a complete CacheEntry to be written into a named cache of a quantum space. The reply
 * returns success, a message, an invalidation flag, and an id and timestamp.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Write
{
    using System;
    using System.ComponentModel;
    using Welbelio.Glow.SDK;
    using Welbelio.Glow.SDK.Fiber;
    using SDK;

    using MessagePack;


	/*--------------------------------------------------------------------------------------------*/


	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Request : FiberMsg
	{
		[Key(0)] public long          QuantumSpaceId   { get; set; }
		[Key(1)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))] public string        CacheName        { get; set; }
		/// <summary>
		/// The whole CacheEntry is nested under key 2, including its value slots, tags and expiry
		/// times.
		/// </summary>
		[Key(2)] public CacheEntry    Entry            { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		[Key(0)] public bool          IsSuccess        { get; set; }
		[Key(1)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))] public String        Message          { get; set; }
		[Key(2)] public bool          MustInvalidate   { get; set; }
		/// <summary>
		/// Id and Timestamp have the same types as CacheEntry.Id and CacheEntry.Timestamp.
		/// </summary>
		[Key(3)] public long          Id               { get; set; }
		[Key(4)] public long          Timestamp        { get; set; }
	}
}
