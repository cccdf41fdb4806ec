/*
 * Reply describing one state machine in full: status fields, bucket, flags, scope, state, user
 * state names, tags, ray ids, assignment, raw payloads, timestamps, deployment id and a list of
 * per-state records. Both the response and StateInfo serialize as MessagePack maps keyed by the
 * Key strings, so those strings, not the property names, are what both sides must agree on.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]             public bool                      IsSuccess                  { get; set; } = false;
        [Key("IsPermissionDenied")]    public bool                      IsPermissionDenied         { get; set; } = false;
        [Key("Message")]               public string                    Message                    { get; set; } = null;

        [Key("BucketId")]              public long                      BucketId                   { get; set; } = 0;
        [Key("Flags")]                 public AppStateMachineFlags      Flags                      { get; set; } = AppStateMachineFlags.None;
        /// <summary>
        /// Description defaults to an empty string, not null, unlike RayId and the other optional
        /// strings below.
        /// </summary>
        [Key("Description")]           public string                    Description                { get; set; } = "";
        /// <summary>
        /// The limit is 1000 unless assigned after construction.
        /// </summary>
        [Key("MaxTransitionCount")]    public int                       MaxTransitionCount         { get; set; } = 1000;
        [Key("Scope")]                 public GlowAppScope              Scope                      { get; set; } = GlowAppScope.Project;
        /// <summary>
        /// State defaults to Running and Scope to Project, so a response built without filling them
        /// still holds a concrete value.
        /// </summary>
        [Key("State")]                 public AppStateMachineStates     State                      { get; set; } = AppStateMachineStates.Running;
        /// <summary>
        /// Both dictionaries start empty rather than null, so a response built in code can be
        /// enumerated without a null check. UserStates is keyed by int, the same type as
        /// StateInfo.UserStateId.
        /// </summary>
        [Key("UserStates")]            public Dictionary<int, string>   UserStates                 { get; set; } = new Dictionary<int, string>();
        [Key("Tags")]                  public Dictionary<string, string> Tags                      { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// RayId, ParentRayId and AssignedToEntity default to null, whereas StateInfo.ParentRayId
        /// defaults to an empty string.
        /// </summary>
        [Key("RayId")]                 public string                    RayId                      { get; set; } = null;
        [Key("ParentRayId")]           public string                    ParentRayId                { get; set; } = null;
        [Key("AssignedToEntity")]      public string                    AssignedToEntity           { get; set; } = null;
        [Key("AssignmentTimeoutAt")]   public DateTime?                 AssignmentTimeoutAt        { get; set; } = null;

        /// <summary>
        /// These are opaque byte payloads, null by default. Each StateInfo carries its own payload
        /// pair plus a Serializer field naming an AppDataSerializer, which defaults to Json.
        /// </summary>
        [Key("RequestData")]           public byte[]                    RequestData                { get; set; } = null;
        [Key("ResultData")]            public byte[]                    ResultData                 { get; set; } = null;

        /// <summary>
        /// AddedAt and EditAt default to DateTime.MinValue, and DeploymentId defaults to -1 rather
        /// than 0. StateInfo instead keeps raw tick counts as longs defaulting to 0.
        /// </summary>
        [Key("AddedAt")]               public DateTime                  AddedAt                    { get; set; } = DateTime.MinValue;
        [Key("EditAt")]                public DateTime                  EditAt                     { get; set; } = DateTime.MinValue;
        [Key("DeploymentId")]          public long                      DeploymentId               { get; set; } = -1;

        /// <summary>
        /// States is null by default, so check it before enumerating.
        /// </summary>
        [Key("States")]                public List<StateInfo>           States                     { get; set; } = null;

        /// <summary>
        /// Unlike the other nested descriptors in these messages, StateInfo does not derive from
        /// SafeType. It still uses the string-key map layout.
        /// </summary>
        [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
        public sealed class StateInfo
        {
            [Key("Id")]                 public long                             Id                              { get; set; } = -1;
            [Key("UserStateId")]        public int                              UserStateId                     { get; set; } = 0;
            [Key("State")]              public AppStateMachineStateStates       State                           { get; set; } = AppStateMachineStateStates.Pending;
            [Key("ParentRayId")]        public string                           ParentRayId                     { get; set; } = "";
            [Key("ExecutionTimeMS")]    public int                              ExecutionTimeMS                 { get; set; } = 0;
            [Key("StatusPercentage")]   public int                              StatusPercentage                { get; set; } = 0;
            [Key("StatusMessage")]      public string                           StatusMessage                   { get; set; } = "";
            /// <summary>
            /// Failures and MaxRetries are ints defaulting to 0, and the failure text fields
            /// default to empty strings rather than null.
            /// </summary>
            [Key("Failures")]           public int                              Failures                        { get; set; } = 0;
            [Key("FailureMessage")]     public string                           FailureMessage                  { get; set; } = "";
            [Key("FailureException")]   public string                           FailureException                { get; set; } = "";
            [Key("MaxRetries")]         public int                              MaxRetries                      { get; set; } = 0;
            [Key("Serializer")]         public AppDataSerializer                Serializer                      { get; set; } = AppDataSerializer.Json;
            [Key("RequestData")]        public byte[]                           RequestData                     { get; set; } = null;
            [Key("ResultData")]         public byte[]                           ResultData                      { get; set; } = null;
            [Key("AddedAtTicks")]       public long                             AddedAtTicks                    { get; set; } = 0;
            [Key("CompletedAtTicks")]   public long                             CompletedAtTicks                { get; set; } = 0;
        }

    }
}
