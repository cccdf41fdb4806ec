/*
 * Sets a new password hash for a user given by a nullable Id and a Username. Id starts as null and
 * is sent as nil when left unset, while Username travels beside it.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ResetPassword;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("Id")]
    public long? Id { get; set; } = null;
    [Key("Username")]
    public string Username { get; set; }
    [Key("NewPasswordHash")]
    public string NewPasswordHash { get; set; }
}
