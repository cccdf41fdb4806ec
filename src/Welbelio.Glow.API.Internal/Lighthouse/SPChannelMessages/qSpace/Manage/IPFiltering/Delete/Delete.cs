/*
 * Request and response pair for deleting one IP filter by its numeric Id; the response carries
 * only the success and permission-denied flags and a message.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.Delete
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("Id")]
        public long Id { get; set; }
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string Message { get; set; }
    }
}
