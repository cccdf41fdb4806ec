using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

/// <summary>
/// Abstract base class for FSM machine tags.
/// </summary>
[PrimaryKey(nameof(FSMId), nameof(TagId))]
public abstract class AppFSMMachineTag
{
    /// <summary>
    /// Value max length
    /// </summary>
    public const int MaxLenth_Value = 16384;

    /// <summary>
    /// FSMId
    /// </summary>
    public Guid FSMId { get; set; }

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
    /// The FSM
    /// </summary>
    [NotMapped]
    public AppFSMMachine FSM { get; set; }
}
