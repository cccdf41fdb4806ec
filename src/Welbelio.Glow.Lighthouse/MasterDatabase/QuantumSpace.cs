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
    public QuantumSpaceFlags Flags { get; set; }
    public bool IsEnabled { get; set; }
    public bool IsInMaintenance { get; set; }
    public bool IsVirtual { get; set; }
    public long? LockedByUserId { get; set; }
    public int LogEnrichmentLevel_Firefly { get; set; }
    public int LogEnrichmentLevel_Kaleidoscope { get; set; }
    public int LogEnrichmentLevel_Lighthouse { get; set; }
    public int LogEnrichmentLevel_Prism { get; set; }
    public Microsoft.Extensions.Logging.LogLevel LogLevel_Firefly { get; set; }
    public Microsoft.Extensions.Logging.LogLevel LogLevel_Kaleidoscope { get; set; }
    public Microsoft.Extensions.Logging.LogLevel LogLevel_Lighthouse { get; set; }
    public Microsoft.Extensions.Logging.LogLevel LogLevel_Prism { get; set; }
    public Welbelio.Glow.API.Internal.Firefly.LoggingFlags LoggingFlags_Firefly { get; set; }
    public Welbelio.Glow.API.Internal.Kaleidoscope.LoggingFlags LoggingFlags_Kaleidoscope { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.LoggingFlags LoggingFlags_Lighthouse { get; set; }
    public Welbelio.Glow.API.Internal.Prism.LoggingFlags LoggingFlags_Prism { get; set; }
    [MaxLength(512)]
    public string Name { get; set; } = null!;
    [MaxLength(512)]
    public string? NameProper { get; set; }
    public long? OwnerId { get; set; }
    [MaxLength(4096)]
    public byte[]? RSA_PrivateKey { get; set; }
    [MaxLength(1024)]
    public byte[]? RSA_PublicKey { get; set; }
    public Welbelio.Glow.SDK.QuantumSpaceTypes Type { get; set; }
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
    public string? Description { get; set; }
    public bool IsInInspect { get; set; }
    public string? InspectUrlFilter { get; set; }
    public bool DisableDeployments { get; set; }
    public ulong DeploymentVersion { get; set; }
    public int? SlotId { get; set; }
    public byte[]? Lighthouse_RSA_PublicKey { get; set; }
    public byte[]? Lighthouse_RSA_PrivateKey { get; set; }
    public byte[]? DataSeed { get; set; }
    public Welbelio.Glow.SDK.PIIHandlingModes LoggingHandlingMode_IP { get; set; }
    public Welbelio.Glow.SDK.PIIHandlingModes LoggingHandlingMode_Email { get; set; }
    public Welbelio.Glow.SDK.PIIHandlingModes LoggingHandlingMode_Telephone { get; set; }
    public Welbelio.Glow.SDK.PIIHandlingModes LoggingHandlingMode_CreditCard { get; set; }
    public float? MaLi_AnomalyDetector_RequestCount_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_RequestCount_Sensitivity { get; set; }
    public float? MaLi_AnomalyDetector_RequestDuration_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_RequestDuration_Sensitivity { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity { get; set; }
    public string? ExtraCORS { get; set; }
    public int GlobalRateLimit { get; set; }
    public bool ServerTimings { get; set; }
    public bool ResponseCompression { get; set; }
    public bool ResponseCompressionOverHttps { get; set; }
    public string? ResponseCompression_MimeTypes { get; set; }
    public string? ResponseCompression_ExcludeMimeTypes { get; set; }
    public bool ResponseCaching { get; set; }
    public ICollection<QuantumSpaceRole>? QuantumSpaceRoles { get; set; }
    public ICollection<Job>? Jobs { get; set; }
    public ICollection<Alert>? Alerts { get; set; }
    public ICollection<IPFilter>? IPFilters { get; set; }
    public ICollection<Service>? Services { get; set; }
    public Welbelio.Glow.API.Internal.SecretsProviders SecretsProvider { get; set; }
    public string? SecretsProvider_Region { get; set; }
    public string? SecretsProvider_KeyVault { get; set; }
    public string? SecretsProvider_Prefix { get; set; }
    public bool SecretsProvider_AutoPrefix { get; set; }
    public string? SecretsProvider_SecretNamesJson { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.DiscoveryMethods SecretsProvider_DiscoveryMethod { get; set; }
    /// <summary>The users given a role in this space (QuantumSpaceUserRoles rows).</summary>
    public ICollection<QuantumSpaceUserRole>? Users { get; set; }
}
