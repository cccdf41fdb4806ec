/*
 * Names the user whose cloud link is removed by a nullable UserId, which is sent as nil when left
 * null.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.UnlinkCloudAccount;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("UserId")]
    public long? UserId { get; set; }
}
