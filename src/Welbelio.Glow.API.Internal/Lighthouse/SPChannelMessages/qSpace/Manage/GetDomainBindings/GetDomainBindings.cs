/*
 * Request and response pair for listing the quantum space's domain bindings. The empty request
 * selects the operation by its type. The response returns outcome flags, a message and one
 * DomainInfo per domain, each with its certificate id, strict-transport-security switch and
 * default service.
 */
using MessagePack;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GetDomainBindings
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Request : SafeType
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

        [Key("Domains")]
        public List<DomainInfo> Domains { get; set; }

        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class DomainInfo
        {
            [Key("Domain")]
            public string Domain { get; set; }

            /// <summary>
            /// Nullable, so a binding can be sent with no certificate id, as nil, which is distinct
            /// from 0.
            /// </summary>
            [Key("CertificateId")]
            public long? CertificateId { get; set; }

            [Key("StrictTransportSecurity")]
            public bool StrictTransportSecurity { get; set; }

            [Key("DefaultService")]
            public string DefaultService { get; set; }
        }
    }
}
