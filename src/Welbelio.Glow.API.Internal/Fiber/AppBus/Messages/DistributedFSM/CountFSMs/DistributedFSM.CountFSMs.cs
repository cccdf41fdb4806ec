/*
 * Request and response for counting state machines in one queue and scope. The count is narrowed
 * by a timestamp range, four status switches and key/value tag filters. Unlike the cache messages,
 * fields use string keys. The serialized map therefore carries each key name and field order does
 * not matter, but renaming a Key string breaks older payloads.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.CountFSMs
{
    using System;
	using System.Collections.Generic;
    using System.ComponentModel;
    using Welbelio.Glow.SDK;
    using Welbelio.Glow.SDK.Fiber;
    using SDK;

    using MessagePack;


	/*--------------------------------------------------------------------------------------------*/


	#region Request
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Request : FiberMsg
	{
		[Key("Queue")][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))] public String                				Queue {get;set;}
		[Key("Scope")]                                                                                              public GlowAppScope         				Scope {get;set;}

		/// <summary>
		/// Both bounds are nullable, so either end of the timestamp range can be left open.
		/// </summary>
		[Key("Filter_TimestampFrom")]                                                                               public Nullable<DateTime>					Filter_TimestampFrom {get;set;}
		[Key("Filter_TimestampTo")]                                                                                 public Nullable<DateTime>					Filter_TimestampTo {get;set;}
		/// <summary>
		/// These are plain booleans, so a switch that is absent from the payload deserializes as
		/// false.
		/// </summary>
		[Key("Filter_Completed")]                                                                                   public Boolean								Filter_Completed {get;set;}
		[Key("Filter_Running")]                                                                                     public Boolean								Filter_Running {get;set;}
		[Key("Filter_Faulted")]                                                                                     public Boolean								Filter_Faulted {get;set;}
		[Key("Filter_Canceled")]                                                                                    public Boolean								Filter_Canceled {get;set;}
		/// <summary>
		/// Each TagFilter pairs a tag Key with a Value, and the list can hold several pairs.
		/// </summary>
		[Key("Filter_Tags")]                                                                                        public List<TagFilter>						Filter_Tags {get;set;}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[MessagePackObject]
		public sealed class TagFilter : SafeType
		{
			[Key("Key")]																															public String Key {get;set;}
			[Key("Value")]																															public String Value {get;set;}
		}
	}
	#endregion

	#region Response
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		[Key("IsSuccess")]                                                                                           public Boolean     IsSuccess {get;set;}
		/// <summary>
		/// Count is Int64, so totals beyond the Int32 range still fit.
		/// </summary>
		[Key("Count")]                                                                                               public Int64       Count {get;set;}
	}
	#endregion
}
