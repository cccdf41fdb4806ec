using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Certificates"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Certificate
{
    [Key]
    public long Id { get; set; }
    [MaxLength(256)]
    public string? AddedBy { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.CertificateTypes CertificateType { get; set; }
    [MaxLength(512)]
    public string? Comment { get; set; }
    public uint DeploymentVersion { get; set; }
    [MaxLength(1024)]
    public string? Description { get; set; }
    [MaxLength(1024)]
    public string? Domains { get; set; }
    [MaxLength(16384)]
    public byte[]? FileData { get; set; }
    [MaxLength(256)]
    public string Fingerprint { get; set; } = null!;
    public bool IsLetsEncrypt { get; set; }
    [MaxLength(512)]
    public string? IssuerName { get; set; }
    public System.DateTime LastUpdate { get; set; }
    public Certes.KeyAlgorithm LetsEncrypt_KeyAlgorithm { get; set; }
    [MaxLength(256)]
    public string? LetsEncrypt_RegisteredEmail { get; set; }
    [MaxLength(256)]
    public string? ModifiedBy { get; set; }
    [MaxLength(256)]
    public string Name { get; set; } = null!;
    public System.DateTime NotAfter { get; set; }
    public System.DateTime NotBefore { get; set; }
    [MaxLength(256)]
    public string? Password { get; set; }
    [MaxLength(512)]
    public string? SerialNumber { get; set; }
    [MaxLength(128)]
    public string? SignatureAlgorithm { get; set; }
    [MaxLength(1024)]
    public string? SubjectName { get; set; }

    public ICollection<QuantumSpaceDomain>? QuantumSpaceDomains { get; set; }
    public CertificateStatus Status { get; set; }
}

/// <summary>
/// State of a stored certificate; the certificate refresh renews any Let's Encrypt one that is not Active.
/// </summary>
public enum CertificateStatus
{
    Active = 0,
}
