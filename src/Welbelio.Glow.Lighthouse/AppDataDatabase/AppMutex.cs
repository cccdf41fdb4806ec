using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex;
using Welbelio.Glow.SDK;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

/// <summary>
/// Database entity for a distributed mutex row.
/// </summary>
public sealed class AppMutex : IHasInt64Id
{
    /// <summary>
    /// Maximum length of a mutex name
    /// </summary>
    public const int MaxLength_Name = 1024;
    /// <summary>
    /// Maximum length of a mutex description
    /// </summary>
    public const int MaxLength_Description = 8192;
    /// <summary>
    /// Maximum length of an entity id
    /// </summary>
    public const int MaxLength_EntityId = 512;
    /// <summary>
    /// Maximum length of a service name
    /// </summary>
    public const int MaxLength_ServiceName = 1024;

    /// <summary>
    /// The local scoped id
    /// </summary>
    [Key]
    [JsonIgnore]
    public long Id { get; set; }
    /// <summary>
    /// The name
    /// </summary>
    [MaxLength(AppMutex.MaxLength_Name)]
    public string Name { get; set; }
    /// <summary>
    /// Description for this mutex
    /// </summary>
    [MaxLength(AppMutex.MaxLength_Description)]
    public string? Description { get; set; }
    /// <summary>
    /// The quantum space id
    /// </summary>
    public long QuantumSpaceId { get; set; }
    /// <summary>
    /// The service name
    /// </summary>
    [MaxLength(AppMutex.MaxLength_ServiceName)]
    public string? ServiceName { get; set; }
    /// <summary>
    /// Normalized service name
    /// </summary>
    [MaxLength(AppMutex.MaxLength_ServiceName)]
    [JsonIgnore]
    public string? ServiceNameNormalized { get; set; }
    /// <summary>
    /// Last refresh time in ticks
    /// </summary>
    public long Timestamp { get; set; }
    /// <summary>
    /// Service visibility scope
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public GlowAppScope Scope { get; set; }
    /// <summary>
    /// Entity Id for this mutex
    /// </summary>
    [MaxLength(AppMutex.MaxLength_EntityId)]
    public string EntityId { get; set; }
    /// <summary>
    /// The app code that owns this mutex
    /// </summary>
    public int OwnerCode { get; set; }
    /// <summary>
    /// Absolute expiration timestamp in ticks
    /// </summary>
    public long AbsoluteExpirationAt { get; set; }
}
