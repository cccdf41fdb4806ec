/*
 * Request and response for listing deployment archives. The response lists each archive with its
 * deployment id, version and timestamp, and adds DeployedHologramId at the top level; both
 * hologram ids are nullable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        public bool MustHaveValidHolograms { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        public bool IsSuccess { get; set; }
        public bool IsPermissionDenied { get; set; }
        public string? Message { get; set; }


        /// <summary>
        /// Archive does not derive from SafeType, unlike the outer messages, and is encoded as a
        /// name-keyed map.
        /// </summary>
        [MessagePackObject(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class Archive
        {
            public long DeploymentId { get; set; }
            public long? HologramId { get; set; }
            public ulong DeploymentVersion { get; set; }
            public DateTime DeploymentTimestamp { get; set; }
            public string? Description { get; set; }
        }

        public long? DeployedHologramId { get; set; }
        public List<Archive> Archives { get; set; }
    }
}
