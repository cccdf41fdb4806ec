using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "QuantumSpaceChildren"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class QuantumSpaceChild
{
    [Key]
    public long Id { get; set; }
    public long ChildId { get; set; }
    public int Order { get; set; }
    public long ParentId { get; set; }

    public QuantumSpace? Child { get; set; }
    public QuantumSpace? Parent { get; set; }
}
