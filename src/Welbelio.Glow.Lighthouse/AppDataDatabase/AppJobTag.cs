using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

/// <summary>
/// Abstract base class for job tags. Associates a queue tag and its value with a job.
/// </summary>
[PrimaryKey(nameof(JobId), nameof(TagId))]
public abstract class AppJobTag
{
    /// <summary>
    /// Value max length
    /// </summary>
    public const int MaxLenth_Value = 16384;

    /// <summary>
    /// JobId
    /// </summary>
    public Guid JobId { get; set; }

    /// <summary>
    /// TagId
    /// </summary>
    public long TagId { get; set; }

    /// <summary>
    /// Value
    /// </summary>
    [MaxLength(MaxLenth_Value)]
    public string? Value { get; set; }

    /// <summary>
    /// The tag
    /// </summary>
    [NotMapped]
    public AppJobQueueTag Tag { get; set; }

    /// <summary>
    /// The job
    /// </summary>
    [NotMapped]
    public AppJob Job { get; set; }
}
