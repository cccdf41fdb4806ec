/*
 * MessagePack request naming one service key by a long KeyId, under the string key "KeyId".
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Delete
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("KeyId")]
        public long KeyId { get; set; }
    }
}
