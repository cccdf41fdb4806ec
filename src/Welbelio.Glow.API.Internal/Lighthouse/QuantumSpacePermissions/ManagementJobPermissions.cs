#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;


    /// <summary>
    /// Management/Job Permissions
    /// </summary>
    [Flags, EditorBrowsable(EditorBrowsableState.Never)]
    public enum ManagementJobPermissions : long
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// List
        /// </summary>
        List=1<<0,

        /// <summary>
        /// View
        /// </summary>
        View=1<<1,


        /// <summary>
        /// Add
        /// </summary>
        Add=1<<10,

        /// <summary>
        /// Edit
        /// </summary>
        Edit=1<<11,

        /// <summary>
        /// Delete
        /// </summary>
        Delete=1<<12,


        /// <summary>
        /// Run
        /// </summary>
        Run=1<<20,

        /// <summary>
        /// Enable
        /// </summary>
        Enable=1<<21,

        /// <summary>
        /// Disable
        /// </summary>
        Disable=1<<22,


        /// <summary>
        /// All
        /// </summary>
        ALL = List | View | Add | Edit | Delete | Run | Enable | Disable,

        /// <summary>
        /// Full
        /// </summary>
        FULL = long.MaxValue,
    }
}
