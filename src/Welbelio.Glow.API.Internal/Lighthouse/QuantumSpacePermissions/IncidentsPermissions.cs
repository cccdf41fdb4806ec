#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions
{
    using System;
    using System.ComponentModel;


    /// <summary>
    /// Incidents Permissions
    /// </summary>
    [Flags, EditorBrowsable(EditorBrowsableState.Never)]
    public enum IncidentsPermissions : long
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
        /// InReview
        /// </summary>
        InReview = 1 << 1,

        /// <summary>
        /// Resolve
        /// </summary>
        Resolve = 1 << 2,

        /// <summary>
        /// Archive
        /// </summary>
        Archive = 1 << 3,

        /// <summary>
        /// Delete
        /// </summary>
        Delete = 1 << 4,

        /// <summary>
        /// All
        /// </summary>
        ALL = View | InReview | Resolve | Archive | Delete,

        /// <summary>
        /// Full
        /// </summary>
        FULL = long.MaxValue,
    }
}
