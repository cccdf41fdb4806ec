/*
 * Returns the outcome and a list of UserDescriptor entries. Each entry holds the user's state
 * flags, profile, notification choices, timestamps, linked cloud account, role and privileges,
 * avatar bytes and permission flags. IsOnline derives presence from LastOnlinePing instead of a
 * stored flag, so it is computed whenever it is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
    [Key("Message")]
    public string Message { get; set; }
    [Key("Users")]
    public List<UserDescriptor> Users { get; set; }

    /// <summary>
    /// A nested plain class with its own MessagePackObject attribute so that list elements can be
    /// serialized. It carries both the numeric RoleId and the role name text.
    /// </summary>
    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class UserDescriptor
    {
        [Key("Id")]
        public long Id { get; set; }
        [Key("IsEnabled")]
        public bool IsEnabled { get; set; }
        [Key("IsSuspended")]
        public bool IsSuspended { get; set; }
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
        [Key("CreatedTimestamp")]
        public DateTime CreatedTimestamp { get; set; }
        [Key("LastUpdateTimestamp")]
        public DateTime LastUpdateTimestamp { get; set; }
        [Key("LastOnlinePing")]
        public DateTime LastOnlinePing { get; set; }
        [Key("CloudAccountLinked")]
        public bool CloudAccountLinked { get; set; }
        [Key("CloudAccountUsername")]
        public string CloudAccountUsername { get; set; }
        [Key("RoleId")]
        public long RoleId { get; set; }
        [Key("Role")]
        public string Role { get; set; }
        [Key("Privileges")]
        public UserPrivileges Privileges { get; set; }
        [Key("Avatar")]
        public byte[] Avatar { get; set; }
        [Key("AllowCreatingNewQuantumSpaces")]
        public bool AllowCreatingNewQuantumSpaces { get; set; }
        [Key("AllowLighthouseWebAPI")]
        public bool AllowLighthouseWebAPI { get; set; }

        /// <summary>
        /// A user counts as online when the last ping is less than one minute old by the local UTC
        /// clock. For example, a ping 30 seconds ago gives true and one 90 seconds ago gives false.
        /// An unset ping of DateTime.MinValue gives a huge span and false, while a future ping
        /// gives a negative span and counts as online. This is a method, not a keyed property, so
        /// it is never serialized.
        /// </summary>
        public bool IsOnline() => DateTime.UtcNow - LastOnlinePing < TimeSpan.FromMinutes(1);
    }
}
