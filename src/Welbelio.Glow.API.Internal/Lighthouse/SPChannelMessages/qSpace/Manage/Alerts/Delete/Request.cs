/*
 * Message payload asking for one alert to be deleted, identified by its numeric Id and by whether
 * it is a system alert.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.Delete
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("IsSystemAlerts")]
        public bool IsSystemAlerts { get; set; }
        [Key("Id")]
        public long Id { get; set; }
    }
}
