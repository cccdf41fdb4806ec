/*
 * MessagePack request holding a single optional Id, written as a map under the string key "Id".
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.View
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("Id")]
        public long? Id { get; set; }
    }
}
