using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Roles"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Role
{
    [Key]
    public long Id { get; set; }
    [MaxLength(512)]
    public string? Description { get; set; }
    public bool IsSystemRole { get; set; }
    [MaxLength(256)]
    public string Name { get; set; } = null!;
    public Welbelio.Glow.API.Internal.Lighthouse.UserPrivileges Privileges { get; set; }

    public ICollection<User>? Users { get; set; }
}
