/*
 * Request and response pair for adding or editing one IP filter. The request carries the filter's
 * name, description and enabled switch, plus the deny and exclude IP lists, each as a single
 * string. The response returns the outcome and the filter's numeric Id.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.AddEdit
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /// <summary>
        /// Nullable, so a request may carry no id, while the response Id is a plain long.
        /// </summary>
        [Key("Id")]
        public long? Id { get; set; }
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
    }
}
