/*
 * MessagePack request naming one job by a non-nullable long Id, under the string key "Id".
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.Delete
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("Id")]
        public long Id { get; set; }
    }
}
