using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

/// <summary>
/// Abstract base class for FSM machine states. Represents any state that a FSM machine can be in.
/// </summary>
public abstract class AppFSMMachineState : IHasInt64Id
{
    /// <summary>
    /// StatusMessage max length
    /// </summary>
    public const int MaxLength_StatusMessage = 1024;

    /// <summary>
    /// FailureMessage max length
    /// </summary>
    public const int MaxLength_FailureMessage = 262144;

    #region GetSet Methods

    /// <summary>
    /// Get the FSM
    /// </summary>
    public abstract AppFSMMachine GetFSM();
    /// <summary>
    /// Set the FSM (abstract method)
    /// </summary>
    public abstract void SetFSM(AppFSMMachine state);

    #endregion

    /// <summary>
    /// Id
    /// </summary>
    [Key]
    [JsonIgnore]
    public long Id { get; set; }

    /// <summary>
    /// The fsm id
    /// </summary>
    public Guid FSMId { get; set; }

    /// <summary>
    /// The state
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppStateMachineStateStates State { get; set; }

    /// <summary>
    /// The user state id
    /// </summary>
    public int UserStateId { get; set; }

    /// <summary>
    /// The complete fsm
    /// </summary>
    public bool CompleteFSM { get; set; }

    /// <summary>
    /// The max retries
    /// </summary>
    public int MaxRetries { get; set; }

    /// <summary>
    /// The execution time m s
    /// </summary>
    public int ExecutionTimeMS { get; set; }

    /// <summary>
    /// The parent ray id
    /// </summary>
    [MaxLength(32)]
    public string? ParentRayId { get; set; }

    /// <summary>
    /// The status percentage
    /// </summary>
    public int StatusPercentage { get; set; }

    /// <summary>
    /// The status message
    /// </summary>
    [MaxLength(MaxLength_StatusMessage)]
    public string? StatusMessage { get; set; }

    /// <summary>
    /// The failures
    /// </summary>
    public int Failures { get; set; }

    /// <summary>
    /// The failure message
    /// </summary>
    [MaxLength(MaxLength_FailureMessage)]
    public string? FailureMessage { get; set; }

    /// <summary>
    /// The failure exception
    /// </summary>
    [MaxLength(MaxLength_FailureMessage)]
    public string? FailureException { get; set; }

    /// <summary>
    /// The start data
    /// </summary>
    [MaxLength(1024 * 1024 * 16)]
    public byte[]? RequestData { get; set; }

    /// <summary>
    /// The result
    /// </summary>
    [MaxLength(1024 * 1024 * 16)]
    public byte[]? ResultData { get; set; }

    /// <summary>
    /// The serializer
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppDataSerializer Serializer { get; set; }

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
    /// The FSM
    /// </summary>
    [NotMapped]
    [JsonIgnore]
    public AppFSMMachine FSM { get { return this.GetFSM(); } set { this.SetFSM(value); } }
}
