// Auto-Generated with Welbelio.Glow.CodeGenerator
//
// DO NOT EDIT
//
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Analytics.GetStatistics
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("EntityId")] 
        public string? EntityId
        {
            get;
            set;
        }
        [Key("Service")] 
        public string? @Service
        {
            get;
            set;
        }
        [Key("Module")] 
        public string? @Module
        {
            get;
            set;
        }
        [Key("Endpoint")] 
        public string? @Endpoint
        {
            get;
            set;
        }
        [Key("Flags")] 
        public eFlags Flags
        {
            get;
            set;
        } = eFlags.None;
        [Flags]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum eFlags
        {
            None
        }
        [Key("MaxResults")] 
        public int MaxResults
        {
            get;
            set;
        }
        [Key("StartDate")] 
        public DateTime? StartDate
        {
            get;
            set;
        }
        [Key("EndDate")] 
        public DateTime? EndDate
        {
            get;
            set;
        }
        [Key("DescendingOrdering")] 
        public bool DescendingOrdering
        {
            get;
            set;
        }
        [Key("AggregationPeriod")] 
        public AggregationPeriod AggregationPeriod
        {
            get;
            set;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum StatisticsMetrics
        {
            RequestCount,
            IncomingRequestCount,
            RequestDuration_P0,
            RequestDuration_P50,
            RequestDuration_P75,
            RequestDuration_P95,
            RequestDuration_P100,
            ResponseStatusCodes_000,
            ResponseStatusCodes_2xx,
            ResponseStatusCodes_4xx,
            ResponseStatusCodes_5xx,
        }
        [Key("SelectedMetric")] 
        public StatisticsMetrics SelectedMetric
        {
            get;
            set;
        }
    }
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")] 
        public bool IsSuccess
        {
            get;
            set;
        }
        [Key("IsPermissionDenied")] 
        public bool IsPermissionDenied
        {
            get;
            set;
        }
        [Key("Message")] 
        public string? Message
        {
            get;
            set;
        }
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class StatisticsInfo
        {
            [Key("Service")] 
            public string? @Service
            {
                get;
                set;
            }
            [Key("Module")] 
            public string? @Module
            {
                get;
                set;
            }
            [Key("Endpoint")] 
            public string? @Endpoint
            {
                get;
                set;
            }
            [Key("RequestCount")] 
            public ulong RequestCount
            {
                get;
                set;
            }
            [Key("IncomingRequestCount")] 
            public ulong IncomingRequestCount
            {
                get;
                set;
            }
            [Key("RequestDuration")] 
            public Welbelio.MetricsPercentiles1<UInt32> RequestDuration
            {
                get;
                set;
            }
            [Key("ResponseStatusCodes_000")] 
            public ulong ResponseStatusCodes_000
            {
                get;
                set;
            }
            [Key("ResponseStatusCodes_2xx")] 
            public ulong ResponseStatusCodes_2xx
            {
                get;
                set;
            }
            [Key("ResponseStatusCodes_4xx")] 
            public ulong ResponseStatusCodes_4xx
            {
                get;
                set;
            }
            [Key("ResponseStatusCodes_5xx")] 
            public ulong ResponseStatusCodes_5xx
            {
                get;
                set;
            }
            [Key("DBQueryDuration")] 
            public Welbelio.MetricsPercentiles1<UInt32> DBQueryDuration
            {
                get;
                set;
            }
        }
        [Key("Endpoints")] 
        public List<StatisticsInfo>? Endpoints
        {
            get;
            set;
        }
        [Key("Modules")] 
        public List<StatisticsInfo>? Modules
        {
            get;
            set;
        }
        [Key("Services")] 
        public List<StatisticsInfo>? Services
        {
            get;
            set;
        }
    }
}
