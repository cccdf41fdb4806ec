using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "QuantumSpaces"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class QuantumSpace
{
    [Key]
    public long Id { get; set; }
    public long? DeploymentId { get; set; }
    public string? EnvironmentName { get; set; }
    public long Flags { get; set; }
    public bool IsEnabled { get; set; }
    public bool IsInMaintenance { get; set; }
    public bool IsVirtual { get; set; }
    public long? LockedByUserId { get; set; }
    public int LogEnrichmentLevel_Firefly { get; set; }
    public int LogEnrichmentLevel_Kaleidoscope { get; set; }
    public int LogEnrichmentLevel_Lighthouse { get; set; }
    public int LogEnrichmentLevel_Prism { get; set; }
    public int LogLevel_Firefly { get; set; }
    public int LogLevel_Kaleidoscope { get; set; }
    public int LogLevel_Lighthouse { get; set; }
    public int LogLevel_Prism { get; set; }
    public uint LoggingFlags_Firefly { get; set; }
    public uint LoggingFlags_Kaleidoscope { get; set; }
    public uint LoggingFlags_Lighthouse { get; set; }
    public uint LoggingFlags_Prism { get; set; }
    [MaxLength(512)]
    public string Name { get; set; } = null!;
    [MaxLength(512)]
    public string? NameProper { get; set; }
    public long? OwnerId { get; set; }
    [MaxLength(4096)]
    public byte[]? RSA_PrivateKey { get; set; }
    [MaxLength(1024)]
    public byte[]? RSA_PublicKey { get; set; }
    public int Type { get; set; }
    public string? XFrameOptions { get; set; }

    public ICollection<Hologram>? Holograms { get; set; }
    public ICollection<Incident>? Incidents { get; set; }
    public Deployment? Deployment { get; set; }
    public User? LockedByUser { get; set; }
    public User? Owner { get; set; }
    public ICollection<QuantumSpaceChild>? Parents { get; set; }
    public ICollection<QuantumSpaceChild>? Children { get; set; }
    public ICollection<QuantumSpaceDomain>? QuantumSpaceDomains { get; set; }
    public ICollection<ServiceGroup>? ServiceGroups { get; set; }
    public ICollection<TimelineEvent>? TimelineEntries { get; set; }
    public ICollection<EntityGroup>? EntityGroups { get; set; }
    public ICollection<User>? AllowedUsers { get; set; }
}
