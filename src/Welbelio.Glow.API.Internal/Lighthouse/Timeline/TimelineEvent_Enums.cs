/*
 * Defines the numeric codes that describe timeline events: a message code for each kind of
 * recorded occurrence, the action performed, the area it belongs to, and the kind of each value
 * attached to it. Every member carries an explicit number, so codes stay fixed when names are
 * added or moved; only eMessages is backed by uint. Each enum starts at 0 (None or Unknown), which
 * is what an unset field of that type holds.
 */
#pragma warning disable 1591

#region Using directives

using System.ComponentModel;
using MessagePack;


#endregion

namespace Welbelio.Glow.API.Internal.Lighthouse.Timeline
{
    /// <summary>
    /// Codes run from 0 to 70 without gaps; a new message takes the next free number, because
    /// renumbering or reusing one would make an existing code read as a different message.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum eMessages : uint
    {
        None = 0,
        Dynamic = 1,
        user_created_quantum_space = 2,
        user_edited_quantum_space = 3,
        user_deleted_quantum_space = 4,
        user_disabled_quantum_space = 5,
        user_enabled_quantum_space = 6,
        user_set_default_quantum_space = 7,
        user_deployed_hologram_to_quantum_space = 8,
        user_added_user = 9,
        user_edited_user = 10,
        user_enabled_user = 11,
        user_disabled_user = 12,
        user_deleted_user = 13,
        added_authkey_for_user = 14,
        user_added_authkey_for_user = 15,
        deleted_authkey_from_user = 16,
        user_deleted_authkey_from_user = 17,
        user_added_certificate = 18,
        user_updated_certificate = 19,
        user_edited_certificate = 20,
        user_deleted_certificate = 21,
        user_restarted_entity = 22,
        user_created_servicegroup_for_qspace = 23,
        user_edited_servicegroup_for_qspace = 24,
        user_deleted_servicegroup_for_qspace = 25,
        user_purged_logs_for_qspace = 26,
        certificate_renew_started = 27,
        certificate_renewed = 28,
        certificate_renewal_failed = 29,
        user_created_entitygroup = 30,
        user_edited_entitygroup = 31,
        user_deleted_entitygroup = 32,
        /// <summary>
        /// Code 33 is distinct from user_deployed_hologram_to_quantum_space (8), so the two forms
        /// remain distinguishable.
        /// </summary>
        user_deployed_hologram_to_quantum_space_v2 = 33,
        user_entered_maintenance_quantum_space = 34,
        user_exited_maintenance_quantum_space = 35,
        device_added_for_user = 36,
        user_deleted_device = 37,
        user_enabled_device = 38,
        user_disabled_device = 39,
        user_edited_device = 40,
        user_transfered_domain_fromto_quantum_space = 41,
        user_purged_archives_for_qspace = 42,
        user_pushed_hologram_to_quantum_space = 43,
        user_enabled_deployments_on_quantum_space = 44,
        user_disabled_deployments_on_quantum_space = 45,
        user_enabled_service = 46,
        user_disabled_service = 47,
        user_restarted_service = 48,
        user_purged_appjobs = 49,
        user_deleted_appjob = 50,
        user_enabled_appjob_queue = 51,
        user_disabled_appjob_queue = 52,
        user_paused_appjob_queue = 53,
        user_resumed_appjob_queue = 54,
        user_canceled_appjob = 55,
        user_rerun_appjob = 56,
        user_cleared_appcache = 57,
        user_edited_appfeatureflag = 58,
        user_deleted_appjob_queue = 59,
        user_entered_inspect_quantum_space = 60,
        user_exited_inspect_quantum_space = 61,
        user_purged_appfsm_bucket = 62,
        user_deleted_appfsm = 63,
        user_enabled_appfsm_bucket = 64,
        user_disabled_appfsm_bucket = 65,
        user_paused_appfsm_bucket = 66,
        user_resumed_appfsm_bucket = 67,
        user_canceled_appfsm = 68,
        user_deleted_appfsm_bucket = 69,/*database*/
        database_reset = 70
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum TimelineEventAction
    {
        Unknown = 0,
        Generic = 1,
        Added = 2,
        Removed = 3,
        Edited = 4,
        Updated = 5,
        Enabled = 6,
        Disabled = 7,
        Set = 8,
        Deployed = 9,
        Restarted = 10,
        Moved = 11,
        Transferred = 12,
        Pushed = 13,
        Paused = 14,
        Resumed = 15,
        Canceled = 16,
        /// <summary>
        /// Started and Failed sit at 1000 and 2000, outside the 0 to 16 run, so new ordinary
        /// actions can take 17 upward without meeting them.
        /// </summary>
        Started = 1000,
        Failed = 2000,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum TimelineEventType
    {
        Unknown = 0,
        Users = 1,
        QuantumSpaces = 2,
        Holograms = 3,
        Certificates = 4,
        Entities = 5,
        Devices = 6,
        Services = 7,

        /// <summary>
        /// App-level areas take 8 to 11 and System follows at 12, contiguous with the earlier
        /// members.
        /// </summary>
        AppJobs = 8,
        AppCache = 9,
        AppFeatureFag = 10,
        AppStateMachines = 11,

        System = 12,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum TimelineEventValueType
    {
        Unknown = 0,
        User = 1,
        QuantumSpace = 2,
        Hologram = 3,
        DeploymentId = 4,
        AuthKey = 5,
        Certificate = 6,
        Entity = 7,
        ServiceGroup = 8,
        EntityGroup = 9,
        HologramId = 10,
        Device = 11,
        Domain = 12,
        DeploymentVersion = 13,
        Service = 14,

        /// <summary>
        /// AppJob and AppJobQueue are separate value kinds (15, 16), as are AppStateMachineBucket
        /// and AppStateMachine (19, 20).
        /// </summary>
        AppJob = 15,
        AppJobQueue = 16,

        AppCache = 17,
        AppFeatureFlag = 18,

        AppStateMachineBucket = 19,
        AppStateMachine = 20,

        /// <summary>
        /// Data and Message sit at 1000 and 1001, apart from the 0 to 20 run of entity kinds, which
        /// leaves room for new kinds below.
        /// </summary>
        Data = 1000,
        Message = 1001,
    }
}
