/*
 * Request and response pair for listing alerts. The request carries only the system-alerts switch,
 * and the response returns outcome flags, a message and a list of alert summaries. Each member is
 * written under its Key string, so those strings, not the property names, define the wire format.
 * The EditorBrowsable attribute hides the types from IntelliSense.
 */
using MessagePack;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.List
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("IsSystemAlerts")]
        public bool IsSystemAlerts { get; set; }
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
        /// The wire key is the singular "Alert" while the property is Alerts, so renaming the
        /// property leaves the format unchanged but changing the key does not.
        /// </summary>
        [Key("Alert")]
        public List<Alert> Alerts { get; set; }

        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class Alert
        {
            [Key("Id")]
            public long Id { get; set; }
            [Key("Name")]
            public string Name { get; set; }
            [Key("Description")]
            public string Description { get; set; }
            [Key("IsEnabled")]
            public bool IsEnabled { get; set; }
            [Key("IsFaulted")]
            public bool IsFaulted { get; set; }
            [Key("FaultMessage")]
            public string FaultMessage { get; set; }
            [Key("State")]
            public AlertStates State { get; set; }
        }
    }
}
