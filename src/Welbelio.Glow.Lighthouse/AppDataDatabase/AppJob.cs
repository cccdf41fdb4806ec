using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

/// <summary>
/// Abstract base class for jobs in the Glow system. Represents a unit of work that can be
/// queued, scheduled, and executed by distributed workers.
/// </summary>
public abstract class AppJob : IHasGUIDId
{
    /// <summary>
    /// Description max length
    /// </summary>
    public const int MaxLength_Description = 4096;

    /// <summary>
    /// StatusMessage max length
    /// </summary>
    public const int MaxLength_StatusMessage = 1024;

    /// <summary>
    /// FailureMessage max length
    /// </summary>
    public const int MaxLength_FailureMessage = 262144;

    /// <summary>
    /// CronExpression max length
    /// </summary>
    public const int MaxLength_CronExpression = 1024;

    /// <summary>
    /// Creates the tags array
    /// </summary>
    public abstract void CreateTagList();

    /// <summary>
    /// Gets the job tags enumeration
    /// </summary>
    /// <returns></returns>
    public abstract IEnumerable<AppJobTag> GetTags();
    /// <summary>
    /// Sets the job tags enumeration
    /// </summary>
    /// <param name="tags"></param>
    public abstract void SetTags(IEnumerable<AppJobTag> tags);
    /// <summary>
    /// Adds a job tag
    /// </summary>
    /// <param name="tag"></param>
    public abstract void AddTag(AppJobTag tag);

    /// <summary>
    /// Id
    /// </summary>
    [Key]
    [JsonIgnore]
    public Guid Id { get; set; }

    /// <summary>
    /// Queue ID this job belongs to
    /// </summary>
    public long QueueId { get; set; }

    /// <summary>
    /// The state
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppJobStates State { get; set; }

    /// <summary>
    /// The flags
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppJobDesc.eFlags Flags { get; set; }

    /// <summary>
    /// The type
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppJobTypes JobType { get; set; }

    /// <summary>
    /// The format
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppDataSerializer Serializer { get; set; }

    /// <summary>
    /// The timestamp
    /// </summary>
    [JsonIgnore]
    public long Timestamp { get; set; }

    /// <summary>
    /// The description
    /// </summary>
    [MaxLength(MaxLength_Description)]
    public string? Description { get; set; }

    /// <summary>
    /// The start data
    /// </summary>
    [MaxLength(1024 * 1024 * 16)]
    public byte[]? RequestData { get; set; }

    /// <summary>
    /// The start data size
    /// </summary>
    public int RequestDataLength { get; set; }

    /// <summary>
    /// The result
    /// </summary>
    [MaxLength(1024 * 1024 * 16)]
    public byte[]? ResultData { get; set; }

    /// <summary>
    /// DeploymentId
    /// </summary>
    public long DeploymentId { get; set; }

    /// <summary>
    /// The max retries
    /// </summary>
    public int MaxRetries { get; set; }

    /// <summary>
    /// The run count
    /// </summary>
    public int RunCount { get; set; }

    /// <summary>
    /// ExecutionTimeMS
    /// </summary>
    public int ExecutionTimeMS { get; set; }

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
    /// The source ray id
    /// </summary>
    [MaxLength(32)]
    public string? RayId { get; set; }

    /// <summary>
    /// The parent ray id
    /// </summary>
    [MaxLength(32)]
    public string? ParentRayId { get; set; }

    /// <summary>
    /// Cron expression for scheduled execution.
    /// </summary>
    [MaxLength(MaxLength_CronExpression)]
    public string? CronExpression { get; set; }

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
    /// Timestamp of the last heartbeat report (set by the worker). Null if no status reported yet.
    /// </summary>
    [JsonIgnore]
    public long? LastStatusUpdateAtTicks { get; set; }

    /// <summary>
    /// The queue
    /// </summary>
    [NotMapped]
    [JsonIgnore]
    public AppJobQueue Queue { get; set; }

    /// <summary>
    /// The tags collection
    /// </summary>
    [NotMapped]
    public IEnumerable<AppJobTag> Tags { get { return this.GetTags(); } set { this.SetTags(value); } }
}
