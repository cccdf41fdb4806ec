/*
 * Defines the exchange that fetches the entries of one log ray, named by its string RayId and its
 * numeric RayDBId. The response returns the entries in Entries and a Metadata dictionary keyed by
 * long, the same type as the MetadataId on each entry and the Id on each metadata descriptor. The
 * outer request and response use string keys, while the descriptors use integer keys, which
 * MessagePack writes as arrays by position.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Lighthouse.API.Dtos.QuantumSpace.Logs.ListRayEntries
{
    [MessagePackObject]
    public sealed class Request : SafeType
    {
        [Key("RayId")]
        public string RayId { get; set; }

        [Key("RayDBId")]
        public long RayDBId { get; set; }
    }

    [MessagePackObject]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }

        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }

        [Key("Message")]
        public string Message { get; set; }

        [Key("TotalRecordCount")]
        public int TotalRecordCount { get; set; }

        [Key("Metadata")]
        public Dictionary<long, LogMetadataDescriptor> Metadata { get; set; }

        [Key("Entries")]
        public List<LogEntryDescriptor> Entries { get; set; }




        /// <summary>
        /// With integer keys each descriptor becomes an array, so the indices 0 to 6 fix the field
        /// order; inserting or renumbering a key shifts fields for any reader that expects the old
        /// order.
        /// </summary>
        [MessagePackObject]
        public sealed class LogMetadataDescriptor : SafeType
        {
            [Key(0)]
            public long Id { get; set; }
            [Key(1)]
            public bool IsOrphan { get; set; }
            [Key(2)]
            public string ServiceName { get; set; }
            [Key(3)]
            public string ModuleName { get; set; }
            [Key(4)]
            public string ActionName { get; set; }
            [Key(5)]
            public string EntityType { get; set; }
            [Key(6)]
            public string EntityId { get; set; }

        }



        [MessagePackObject]
        public sealed class LogEntryDescriptor : SafeType
        {
            [Key(0)]
            public long Id { get; set; }
            [Key(1)]
            public long TimestampTicks { get; set; }
            [Key(2)]
            public Microsoft.Extensions.Logging.LogLevel LogLevel { get; set; }
            [Key(3)]
            public LogEntryFlags Flags { get; set; }
            [Key(4)]
            public long MetadataId { get; set; }


            /// <summary>
            /// Keys carry on from 4 after the blank lines; the spacing in the source leaves no gap
            /// on the wire, since the array follows the indices.
            /// </summary>
            [Key(5)]
            public string OperationId { get; set; }
            [Key(6)]
            public uint PhotonId_Nonce { get; set; }
            /// <summary>
            /// Scope and EventId are structs, so reading the property yields a copy and a statement
            /// like Scope.Id = 1 on an entry will not compile; assign a whole new struct instead.
            /// An unset one has Id 0 and a null string.
            /// </summary>
            [Key(7)]
            public ScopeDescriptor Scope { get; set; }
            [Key(8)]
            public EventIdDescriptor EventId { get; set; }


            [Key(9)]
            public string Category { get; set; }
            [Key(10)]
            public string Message { get; set; }
            [Key(11)]
            public Dictionary<string, string> Properties { get; set; }
            [Key(12)]
            public string State { get; set; }
            [Key(13)]
            public string StateType { get; set; }
            [Key(14)]
            public string Exception { get; set; }




            [MessagePackObject]
            public struct ScopeDescriptor
            {
                [Key(0)]
                public uint Id { get; set; }
                [Key(1)]
                public uint ParentId { get; set; }
                [Key(2)]
                public string Value { get; set; }
            }

            [MessagePackObject]
            public struct EventIdDescriptor
            {
                [Key(0)]
                public int Id { get; set; }
                [Key(1)]
                public string Name { get; set; }
            }

        }

    }

}
