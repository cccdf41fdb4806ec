/*
 * Returns the outcome with the user's numeric id, the role name as text and a UserPrivileges
 * value. The key here is "UserId", unlike "userID" in the create response, so each must be matched
 * as written.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.GetUserInfo;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
    [Key("Message")]
    public string Message { get; set; }

    [Key("UserId")]
    public long UserId { get; set; }

    [Key("Role")]
    public string Role { get; set; }
    [Key("Privileges")]
    public UserPrivileges Privileges { get; set; }
}
