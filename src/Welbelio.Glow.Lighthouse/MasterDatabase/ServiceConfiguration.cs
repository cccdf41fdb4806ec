using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "ServiceConfigurations"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class ServiceConfiguration
{
    [Key]
    public long Id { get; set; }
    [MaxLength(1024)]
    public string? Key { get; set; }
    public long ServiceId { get; set; }
    [MaxLength(65536)]
    public string? Value { get; set; }

    public Service? Service { get; set; }
}
