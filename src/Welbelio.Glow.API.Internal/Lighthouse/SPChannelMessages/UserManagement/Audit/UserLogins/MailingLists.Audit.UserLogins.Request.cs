/*
 * Login audit request with a single nullable UserId that the sender may leave as nil.
 */
#nullable enable

using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Audit.UserLogins;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
    /// A public field rather than a property; MessagePack still serializes it under the UserId key.
    /// </summary>
    [global::MessagePack.Key("UserId")]
    public long? UserId;
}
