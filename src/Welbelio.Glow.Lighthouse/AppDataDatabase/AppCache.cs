/*
 * Abstract row type for a named cache: an Id, a name, an optional description, an optional space
 * id, a scope, and a service name kept in two forms (as entered and normalized). Each text column
 * is capped by the constants declared here. Entries link to a cache through their CacheId, but the
 * Entries collection below is left out of the model.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public abstract class AppCache : IHasInt64Id
{
    // Table constants
    public const int MaxLength_Name = 1024;
    public const int MaxLength_Description = 4096;
    /// <summary>
    /// ServiceName and ServiceNameNormalized both use this one cap, so changing it resizes both.
    /// </summary>
    public const int MaxLength_ServiceName = 1024;


    [Key, System.Text.Json.Serialization.JsonIgnore]
    public long Id { get; set; }

    [MaxLength(MaxLength_Name)]
    public string Name { get; set; } = null!;
    [MaxLength(MaxLength_Description)]
    public string? Description { get; set; }
    public long? QuantumSpaceId { get; set; }

    [MaxLength(MaxLength_ServiceName)]
    public string? ServiceName { get; set; }
    /// <summary>
    /// Excluded from JSON, so serialized caches show only the ServiceName form.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore, MaxLength(MaxLength_ServiceName)]
    public string? ServiceNameNormalized { get; set; }
    [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
    public GlowAppScope Scope { get; set; }

    #region Navigation Properties
    /// <summary>
    /// NotMapped keeps EF Core from treating this as a relationship, so it stays null unless code
    /// assigns it.
    /// </summary>
    [NotMapped]
    public ICollection<AppCacheEntry>? Entries { get; set; }
    #endregion //Navigation Properties
}
