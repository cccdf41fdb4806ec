using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

/// <summary>
/// Abstract base class for FSM machines. Defines the structure and state management
/// of a finite state machine including states, tags, and execution logic.
/// </summary>
public abstract class AppFSMMachine : IHasGUIDId
{

    /// <summary>
    /// Description max length
    /// </summary>
    public const int MaxLength_Description = 4096;

    /// <summary>
    /// UserStatesJson max length
    /// </summary>
    public const int MaxLength_UserStatesJson = 2048;

    #region GetSet Methods

    /// <summary>
    /// Get the current state of the FSM (abstract method)
    /// </summary>
    /// <returns></returns>
    public abstract AppFSMMachineState GetCurrentState();
    /// <summary>
    /// Set the current state of the FSM (abstract method)
    /// </summary>
    /// <param name="state"></param>
    public abstract void SetCurrentState(AppFSMMachineState state);

    /// <summary>
    /// Get the switching to state
    /// </summary>
    /// <returns></returns>
    public abstract AppFSMMachineState GetSwitchingToState();
    /// <summary>
    /// Set the switching to state (abstract method)
    /// </summary>
    /// <param name="state"></param>
    public abstract void SetSwitchingToState(AppFSMMachineState state);

    /// <summary>
    /// Gets the FSM states enumeration
    /// </summary>
    /// <returns></returns>
    public abstract IEnumerable<AppFSMMachineState> GetStates();
    /// <summary>
    /// Sets the FSM states enumeration
    /// </summary>
    /// <param name="states"></param>
    public abstract void SetStates(IEnumerable<AppFSMMachineState> states);

    /// <summary>
    /// Creates the tags array
    /// </summary>
    public abstract void CreateTagList();

    /// <summary>
    /// Gets the job tags enumeration
    /// </summary>
    /// <returns></returns>
    public abstract IEnumerable<AppFSMMachineTag> GetTags();
    /// <summary>
    /// Sets the job tags enumeration
    /// </summary>
    /// <param name="tags"></param>
    public abstract void SetTags(IEnumerable<AppFSMMachineTag> tags);
    /// <summary>
    /// Adds a job tag
    /// </summary>
    /// <param name="tag"></param>
    public abstract void AddTag(AppFSMMachineTag tag);

    #endregion

    /// <summary>
    /// Id
    /// </summary>
    [Key]
    [JsonIgnore]
    public Guid Id { get; set; }

    /// <summary>
    /// Bucket ID this machine belongs to
    /// </summary>
    public long BucketId { get; set; }

    /// <summary>
    /// The state
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppStateMachineStates State { get; set; }

    /// <summary>
    /// The flags
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppStateMachineFlags Flags { get; set; }

    /// <summary>
    /// The execution state
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppStateMachineExecutionStates ExecutionState { get; set; }

    /// <summary>
    /// The description
    /// </summary>
    [MaxLength(MaxLength_Description)]
    public string? Description { get; set; }

    /// <summary>
    /// The deployment id
    /// </summary>
    public long DeploymentId { get; set; }

    /// <summary>
    /// The parent ray id
    /// </summary>
    [MaxLength(32)]
    public string? ParentRayId { get; set; }

    /// <summary>
    /// The ray id
    /// </summary>
    [MaxLength(32)]
    public string RayId { get; set; }

    /// <summary>
    /// JSON-serialized FSM-level state data
    /// </summary>
    [MaxLength(MaxLength_UserStatesJson)]
    public string? UserStatesJson { get; set; }

    /// <summary>
    /// The max transition count
    /// </summary>
    public int MaxTransitionCount { get; set; }

    /// <summary>
    /// The current state id
    /// </summary>
    public long? CurrentStateId { get; set; }

    /// <summary>
    /// The switching to state id
    /// </summary>
    public long? SwitchingToStateId { get; set; }

    /// <summary>
    /// The pending state ids
    /// </summary>
    public long[]? PendingStateIds { get; set; }

    /// <summary>
    /// The complete fsm
    /// </summary>
    public bool FSMCompletionRequested { get; set; }

    /// <summary>
    /// The has failed state
    /// </summary>
    public bool HasFailedState { get; set; }

    /// <summary>
    /// The timestamp
    /// </summary>
    [JsonIgnore]
    public long Timestamp { get; set; }

    /// <summary>
    /// Mutex owner identifier. Null when unassigned.
    /// </summary>
    [MaxLength(256)]
    public string? AssignedToEntity { get; set; }

    /// <summary>
    /// Tick count when assigned to an owner. 0 while unassigned.
    /// </summary>
    [JsonIgnore]
    public long AssignedAtTicks { get; set; }

    /// <summary>
    /// Tick count after which the lease expires. Null = no expiry (infinite).
    /// </summary>
    [JsonIgnore]
    public long? AssignmentTimeoutAtTicks { get; set; }

    /// <summary>
    /// The datetime
    /// </summary>
    [JsonIgnore]
    public long AddedAtTicks { get; set; }

    /// <summary>
    /// The completed at
    /// </summary>
    [JsonIgnore]
    public long CompletedAtTicks { get; set; }

    /// <summary>
    /// The datetime
    /// </summary>
    [JsonIgnore]
    public long EditAtTicks { get; set; }

    /// <summary>
    /// Timestamp of the last heartbeat report (set by the consumer). Null if no status reported yet.
    /// </summary>
    [JsonIgnore]
    public DateTime? LastStatusUpdateAt { get; set; }

    /// <summary>
    /// The bucket
    /// </summary>
    [NotMapped]
    [JsonIgnore]
    public AppFSMBucket Bucket { get; set; }

    /// <summary>
    /// The current state
    /// </summary>
    [NotMapped]
    [JsonIgnore]
    public AppFSMMachineState CurrentState { get { return this.GetCurrentState(); } set { this.SetCurrentState(value); } }

    /// <summary>
    /// The switching to state
    /// </summary>
    [NotMapped]
    [JsonIgnore]
    public AppFSMMachineState SwitchingToState { get { return this.GetSwitchingToState(); } set { this.SetSwitchingToState(value); } }

    /// <summary>
    /// The states collection
    /// </summary>
    [NotMapped]
    public IEnumerable<AppFSMMachineState> States { get { return this.GetStates(); } set { this.SetStates(value); } }

    /// <summary>
    /// The tags collection
    /// </summary>
    [NotMapped]
    public IEnumerable<AppFSMMachineTag> Tags { get { return this.GetTags(); } set { this.SetTags(value); } }

}
