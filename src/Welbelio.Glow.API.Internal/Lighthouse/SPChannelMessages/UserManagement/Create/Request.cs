/*
 * Holds everything needed to create a user: login name, role id, profile fields, credentials,
 * allowed IP, avatar bytes and two permission flags. PasswordHash, SSHKey and SSHKeyComment sit
 * side by side. AuthenticationMode travels with them as a one-byte enum.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [Key("UserName")]
    public string UserName { get; set; }
    [Key("RoleId")]
    public long RoleId { get; set; }

    [Key("Name")]
    public string Name { get; set; }
    [Key("Email")]
    public string Email { get; set; }

    /// <summary>
    /// Left unset it is Password, because that member has the value 0 and an enum property starts
    /// at 0.
    /// </summary>
    [Key("AuthenticationMode")]
    public AuthenticationModes AuthenticationMode { get; set; }

    [Key("PasswordHash")]
    public string PasswordHash { get; set; }

    [Key("SSHKey")]
    public string SSHKey { get; set; }
    [Key("SSHKeyComment")]
    public string SSHKeyComment { get; set; }

    [Key("AllowedIP")]
    public string AllowedIP { get; set; }
    [Key("Description")]
    public string Description { get; set; }

    [Key("Avatar")]
    public byte[] Avatar { get; set; } = null;

    [Key("AllowCreatingNewQuantumSpaces")]
    public bool AllowCreatingNewQuantumSpaces { get; set; }

    [Key("AllowLighthouseWebAPI")]
    public bool AllowLighthouseWebAPI { get; set; }

    /// <summary>
    /// Backed by byte, so it encodes as a small integer: Password as 0 and SSHKey as 1. Changing
    /// these numbers changes what peers decode.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum AuthenticationModes : byte { Password = 0, SSHKey = 1 };
}
