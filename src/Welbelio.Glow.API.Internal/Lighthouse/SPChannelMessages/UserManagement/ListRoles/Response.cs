/*
 * Returns the outcome and the available roles as a dictionary from a long key to RoleInfo, each
 * holding an id, a name and a UserPrivileges value. A null Roles is sent as nil.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ListRoles;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
    [Key("Message")]
    public string Message { get; set; }
    /// <summary>
    /// Encoded as a MessagePack map with long keys. Dictionary keys are distinct, so no two entries
    /// can share a key.
    /// </summary>
    [Key("Roles")]
    public Dictionary<long, RoleInfo> Roles { get; set; }

    /// <summary>
    /// Needs its own MessagePackObject attribute so the dictionary values can be serialized.
    /// </summary>
    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RoleInfo
    {
        [Key("Id")]
        public long Id { get; set; }
        [Key("Name")]
        public string Name { get; set; }
        [Key("Privileges")]
        public UserPrivileges Privileges { get; set; }
    }
}
