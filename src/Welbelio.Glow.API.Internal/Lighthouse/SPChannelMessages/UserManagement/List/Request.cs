/*
 * Has no properties, so the user list request serializes as an empty MessagePack map.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
}
