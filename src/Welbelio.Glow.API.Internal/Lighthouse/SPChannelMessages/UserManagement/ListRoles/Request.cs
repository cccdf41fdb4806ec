/*
 * Has no properties, so the role list request serializes as an empty MessagePack map.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ListRoles;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
}
