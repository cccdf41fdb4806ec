/*
 * Request and response pair for listing IP filters. The empty request names the operation by its
 * type. The response returns outcome flags, a message and a list of Filter entries with the same
 * fields as the single-filter view.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.IPFiltering.List
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        public Request()
        {
        }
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
        /// <summary>
        /// The wire key is the singular "Filter" for a property named Filters, so peers must look
        /// up "Filter".
        /// </summary>
        [Key("Filter")]
        public List<Filter> Filters { get; set; }

        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class Filter
        {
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
}
