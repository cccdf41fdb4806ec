/*
 * MessagePack reply carrying only the outcome of a role delete: IsSuccess, IsPermissionDenied and
 * an optional Message, each under its own string key.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Roles.Delete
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
    }
}
