using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "TimelineEvents"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class TimelineEvent
{
    [Key]
    public long Id { get; set; }
    [MaxLength(4096)]
    public string? ActionContext { get; set; }
    [MaxLength(4096)]
    public string? Context { get; set; }
    public long? DeploymentId { get; set; }
    public long? HologramId { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages Message { get; set; }
    public long? QuantumSpaceId { get; set; }
    public System.DateTime Timestamp { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventType Type { get; set; }
    public long? UserId { get; set; }
    [MaxLength(4096)]
    public string? Values { get; set; }

    public Hologram? Hologram { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public User? User { get; set; }
    public string? ChangeSet { get; set; }
}
