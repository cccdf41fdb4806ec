using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

/// <summary>
/// Abstract base class for tags. Tags provide a flexible way to categorize and filter job queues.
/// </summary>
public abstract class AppJobQueueTag : IHasInt64Id
{
    /// <summary>
    /// Name max length
    /// </summary>
    public const int MaxLength_Name = 16384;

    /// <summary>
    /// Id
    /// </summary>
    [Key]
    [JsonIgnore]
    public long Id { get; set; }

    /// <summary>
    /// QueueId
    /// </summary>
    public long QueueId { get; set; }

    /// <summary>
    /// Name
    /// </summary>
    [MaxLength(MaxLength_Name)]
    public string Name { get; set; }

    /// <summary>
    /// NameNormalized
    /// </summary>
    [MaxLength(MaxLength_Name)]
    public string NameNormalized { get; set; }

    /// <summary>
    /// Usages
    /// </summary>
    [NotMapped]
    public ICollection<AppJobTag> Usages { get; set; }
}
