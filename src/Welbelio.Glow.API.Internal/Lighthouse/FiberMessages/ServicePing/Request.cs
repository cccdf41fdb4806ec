/*
 * Defines the ServicePing request, a single service's metrics report serialized as an
 * integer-keyed array. It starts with a timestamp, flags, deployment id and version, and health.
 * Host machine and own resource usage follow, then request, status, network and database query
 * statistics. Optional lists of health check reports and per-module, per-action statistics close
 * the report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    /// <summary>
    /// Only NONE is defined, so Flags is always 0 unless other values are cast in.
    /// </summary>
    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum eFlags : byte
    {
        NONE = 0,
    }

    [Key(0)]
    public DateTime Timestamp { get; set; }

    [Key(1)]
    public eFlags Flags { get; set; }



    [Key(2)]
    public long DeploymentId { get; set; }

    /// <summary>
    /// Unsigned 64-bit, while DeploymentId is a signed long.
    /// </summary>
    [Key(3)]
    public ulong DeploymentVersion { get; set; }




    [Key(4)]
    public byte Health { get; set; }




    [Key(5)]
    public byte HostMachine_CPU_Usage { get; set; }
    [Key(6)]
    public uint HostMachine_MemoryUsed_MB { get; set; }
    [Key(7)]
    public uint HostMachine_TotalPhysicalMemory_MB { get; set; }



    [Key(8)]
    public byte CPU_Usage { get; set; }
    [Key(9)]
    public uint MemoryUsed_MB { get; set; }
    [Key(10)]
    public byte Disk_Free { get; set; }
    [Key(11)]
    public byte Disk_Usage { get; set; }




    [Key(12)]
    public uint RequestCount { get; set; }
    [Key(13)]
    public Welbelio.MetricsPercentiles1<uint> RequestDuration { get; set; }

    [Key(14)]
    public uint ResponseStatusCodes_000 { get; set; }
    [Key(15)]
    public uint ResponseStatusCodes_2xx { get; set; }
    [Key(16)]
    public uint ResponseStatusCodes_4xx { get; set; }
    [Key(17)]
    public uint ResponseStatusCodes_5xx { get; set; }

    [Key(18)]
    public uint NetworkTx { get; set; }
    [Key(19)]
    public uint NetworkRx { get; set; }

    /// <summary>
    /// Database timing is reported here and per action, which the Ping request lacks.
    /// </summary>
    [Key(20)]
    public Welbelio.MetricsPercentiles1<uint> DBQueryDuration { get; set; }




    /// <summary>
    /// Keys 21 through 28 are unused, so those array slots are nil; the list itself is nullable and
    /// may be sent as nil.
    /// </summary>
    [Key(29)]
    public List<AppHealthCheckReportEntry>? AppHealthCheckReports { get; set; }




    /// <summary>
    /// Nullable, unlike the Ping request's lists, so a sender may omit module statistics entirely.
    /// </summary>
    [Key(30)]
    public List<ModuleDescriptor>? Modules { get; set; }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ModuleDescriptor
    {
        [Key(0)]
        [MessagePackFormatter(typeof(StringInterningFormatter))]
        public string Name { get; set; } = default!;

        /// <summary>
        /// Starts null even though the type is non-nullable.
        /// </summary>
        [Key(1)]
        public List<ActionDescriptor> Actions { get; set; } = default!;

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



            /// <summary>
            /// Key 7 is the last slot in an action's array.
            /// </summary>
            [Key(7)]
            public Welbelio.MetricsPercentiles1<uint> DBQueryDuration { get; set; }
        }
    }
}
