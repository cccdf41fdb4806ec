using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// Row of the main (dbMaster) database table "Audit_UserLogins"; columns and relations as in the dbMaster
/// Sqlite migration model.
/// </summary>
public class Audit_UserLogins
{
    [Key]
    public long Id { get; set; }
    public int AuthMethod { get; set; }
    [MaxLength(4096)]
    public string? DeviceDescription { get; set; }
    [MaxLength(1024)]
    public string? DeviceName { get; set; }
    [MaxLength(512)]
    public string? DevicePlatform { get; set; }
    [MaxLength(512)]
    public int DeviceType { get; set; }
    [MaxLength(64)]
    public string? IP { get; set; }
    public System.DateTime Timestamp { get; set; }
    public long UserId { get; set; }

    public User? User { get; set; }
}
