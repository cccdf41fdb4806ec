using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Holograms"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Hologram
{
    [Key]
    public long Id { get; set; }
    public string? AppSettings { get; set; }
    public System.DateTime CompileTimestamp { get; set; }
    [MaxLength(512)]
    public string? CompilerVersion { get; set; }
    [MaxLength(256)]
    public byte[]? Config_Key { get; set; }
    [MaxLength(512)]
    public string? Description { get; set; }
    [MaxLength(512)]
    public string? Git_Branch { get; set; }
    [MaxLength(64)]
    public string? Git_CommitId { get; set; }
    public long QuantumSpaceId { get; set; }
    public uint SDK_Compatibility_Version { get; set; }

    public QuantumSpace? QuantumSpace { get; set; }
    public ICollection<Service>? Services { get; set; }
    public ICollection<TimelineEvent>? TimelineEntries { get; set; }
    public DateTime AddedAt { get; set; }
    public Deployment? Deployment { get; set; }
    public long? DeploymentId { get; set; }
    public DateTime DeploymentTimestamp { get; set; }
    public ulong DeploymentVersion { get; set; }
    public string? EnvironmentName { get; set; }
    public string? Git_RepoName { get; set; }
    public string? QuantumSpaceName { get; set; }
    public Welbelio.Glow.SDK.QuantumSpaceTypes QuantumSpaceType { get; set; }
}
