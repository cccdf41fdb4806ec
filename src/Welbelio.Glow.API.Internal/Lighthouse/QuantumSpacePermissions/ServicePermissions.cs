#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;


    /// <summary>
    /// Service Permissions
    /// </summary>
    [Flags, EditorBrowsable(EditorBrowsableState.Never)]
    public enum ServicePermissions : long
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// List
        /// </summary>
        List = 1 << 0,

        /// <summary>
        /// Restart
        /// </summary>
        Restart = 1 << 1,

        /// <summary>
        /// EnableDisable
        /// </summary>
        EnableDisable = 1 << 2,

        /// <summary>
        /// Diagnostics
        /// </summary>
        Diagnostics = 1 << 3,

        /// <summary>
        /// Service Group: Create
        /// </summary>
        ServiceGroup_Create = 1 << 10,

        /// <summary>
        /// Service Group: Edit
        /// </summary>
        ServiceGroup_Edit = 1 << 11,

        /// <summary>
        /// Service Group: Delete
        /// </summary>
        ServiceGroup_Delete = 1 << 12,

        /// <summary>
        /// Service AuthKeys: View
        /// </summary>
        ServiceAuthKeys_View = 1 << 15,

        /// <summary>
        /// Service AuthKeys: ViewKey
        /// </summary>
        ServiceAuthKeys_ViewKey = 1 << 16,

        /// <summary>
        /// Service AuthKeys: Create
        /// </summary>
        ServiceAuthKeys_Create = 1 << 17,

        /// <summary>
        /// Service AuthKeys: Edit
        /// </summary>
        ServiceAuthKeys_Edit = 1 << 18,

        /// <summary>
        /// Service AuthKeys: Delete
        /// </summary>
        ServiceAuthKeys_Delete = 1 << 19,


        /// <summary>
        /// All
        /// </summary>
        ALL = List | Restart | EnableDisable | Diagnostics | ServiceGroup_Create | ServiceGroup_Edit | ServiceGroup_Delete | ServicePermissions.ServiceAuthKeys_View | ServicePermissions.ServiceAuthKeys_ViewKey | ServicePermissions.ServiceAuthKeys_Create | ServicePermissions.ServiceAuthKeys_Edit | ServicePermissions.ServiceAuthKeys_Delete,

        /// <summary>
        /// Full
        /// </summary>
        FULL = long.MaxValue,

    }
}
