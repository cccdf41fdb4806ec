using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse.LoggingDatabase;

/// <summary>
/// Shared descriptor that log entries reference by MetadataId. Each text column is capped at 512.
/// </summary>
public class LogEntryMetadata
{
    [Key, System.Text.Json.Serialization.JsonIgnore]
    public int Id { get; set; }

    [MaxLength(512)]
    public string? ServiceName { get; set; }
    [MaxLength(512)]
    public string? ModuleName { get; set; }
    [MaxLength(512)]
    public string? ActionName { get; set; }
    /// <summary>
    /// EntityType and EntityId default to an empty string rather than null. The three names above
    /// are null for logs without a service, module or action.
    /// </summary>
    [MaxLength(512)]
    public string EntityType { get; set; } = string.Empty;
    [MaxLength(512)]
    public string EntityId { get; set; } = string.Empty;

    public bool IsOrphan { get; set; }
    public long OrphanLogsCuttoffTicks { get; set; }
}
