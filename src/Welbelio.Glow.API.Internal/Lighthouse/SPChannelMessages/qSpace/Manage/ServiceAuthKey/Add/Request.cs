/*
 * MessagePack request with a key name, a comment and a service name, all nullable strings under
 * string keys; it carries no Id.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("KeyName")]
        public string? KeyName { get; set; }
        [Key("Comment")]
        public string? Comment { get; set; }
        [Key("ServiceName")]
        public string? ServiceName { get; set; }
    }
}
