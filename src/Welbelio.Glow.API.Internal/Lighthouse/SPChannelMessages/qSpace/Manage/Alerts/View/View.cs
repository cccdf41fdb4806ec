/*
 * Request and response pair for reading one alert in full. The response repeats the list entry's
 * identity fields and adds the timings, the trigger category, the activation and deactivation rule
 * strings and the action JSON, all sent as plain values under their Key strings.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.View
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /// <summary>
        /// Nullable, so a request can be serialized with no id at all, whereas the response Id,
        /// being a plain long, always carries a number.
        /// </summary>
        [Key("Id")]
        public long? Id { get; set; }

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
        [Key("Id")]
        public long Id { get; set; }
        [Key("Name")]
        public string Name { get; set; }
        [Key("Description")]
        public string Description { get; set; }
        [Key("IsEnabled")]
        public bool IsEnabled { get; set; }
        [Key("AlertState")]
        public AlertStates AlertState { get; set; }
        [Key("WarmupTime")]
        public int WarmupTime { get; set; }
        /// <summary>
        /// The key is spelled "Cooldowntime" with a lower-case t, matching the property; a peer
        /// must use this exact string to read the value.
        /// </summary>
        [Key("Cooldowntime")]
        public int Cooldowntime { get; set; }
        [Key("AlertTriggerCategory")]
        public AlertTriggerCategories AlertTriggerCategory { get; set; }
        [Key("ActivationRule")]
        public string ActivationRule { get; set; }
        [Key("DeactivationRule")]
        public string DeactivationRule { get; set; }
        [Key("ActionJson")]
        public string ActionJson { get; set; }
    }
}
