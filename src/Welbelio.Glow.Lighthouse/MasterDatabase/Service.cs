using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Services"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Service
{
    [Key]
    public long Id { get; set; }
    public string? AppSettings { get; set; }
    [MaxLength(1024)]
    public string? AssemblyFileName { get; set; }
    public bool HasDefaultModule { get; set; }
    public long HologramId { get; set; }
    [MaxLength(1024)]
    public string? Name { get; set; }
    public int ServiceHost { get; set; }

    public Hologram? Hologram { get; set; }
    public ICollection<ServiceConfiguration>? ServiceConfigurations { get; set; }
    public long? QuantumSpaceId { get; set; }
    public string? NameNORMALIZED { get; set; }
    public bool IsEnabled { get; set; }
    public DateTime Modified { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
    public ICollection<ServiceGroup>? ServiceGroups { get; set; }
    public long? DeploymentId { get; set; }
    public ulong DeploymentVersion { get; set; }
    public bool IsDefault { get; set; }
    public byte[]? DataSeed { get; set; }
}
