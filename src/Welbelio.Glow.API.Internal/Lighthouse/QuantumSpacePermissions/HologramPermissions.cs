#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;


    /// <summary>
    /// Hologram Permissions
    /// </summary>
    [Flags, EditorBrowsable(EditorBrowsableState.Never)]
    public enum HologramPermissions : long
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// View Current
        /// </summary>
        ViewCurrent = 1 << 0,

        /// <summary>
        /// View Configurations
        /// </summary>
        ViewConfigurations = 1 << 1,

        /// <summary>
        /// View Sensitive Configurations
        /// </summary>
        ViewSensitiveConfigurations = 1 << 2,


        /// <summary>
        /// List Archives
        /// </summary>
        ListArchives = 1 << 10,
                    
        /// <summary>
        /// View Archive
        /// </summary>
        ViewArchive = 1 << 11,
                    
        /// <summary>
        /// Delete Archive
        /// </summary>
        DeleteArchive = 1 << 12,
                       
        /// <summary>
        /// Download Service Files
        /// </summary>
        DownloadServiceFiles = 1 << 13,


        /// <summary>
        /// Push
        /// </summary>
        Push = 1 << 20,
        
        /// <summary>
        /// Deploy
        /// </summary>
        Deploy = 1 << 21,


        /// <summary>
        /// All
        /// </summary>
        ALL = ViewCurrent | ViewConfigurations | ViewSensitiveConfigurations | ListArchives | ViewArchive | DeleteArchive | DownloadServiceFiles | Push | Deploy,

        /// <summary>
        /// Full
        /// </summary>
        FULL = long.MaxValue,
    }
}
