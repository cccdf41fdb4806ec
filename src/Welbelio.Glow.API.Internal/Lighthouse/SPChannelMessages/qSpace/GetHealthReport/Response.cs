/*
 * Health report response arranged as a tree. It holds an overall Health figure, then one
 * ServiceInfo per service with its own health, and under each service its entities with their
 * type, health and app health check entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHealthReport
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        public bool IsSuccess { get; set; }
        public bool IsPermissionDenied { get; set; }
        public string? Message { get; set; }

        public bool IsQuantumSpaceDisabled { get; set; }

        /// <summary>
        /// Health is a float at each of the three levels, with no range enforced by these types.
        /// </summary>
        public float Health { get; set; }

        public List<ServiceInfo> Services { get; set; }

        /// <summary>
        /// ServiceInfo and EntityInfo do not derive from SafeType; they are name-keyed maps nested
        /// inside the outer response.
        /// </summary>
        [MessagePackObject(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class ServiceInfo
        {
            public string Name { get; set; }
            public bool IsEnabled { get; set; }
            public float Health { get; set; }
            public List<EntityInfo> Entities { get; set; }

            [MessagePackObject(true)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public sealed class EntityInfo
            {
                public string EntityId { get; set; }
                public EntityTypes EntityType { get; set; }
                public float Health { get; set; }

                public List<AppHealthCheckReportEntry> AppHealthCheckReports { get; set; }
            }
        }
    }
}
