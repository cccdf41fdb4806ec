/*
 * Carries a full set of editable user fields: profile text, allowed IP, notification flags, role
 * id, avatar, an optional new password hash and the two permission flags. Every keyed property is
 * written on each send, so an unset bool goes out as false rather than being omitted.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Update;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// Nullable like the Id in the reset request. Null is sent as nil, with Username carried next
    /// to it.
    /// </summary>
    [Key("Id")]
    public long? Id { get; set; } = null;
    [Key("Username")]
    public string Username { get; set; }

    [Key("Name")]
    public string Name { get; set; }
    [Key("Email")]
    public string Email { get; set; }
    [Key("Description")]
    public string Description { get; set; }
    [Key("AllowedIp")]
    public string AllowedIp { get; set; }

    [Key("PushNotifications")]
    public bool PushNotifications { get; set; }
    [Key("EmailNotifications")]
    public bool EmailNotifications { get; set; }

    [Key("RoleId")]
    public long RoleId { get; set; }

    [Key("Avatar")]
    public byte[] Avatar { get; set; } = null;

    /// <summary>
    /// Null by default and sent as nil when not set. It uses the same key string as the reset
    /// request, while the create request uses PasswordHash instead.
    /// </summary>
    [Key("NewPasswordHash")]
    public string NewPasswordHash { get; set; }

    [Key("AllowCreatingNewQuantumSpaces")]
    public bool AllowCreatingNewQuantumSpaces { get; set; }

    [Key("AllowLighthouseWebAPI")]
    public bool AllowLighthouseWebAPI { get; set; }
}
