using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.SDK;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

/// <summary>
/// Abstract base class for FSM buckets. Each bucket is a named container for FSM machines
/// within a QuantumSpace. Buckets provide logical grouping and independent concurrency limits.
/// </summary>
public abstract class AppFSMBucket : IHasInt64Id
{
    /// <summary>
    /// Name max length
    /// </summary>
    public const int MaxLength_Name = 1024;
    /// <summary>
    /// Display name max length
    /// </summary>
    public const int MaxLength_DisplayName = 1024;
    /// <summary>
    /// Description max length
    /// </summary>
    public const int MaxLength_Description = 4096;

    /// <summary>The id</summary>
    [Key]
    [JsonIgnore]
    public long Id { get; set; }

    /// <summary>The name</summary>
    [MaxLength(AppFSMBucket.MaxLength_Name)]
    public string Name { get; set; }

    /// <summary>The name normalized</summary>
    [MaxLength(AppFSMBucket.MaxLength_Name)]
    public string NameNormalized { get; set; }

    /// <summary>The display name</summary>
    [MaxLength(AppFSMBucket.MaxLength_DisplayName)]
    public string? DisplayName { get; set; }

    /// <summary>The description</summary>
    [MaxLength(AppFSMBucket.MaxLength_Description)]
    public string? Description { get; set; }

    /// <summary>The quantum space id</summary>
    public long? QuantumSpaceId { get; set; }

    /// <summary>The service name</summary>
    public string? ServiceName { get; set; }

    /// <summary>The service name normalized</summary>
    [JsonIgnore]
    public string? ServiceNameNormalized { get; set; }

    /// <summary>The scope</summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public GlowAppScope Scope { get; set; }

    /// <summary>Whether enabled</summary>
    public bool IsEnabled { get; set; }

    /// <summary>Whether paused</summary>
    public bool IsPaused { get; set; }

    /// <summary>The jobs</summary>
    [NotMapped]
    public ICollection<AppJob> Jobs { get; set; }
}
