/*
 * Request to move one state machine to a new user state number. It carries a set of old state
 * numbers, an optional retry limit, a completion flag, a parent ray id, and a data payload with
 * its serializer. The response returns success, a message, the user state it moved from and the
 * new Int64 state id. All keys are strings.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SetFsmState
{
	using System;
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
		[Key("Bucket")][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))] public String                 Bucket { get; set; }
		[Key("Scope")]                                                                                              public GlowAppScope           Scope { get; set; }
		[Key("FSMId")]                                                                                              public Guid                   FSMId { get; set; }
		/// <summary>
		/// OldStates is a HashSet, so each state number appears once, however many times it was
		/// added.
		/// </summary>
		[Key("OldStates")]                                                                                          public HashSet<Int32>         OldStates {get;set;}
		/// <summary>
		/// MaxRetries is nullable, so a request can leave it out, unlike the plain Int32 MaxRetries
		/// in GetFSM's StateInfo.
		/// </summary>
		[Key("MaxRetries")]                                                                                         public Nullable<Int32>        MaxRetries {get;set;}
		[Key("CompleteFSM")]                                                                                        public Boolean                CompleteFSM {get;set;}
		[Key("NewState")]                                                                                           public Int32                  NewState {get;set;}
		[Key("ParentRayId")]                                                                                        public String                 ParentRayId {get;set;}
		/// <summary>
		/// A plain bool, so a sender that omits it in the payload sends false.
		/// </summary>
		[Key("AllowSameStateTransition")]                                                                           public Boolean                AllowSameStateTransition {get;set;}
		/// <summary>
		/// Data carries raw bytes alongside DataSerializer, in the same way as InitRequestData in
		/// Create.
		/// </summary>
		[Key("Data")]                                                                                               public Byte[]                 Data {get;set;}
		[Key("DataSerializer")]                                                                                     public AppDataSerializer      DataSerializer {get;set;}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		[Key("IsSuccess")]                                                                                       public Boolean         IsSuccess {get;set;}
		[Key("Message")][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
                                                                                                                 public String          Message {get;set;}
		[Key("FromUserStateId")]                                                                                 public Int32           FromUserStateId {get;set;}
		/// <summary>
		/// NewStateId is Int64 while NewState in the request is Int32. The request names a user
		/// state number, and the response returns a state id of the same type as StateInfo.Id.
		/// </summary>
		[Key("NewStateId")]                                                                                      public Int64           NewStateId {get;set;}
	}
}
