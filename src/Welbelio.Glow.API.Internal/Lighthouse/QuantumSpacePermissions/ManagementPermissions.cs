#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions
{
    using System;
    using System.ComponentModel;


    /// <summary>
    /// Management Permissions
    /// </summary>
    [Flags, EditorBrowsable(EditorBrowsableState.Never)]
    public enum ManagementPermissions : long
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Edit
        /// </summary>
        Edit = 1 << 0,
        

        /// <summary>
        /// Restart
        /// </summary>          
        Restart = 1 << 10,
        
        /// <summary>
        /// EnableDisable
        /// </summary>         
        EnableDisable = 1 << 11,

        /// <summary>
        /// SetMaintenanceMode
        /// </summary>           
        SetMaintenanceMode = 1 << 12,
        
        /// <summary>
        /// SetInspectMode
        /// </summary>           
        SetInspectMode = 1 << 13,


        /// <summary>
        /// AttachDebugger
        /// </summary>          
        AttachDebugger = 1 << 19,


        /// <summary>
        /// All
        /// </summary>
        ALL = Edit | Restart | EnableDisable | SetMaintenanceMode | SetInspectMode | AttachDebugger,

        /// <summary>
        /// Full
        /// </summary>
        FULL = long.MaxValue,
    }
}
