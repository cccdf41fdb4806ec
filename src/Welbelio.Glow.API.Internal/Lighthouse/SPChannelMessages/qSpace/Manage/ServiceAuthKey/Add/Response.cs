/*
 * MessagePack reply to adding a service key: outcome flags, an optional message, a KeyId as a
 * plain long, and the Key itself as a nullable string.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string? Message { get; set; }
        [Key("KeyId")]
        public long KeyId { get; set; }
        [Key("Key")]
        public string? Key { get; set; }
    }
}
