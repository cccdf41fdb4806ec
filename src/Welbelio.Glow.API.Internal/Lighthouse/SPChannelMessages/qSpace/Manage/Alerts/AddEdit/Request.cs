/*
 * Carries an alert definition for adding or editing, written as a MessagePack map keyed by the
 * constants below. It holds a system-alerts flag, a nullable Id, name, description, enabled flag,
 * state, warmup and cooldown times, trigger category, activation and deactivation rules, and
 * action JSON.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit
{
    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_IS_SYSTEM_ALERTS)]
        public bool IsSystemAlerts { get; set; }

        /// <summary>
        /// Nullable, so null goes out as nil and is distinct from any number, including 0.
        /// </summary>
        [Key(KEY_ID)]
        public long? Id { get; set; }

        [Key(KEY_NAME)]
        public string Name { get; set; }

        [Key(KEY_DESCRIPTION)]
        public string Description { get; set; }

        [Key(KEY_IS_ENABLED)]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Both enums are serialized as their underlying integers, so renumbering their members
        /// changes what peers read.
        /// </summary>
        [Key(KEY_ALERT_STATE)]
        public AlertStates AlertState { get; set; }

        [Key(KEY_WARMUP_TIME)]
        public int WarmupTime { get; set; }

        [Key(KEY_COOLDOWN_TIME)]
        public int Cooldowntime { get; set; }

        [Key(KEY_ALERT_TRIGGER_CATEGORY)]
        public AlertTriggerCategories AlertTriggerCategory { get; set; }

        /// <summary>
        /// The rules and ActionJson are plain strings; nothing here parses or checks them.
        /// </summary>
        [Key(KEY_ACTIVATION_RULE)]
        public string ActivationRule { get; set; }

        [Key(KEY_DEACTIVATION_RULE)]
        public string DeactivationRule { get; set; }

        [Key(KEY_ACTION_JSON)]
        public string ActionJson { get; set; }

        /***************************************************************/

        const string KEY_IS_SYSTEM_ALERTS = "IsSystemAlerts";
        const string KEY_ID = "Id";
        const string KEY_NAME = "Name";
        const string KEY_DESCRIPTION = "Description";
        const string KEY_IS_ENABLED = "IsEnabled";
        const string KEY_ALERT_STATE = "AlertState";
        const string KEY_WARMUP_TIME = "WarmupTime";
        /// <summary>
        /// The key spells Cooldowntime with a lowercase t, matching the property, and string keys
        /// are matched exactly.
        /// </summary>
        const string KEY_COOLDOWN_TIME = "Cooldowntime";
        const string KEY_ALERT_TRIGGER_CATEGORY = "AlertTriggerCategory";
        const string KEY_ACTIVATION_RULE = "ActivationRule";
        const string KEY_DEACTIVATION_RULE = "DeactivationRule";
        const string KEY_ACTION_JSON = "ActionJson";
    }
}
