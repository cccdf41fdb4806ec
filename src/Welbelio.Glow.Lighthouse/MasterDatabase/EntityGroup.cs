using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "EntityGroups"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class EntityGroup
{
    [Key]
    public long Id { get; set; }
    [MaxLength(1024)]
    public string Description { get; set; } = null!;
    [MaxLength(256)]
    public string Name { get; set; } = null!;
    [MaxLength(256)]
    public string NameLower { get; set; } = null!;

    public ICollection<Entity>? Entities { get; set; }
    public ICollection<QuantumSpace>? QuantumSpaces { get; set; }
}
