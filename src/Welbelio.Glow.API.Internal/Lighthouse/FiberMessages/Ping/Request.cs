/*
 * Defines the Ping request, a nested metrics report. The top level carries entity and host machine
 * load figures and overall request statistics. It then holds a list of quantum spaces, each with a
 * list of services, each with a list of modules, each with a list of actions. Every level repeats
 * request count, duration percentiles and status code buckets. All members use integer keys, so
 * every object is serialized as an array whose positions are the key numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    /// <summary>
    /// Marked Flags so values can be combined bitwise; IsEphemeral is the lowest bit.
    /// </summary>
    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum eFlags : byte
    {
        NONE = 0,
        IsEphemeral = 0b0000_0001,
    }

    /// <summary>
    /// With integer keys each number is a fixed array slot, so renumbering, reusing or dropping a
    /// key breaks decoding between sender and receiver.
    /// </summary>
    [Key(0)]
    public DateTime Timestamp { get; set; }

    [Key(1)]
    public byte Health { get; set; }

    [Key(2)]
    public eFlags Flags { get; set; }



    /// <summary>
    /// Byte fields range 0 to 255, while memory figures are uint megabytes.
    /// </summary>
    [Key(3)]
    public byte Entity_CPU_Usage { get; set; }
    [Key(4)]
    public uint Entity_MemoryUsed_MB { get; set; }
    [Key(5)]
    public byte Entity_Disk_Free { get; set; }
    [Key(6)]
    public byte Entity_Disk_Usage { get; set; }



    [Key(7)]
    public byte HostMachine_CPU_Usage { get; set; }
    [Key(8)]
    public uint HostMachine_MemoryUsed_MB { get; set; }
    [Key(9)]
    public uint HostMachine_TotalPhysicalMemory_MB { get; set; }





    /// <summary>
    /// Counters are uint, so each holds values from 0 to 4,294,967,295.
    /// </summary>
    [Key(10)]
    public uint RequestCount { get; set; }
    [Key(11)]
    public Welbelio.MetricsPercentiles1<uint> RequestDuration { get; set; }

    /// <summary>
    /// Status counts fall into four buckets: 000, 2xx, 4xx and 5xx; there is no 3xx bucket.
    /// </summary>
    [Key(12)]
    public uint ResponseStatusCodes_000 { get; set; }
    [Key(13)]
    public uint ResponseStatusCodes_2xx { get; set; }
    [Key(14)]
    public uint ResponseStatusCodes_4xx { get; set; }
    [Key(15)]
    public uint ResponseStatusCodes_5xx { get; set; }

    [Key(16)]
    public uint NetworkTx { get; set; }
    [Key(17)]
    public uint NetworkRx { get; set; }



    /// <summary>
    /// The key jumps from 17 to 30, so in array form slots 18 through 29 are written as nil.
    /// </summary>
    [Key(30)]
    public List<QuantumSpaceDescriptor> QuantumSpaces { get; set; } = [];

    /// <summary>
    /// Key numbering restarts at 0 because each nested object is its own array.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class QuantumSpaceDescriptor
    {
        [Key(0)]
        public long Id { get; set; }

        [Key(1)]
        public long DeploymentId { get; set; }

        [Key(2)]
        public byte Health { get; set; }



        [Key(3)]
        public uint RequestCount { get; set; }
        /// <summary>
        /// Only the quantum space level reports blocked requests.
        /// </summary>
        [Key(4)]
        public uint BlockedRequestCount { get; set; }
        [Key(5)]
        public Welbelio.MetricsPercentiles1<uint> RequestDuration { get; set; }

        [Key(6)]
        public uint ResponseStatusCodes_000 { get; set; }
        [Key(7)]
        public uint ResponseStatusCodes_2xx { get; set; }
        [Key(8)]
        public uint ResponseStatusCodes_4xx { get; set; }
        [Key(9)]
        public uint ResponseStatusCodes_5xx { get; set; }

        [Key(10)]
        public uint NetworkTx { get; set; }
        [Key(11)]
        public uint NetworkRx { get; set; }

        /// <summary>
        /// Client connection counts appear only at this level.
        /// </summary>
        [Key(12)]
        public uint ConnectedClients { get; set; }
        [Key(13)]
        public uint ConnectedPushHubClients { get; set; }



        /// <summary>
        /// Keys 14 through 19 are unused, so those array slots are nil.
        /// </summary>
        [Key(20)]
        public List<ServiceDescriptor> Services { get; set; } = [];

        /// <summary>
        /// Per-service slice of the quantum space metrics.
        /// </summary>
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class ServiceDescriptor
        {
            [Key(0)]
            [MessagePackFormatter(typeof(StringInterningFormatter))]
            public string Name { get; set; } = default!;

            /// <summary>
            /// On a byte, default! is simply 0.
            /// </summary>
            [Key(1)]
            public byte Health { get; set; } = default!;


            [Key(2)]
            public uint RequestCount { get; set; }
            [Key(3)]
            public Welbelio.MetricsPercentiles1<uint> RequestDuration { get; set; }

            [Key(4)]
            public uint ResponseStatusCodes_000 { get; set; }
            [Key(5)]
            public uint ResponseStatusCodes_2xx { get; set; }
            [Key(6)]
            public uint ResponseStatusCodes_4xx { get; set; }
            [Key(7)]
            public uint ResponseStatusCodes_5xx { get; set; }

            [Key(8)]
            public uint NetworkTx { get; set; }
            [Key(9)]
            public uint NetworkRx { get; set; }



            /// <summary>
            /// Keys 10 through 19 are skipped, so those slots are nil when this list is written at
            /// key 20.
            /// </summary>
            [Key(20)]
            public List<ModuleDescriptor> Modules { get; set; } = [];

            [MessagePackObject]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public sealed class ModuleDescriptor
            {
                [Key(0)]
                [MessagePackFormatter(typeof(StringInterningFormatter))]
                public string Name { get; set; } = default!;

                /// <summary>
                /// Starts null, unlike the Services and Modules lists, which start empty.
                /// </summary>
                [Key(1)]
                public List<ActionDescriptor> Actions { get; set; } = default!;

                /// <summary>
                /// The leaf level: it has request and status counts but no network or health
                /// fields.
                /// </summary>
                [MessagePackObject]
                [EditorBrowsable(EditorBrowsableState.Never)]
                public sealed class ActionDescriptor
                {
                    [Key(0)]
                    [MessagePackFormatter(typeof(StringInterningFormatter))]
                    public string Name { get; set; } = default!;


                    [Key(1)]
                    public uint RequestCount { get; set; }
                    [Key(2)]
                    public Welbelio.MetricsPercentiles1<uint> RequestDuration { get; set; }

                    [Key(3)]
                    public uint ResponseStatusCodes_000 { get; set; }
                    [Key(4)]
                    public uint ResponseStatusCodes_2xx { get; set; }
                    [Key(5)]
                    public uint ResponseStatusCodes_4xx { get; set; }
                    [Key(6)]
                    public uint ResponseStatusCodes_5xx { get; set; }
                }
            }
        }
    }
}
