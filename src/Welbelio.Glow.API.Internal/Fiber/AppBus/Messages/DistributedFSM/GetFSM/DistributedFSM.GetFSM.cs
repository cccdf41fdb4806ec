/*
 * Request and response for reading one state machine by bucket, scope and Guid, optionally with
 * its data payloads. The response describes the machine as a whole: status enums, flags, ray ids,
 * transition limit, current and pending state ids, assignment and timing. It also lists one
 * StateInfo per recorded state. All keys are strings. Times travel as Int64 tick counts rather
 * than DateTime, and ray ids travel as plain strings, unlike the RayId type sent when creating a
 * machine.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM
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
		/// <summary>
		/// FsmId has the same Guid type as the FSMId returned by Create.
		/// </summary>
		[Key("FsmId")]                                                                                              public Guid                 FsmId {get;set;}
		// option to load or not data payload
		[Key("LoadDataPayload")]                                                                                    public Boolean              LoadDataPayload {get;set;}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class Response : FiberMsg
	{
		/// <summary>
		/// StateInfo describes one entry in States. It holds its own Int64 Id, the status enum, the
		/// int UserStateId, retry and failure counts, progress, timing, and the request and result
		/// bytes with their serializer.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MessagePackObject]
		public sealed class StateInfo
		{
			/// <summary>
			/// Id is Int64, the same type as CurrentStateId and SwitchingToStateId on the response
			/// and as the StateId carried by RequestJob, SubmitResult and SubmitStatus.
			/// </summary>
			[Key("Id")]                                                                                                                         public Int64                                   Id {get;set;}
			[Key("State")]                                                                                                                      public AppStateMachineStateStates              State {get;set;}
			/// <summary>
			/// UserStateId is an int state number, the same type as the FSMStates keys and
			/// InitFSMState in Create and as NewState in SetFsmState.
			/// </summary>
			[Key("UserStateId")]                                                                                                                public Int32                                   UserStateId {get;set;}
			[Key("CompleteFSM")]                                                                                                                public Boolean                                 CompleteFSM {get;set;}
			[Key("MaxRetries")]                                                                                                                 public Int32                                   MaxRetries {get;set;}
			/// <summary>
			/// An Int32 millisecond count, the same type as ExecutionTimeMilliseconds in
			/// SubmitResult.
			/// </summary>
			[Key("ExecutionTimeMS")]                                                                                                            public Int32                                   ExecutionTimeMS {get;set;}
			[Key("ParentRayId")]                                                                                                                public String                                  ParentRayId {get;set;}
			/// <summary>
			/// StatusPercentage and StatusMessage have the same types as ProgressPercentage and
			/// Status in SubmitStatus.
			/// </summary>
			[Key("StatusPercentage")]                                                                                                           public Int32                                   StatusPercentage {get;set;}
			[Key("StatusMessage")]                                                                                                              public String                                  StatusMessage {get;set;}
			[Key("Failures")]                                                                                                                   public Int32                                   Failures {get;set;}
			/// <summary>
			/// FailureMessage and FailureException are strings, so exception details arrive as
			/// text, as SubmitResult sends ErrorMessage and Exception.
			/// </summary>
			[Key("FailureMessage")]                                                                                                             public String                                  FailureMessage {get;set;}
			[Key("FailureException")]                                                                                                           public String                                  FailureException {get;set;}
			/// <summary>
			/// RequestData and ResultData are raw bytes, tagged by the Serializer field below.
			/// </summary>
			[Key("RequestData")]                                                                                                                public Byte[]                                  RequestData {get;set;}
			[Key("ResultData")]                                                                                                                 public Byte[]                                  ResultData {get;set;}
			[Key("Serializer")]                                                                                                           		public AppDataSerializer                       Serializer {get;set;}
			/// <summary>
			/// AddedAtTicks and CompletedAtTicks are Int64 ticks rather than DateTime, and
			/// CompletedAtTicks has no null form, so a value the sender leaves unset arrives as 0.
			/// </summary>
			[Key("AddedAtTicks")]                                                                                                               public Int64                                   AddedAtTicks {get;set;}
			[Key("CompletedAtTicks")]                                                                                                           public Int64                                   CompletedAtTicks {get;set;}
		}

		[Key("IsSuccess")]                                                                                                             public Boolean                                         IsSuccess {get;set;}
		/// <summary>
		/// Three separate enums describe the machine: State, Flags and ExecutionState.
		/// </summary>
		[Key("State")]                                                                                                                 public AppStateMachineStates                           State {get;set;}
		[Key("Flags")]                                                                                                                 public AppStateMachineFlags                            Flags {get;set;}
		[Key("ExecutionState")]                                                                                                        public AppStateMachineExecutionStates                  ExecutionState {get;set;}
		[Key("Description")]                                                                                                           public String                                          Description {get;set;}
		[Key("DeploymentId")]                                                                                                          public Int64                                           DeploymentId {get;set;}
		/// <summary>
		/// Ray ids come back as strings, unlike the RayId type sent in Create.
		/// </summary>
		[Key("ParentRayId")]                                                                                                           public String                                          ParentRayId {get;set;}
		[Key("RayId")]                                                                                                                 public String                                          RayId {get;set;}
		/// <summary>
		/// MaxTransitionCount has the same int type as in Create.
		/// </summary>
		[Key("MaxTransitionCount")]                                                                                                    public Int32                                           MaxTransitionCount {get;set;}
		/// <summary>
		/// Both ids are nullable Int64 and can be absent; when present they have the same type as
		/// StateInfo.Id.
		/// </summary>
		[Key("CurrentStateId")]	                                                                                                       public Nullable<Int64>                                 CurrentStateId {get;set;}
		[Key("SwitchingToStateId")]	                                                                                                   public Nullable<Int64>                                 SwitchingToStateId {get;set;}
		[Key("CompletionRequested")]                                                                                                   public Boolean                                         CompletionRequested {get;set;}
		[Key("HasFailedState")]                                                                                                        public Boolean                                         HasFailedState {get;set;}
		/// <summary>
		/// AssignedToEntity is a string, and AssignedAtTicks is a plain Int64.
		/// AssignmentTimeoutAtTicks, by contrast, is nullable and can be absent.
		/// </summary>
		[Key("AssignedToEntity")]                                                                                                      public String                                          AssignedToEntity {get;set;}
		[Key("AssignedAtTicks")]                                                                                                       public Int64                                           AssignedAtTicks {get;set;}
		[Key("AssignmentTimeoutAtTicks")]                                                                                              public Nullable<Int64>                                 AssignmentTimeoutAtTicks {get;set;}
		[Key("AddedAtTicks")]                                                                                                          public Int64                                           AddedAtTicks {get;set;}
		[Key("CompletedAtTicks")]                                                                                                      public Int64                                           CompletedAtTicks {get;set;}
		/// <summary>
		/// States carries the StateInfo entries described above, one per recorded state.
		/// </summary>
		[Key("States")]                                                                                                                public List<StateInfo>                                 States {get;set;}
	}
}
