/*
 * Asks for entries of one named cache within a quantum space to be touched. Entries are picked by
 * numeric id, or by key under either the quantum-space scope or the service scope. Integer keys 0
 * to 4 fix the serialized field order.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Touch
{
    using System.Collections.Generic;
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
		[Key(0)] public long                     QuantumSpaceId                  { get; set; }
		[Key(1)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]public string                   CacheName                       { get; set; }

		/// <summary>
		/// These are declared as IEnumerable, so any collection type can be assigned before
		/// serialization.
		/// </summary>
		[Key(2)] public IEnumerable<long>        EntryIdsToTouch                 { get; set; }
		[Key(3)] public IEnumerable<string>      EntryKeysToTouch_QuantumSpaceScope { get; set; }
		[Key(4)] public IEnumerable<string>      EntryKeysToTouch_ServiceScope	 { get; set; }
	}
}
