/*
 * Request to create a state machine in a bucket and scope. It carries the display name, flags, ray
 * ids, description, transition limit, a map of numbered states, tags, an initial state, and an
 * initial data payload with its serializer. The response returns success, a message and the new
 * machine's Guid. All fields use string keys.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create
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
		[Key("Bucket")][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))] public String               Bucket {get;set;}
		[Key("Scope")]                                                                                              public GlowAppScope         Scope {get;set;}
		[Key("DisplayName")][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]public String               DisplayName {get;set;}
		[Key("Flags")]																																public AppStateMachineFlags   Flags {get;set;}
		/// <summary>
		/// ParentRayId is a nullable RayId, so a machine can be described with no parent, while
		/// RayId itself is a non-nullable value.
		/// </summary>
		[Key("ParentRayId")]                                                                                        public RayId?               ParentRayId {get;set;}
		[Key("RayId")]                                                                                              public RayId                RayId {get;set;}
		[Key("Description")]                                                                                        public string               Description {get;set;}
		[Key("MaxTransitionCount")]                                                                                 public int                  MaxTransitionCount {get;set;}
		/// <summary>
		/// FSMStates maps an int state number to a string, and InitFSMState below uses the same int
		/// type.
		/// </summary>
		[Key("FSMStates")]                                                                                          public Dictionary<int,string>   FSMStates { get; set; }
		[Key("Tags")]                                                                                               public Dictionary<string,string>   Tags { get; set; }
		[Key("InitFSMState")]                                                                                       public int                    InitFSMState {get;set;}
		/// <summary>
		/// InitRequestData is raw bytes, and InitDataSerializer travels beside it; this message
		/// does not interpret the bytes itself.
		/// </summary>
		[Key("InitRequestData")]                                                                             		public byte[]                 InitRequestData {get;set;}
		[Key("InitDataSerializer")]                                                                          		public AppDataSerializer      InitDataSerializer {get;set;}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		[Key("IsSuccess")]                                                                                           public Boolean                 IsSuccess {get;set;}
		[Key("Message")][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]  public String                  Message{get;set;}
		/// <summary>
		/// The Guid here has the same type as the machine id taken by GetFSM, ManageFsm,
		/// SetFsmState, SubmitResult and SubmitStatus.
		/// </summary>
		[Key("FSMId")]                                                                                               public Guid                    FSMId {get;set;}
	}
}
