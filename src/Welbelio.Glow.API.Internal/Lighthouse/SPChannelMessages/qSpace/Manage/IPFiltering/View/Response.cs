/*
 * Response for viewing one IP filter: the outcome flags and message, followed by the filter's id,
 * name, description, enabled switch, and deny and exclude IP strings, the same fields the list
 * entries carry. With string keys on a MessagePackObject, it is serialized as a map from those
 * keys to values.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.View
{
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
        [Key("Id")]
        public long Id { get; set; }
        [Key("Name")]
        public string Name { get; set; }
        [Key("Description")]
        public string Description { get; set; }
        [Key("IsEnabled")]
        public bool IsEnabled { get; set; }
        [Key("DenyIPs")]
        public string DenyIPs { get; set; }
        [Key("ExcludeIPs")]
        public string ExcludeIPs { get; set; }
    }
}
