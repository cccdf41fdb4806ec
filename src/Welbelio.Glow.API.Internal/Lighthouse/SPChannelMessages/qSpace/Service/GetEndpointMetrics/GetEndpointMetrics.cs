/*
 * Defines a metrics query for one endpoint and the log it returns. The request narrows the query
 * by EntityId, Service, Module and Endpoint strings, a flags value, a MetricsLogCount and optional
 * start and end dates. The response answers with a list of MetricsDescriptor records. Each record
 * is stamped with a Timestamp and holds request counters, status-code bucket counters and
 * percentile summaries of request and database query duration.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [global::MessagePack.KeyAttribute ("EntityId")]
    public string EntityId { get; set; }

    [global::MessagePack.KeyAttribute ("Service")]
    public string Service { get; set; }

    [global::MessagePack.KeyAttribute ("Module")]
    public string Module { get; set; }

    [global::MessagePack.KeyAttribute ("Endpoint")]
    public string Endpoint { get; set; }

    [global::MessagePack.KeyAttribute ("Flags")]
    public eFlags Flags { get; set; }

    [global::MessagePack.KeyAttribute ("MetricsLogCount")]
    public int MetricsLogCount { get; set; }

    /// <summary>
    /// Both dates are nullable, so either bound can be left out and is then sent as nil rather than
    /// as a real date such as DateTime.MinValue.
    /// </summary>
    [global::MessagePack.KeyAttribute ("StartDate")]
    public global::System.DateTime? StartDate { get; set; }

    [global::MessagePack.KeyAttribute ("EndDate")]
    public global::System.DateTime? EndDate { get; set; }


    /// <summary>
    /// Marked as flags but declaring only None, so 0 is the only named value; since enums travel as
    /// their integer, any member added needs its own distinct bit so combinations still decode on
    /// both sides.
    /// </summary>
    [global::System.Flags]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public enum eFlags
    {
        None = 0
    }
}


[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class MetricsDescriptor : SafeType
{
    [global::MessagePack.KeyAttribute ("Timestamp")]
    public global::System.DateTime Timestamp { get; set; }

    [global::MessagePack.KeyAttribute ("RequestCount")]
    public ulong RequestCount { get; set; }

    [global::MessagePack.KeyAttribute ("IncomingRequestCount")]
    public ulong IncomingRequestCount { get; set; }

    [global::MessagePack.KeyAttribute ("RequestDuration")]
    public global::Welbelio.MetricsPercentiles1<uint> RequestDuration { get; set; }

    /// <summary>
    /// The status codes are kept as four separate unsigned 64-bit counters, 000, 2xx, 4xx and 5xx,
    /// with no field for the 1xx or 3xx ranges.
    /// </summary>
    [global::MessagePack.KeyAttribute ("ResponseStatusCodes_000")]
    public ulong ResponseStatusCodes_000 { get; set; }

    [global::MessagePack.KeyAttribute ("ResponseStatusCodes_2xx")]
    public ulong ResponseStatusCodes_2xx { get; set; }

    [global::MessagePack.KeyAttribute ("ResponseStatusCodes_4xx")]
    public ulong ResponseStatusCodes_4xx { get; set; }

    [global::MessagePack.KeyAttribute ("ResponseStatusCodes_5xx")]
    public ulong ResponseStatusCodes_5xx { get; set; }

    [global::MessagePack.KeyAttribute ("DBQueryDuration")]
    public global::Welbelio.MetricsPercentiles1<uint> DBQueryDuration { get; set; }
}


[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [global::MessagePack.KeyAttribute ("IsSuccess")]
    public bool IsSuccess { get; set; }

    [global::MessagePack.KeyAttribute ("IsPermissionDenied")]
    public bool IsPermissionDenied { get; set; }

    [global::MessagePack.KeyAttribute ("Message")]
    public string? Message { get; set; }

    
    /// <summary>
    /// Each entry carries its own Timestamp, so entries can be placed in time without relying on
    /// their position in the list; with no initializer, an unassigned list is sent as nil.
    /// </summary>
    [global::MessagePack.KeyAttribute ("MetricsLog")]
    public global::System.Collections.Generic.List<MetricsDescriptor> MetricsLog { get; set; }
}
