using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "QuantumSpaceDomains"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class QuantumSpaceDomain
{
    [Key]
    public long Id { get; set; }
    public long? CertificateId { get; set; }
    public string? DefaultService { get; set; }
    [MaxLength(512)]
    public string Domain { get; set; } = null!;
    public bool IsReservation { get; set; }
    public long QuantumSpaceId { get; set; }
    public bool StrictTransportSecurity { get; set; }

    public Certificate? Certificate { get; set; }
    public QuantumSpace? QuantumSpace { get; set; }
}
