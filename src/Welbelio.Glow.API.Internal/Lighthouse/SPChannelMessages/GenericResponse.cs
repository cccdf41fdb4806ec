/*
 * Carries an operation's outcome as a MessagePack map keyed by the strings "IsSuccess" and
 * "Message". A peer still using an old key name no longer matches a renamed key.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class GenericResponse : SafeType
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
    [Key("Message")]
    public string Message { get; set; }
}
