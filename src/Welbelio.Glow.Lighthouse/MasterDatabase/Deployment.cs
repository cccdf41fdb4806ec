using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Deployments"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Deployment
{
    [Key]
    public long Id { get; set; }
    [MaxLength(512)]
    public string? Description { get; set; }
    [MaxLength(512)]
    public string? EnvironmentName { get; set; }
    public long HologramId { get; set; }
    public long QuantumSpaceId { get; set; }
    public int QuantumSpaceType { get; set; }
    public System.DateTime Timestamp { get; set; }

    public Hologram? Hologram { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public ulong DeploymentVersion { get; set; }
}
