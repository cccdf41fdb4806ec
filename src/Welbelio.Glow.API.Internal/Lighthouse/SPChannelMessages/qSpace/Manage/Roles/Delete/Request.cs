/*
 * MessagePack request naming one role by a long Id, written under the string key "Id".
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Delete
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("Id")]
        public long Id { get; set; }
    }
}
