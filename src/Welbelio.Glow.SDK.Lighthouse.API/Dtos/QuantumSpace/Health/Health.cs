/*
 * Defines the quantum-space health exchange: an empty request, and a response that nests health
 * from services down to entities and their check reports. Each level carries its own float Health,
 * and every member travels under a string key.
 */
using MessagePack;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Lighthouse.API.Dtos.QuantumSpace.Health
{
    /// <summary>
    /// Has no members, so it serializes as an empty map.
    /// </summary>
    [MessagePackObject]
    public sealed class Request : SafeType
    {}

    [MessagePackObject]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }

        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }

        [Key("Message")]
        public string Message { get; set; }

        [Key("IsQuantumSpaceDisabled")]
        public bool IsQuantumSpaceDisabled { get; set; }

        [Key("Health")]
        public float Health { get; set; }

        [Key("Services")]
        public List<ServiceInfo> Services { get; set; }

        /// <summary>
        /// Services hold Entities, and each entity holds a list of AppHealthCheckReportEntry, so
        /// one reply carries Health values at three nested levels below the overall one.
        /// </summary>
        [MessagePackObject]
        public sealed class ServiceInfo 
        {
            [Key("Name")]
            public string Name { get; set; }
            [Key("IsEnabled")]
            public bool IsEnabled { get; set; }
            [Key("Health")]
            public float Health { get; set; }
            [Key("Entities")]
            public List<EntityInfo> Entities { get; set; }


            [MessagePackObject]
            public sealed class EntityInfo
            {
                [Key("EntityId")]
                public string EntityId { get; set; }
                [Key("EntityType")]
                public EntityTypes EntityType{ get; set; }
                [Key("Health")]
                public float Health { get; set; }
                [Key("AppHealthCheckReports")]
                public List<AppHealthCheckReportEntry> AppHealthCheckReports { get; set; }
            }

        }
    }
}
