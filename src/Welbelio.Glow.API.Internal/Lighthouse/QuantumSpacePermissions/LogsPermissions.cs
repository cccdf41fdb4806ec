#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions
{
    using System;
    using System.ComponentModel;


    /// <summary>
    /// Logs Permissions
    /// </summary>
    [Flags, EditorBrowsable(EditorBrowsableState.Never)]
    public enum LogsPermissions : long
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// View
        /// </summary>
        View = 1 << 0,

        /// <summary>
        /// Delete
        /// </summary>
        Delete = 1 << 1,

        /// <summary>
        /// Purge
        /// </summary>
        Purge = 1 << 2,

        /// <summary>
        /// All
        /// </summary>
        ALL = View | Delete | Purge,

        /// <summary>
        /// Full
        /// </summary>
        FULL = long.MaxValue,
    }
}
