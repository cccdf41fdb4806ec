using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Configurations"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Configuration
{
    [Key]
    [MaxLength(256)]
    public string? Key { get; set; }
    [MaxLength(8192)]
    public string? Value { get; set; }
}
