#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;


    /// <summary>
    /// Management/IPFiltering Permissions
    /// </summary>
    [Flags, EditorBrowsable(EditorBrowsableState.Never)]
    public enum ManagementIPFilteringPermissions : long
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
        Add=1<<2,

        /// <summary>
        /// Edit
        /// </summary>
        Edit=1<<3,

        /// <summary>
        /// Delete
        /// </summary>
        Delete=1<<4,


        /// <summary>
        /// All
        /// </summary>
        ALL = List | View | Add | Edit | Delete,

        /// <summary>
        /// Full
        /// </summary>
        FULL = long.MaxValue,
    }
}
