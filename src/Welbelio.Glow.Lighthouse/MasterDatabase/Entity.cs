using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Entities"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Entity
{
    [Key]
    [MaxLength(256)]
    public string? Id { get; set; }
    [MaxLength(1024)]
    public string? DataPath { get; set; }
    public bool IsEphemeral { get; set; }
    [MaxLength(512)]
    public string? MachineName { get; set; }
    [MaxLength(512)]
    public string? Name { get; set; }
    [MaxLength(1024)]
    public string? Other { get; set; }
    [MaxLength(256)]
    public string Type { get; set; } = null!;
    [MaxLength(512)]
    public string? UserName { get; set; }

    public ICollection<EntityGroup>? EntityGroups { get; set; }
    public ICollection<ServiceGroup>? ServiceGroups { get; set; }
    public Welbelio.Glow.SDK.EntityTypes SdkType { get; set; }
    public string? HadwareInfoJson { get; set; }
    public string? Settings { get; set; }
    public Welbelio.Glow.API.Internal.Lighthouse.EntityFlags EntityFlags { get; set; }
}
