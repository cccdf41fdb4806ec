/*
 * Describes what a metric row measures: an optional numeric id plus entity, service, module and
 * endpoint names, each nullable and length-capped by MaxLength using the public constants.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Lighthouse.MetricsDatabase;

public class MetricMetadata
{
    public const int MaxLength_EntityId = 256;
    public const int MaxLength_ServiceName = 1024;
    public const int MaxLength_ModuleName = 1024;
    public const int MaxLength_EndpointName = 1024;

    /// <summary>
    /// JsonIgnore keeps the database key out of JSON, so serialized metadata carries only its
    /// descriptive fields.
    /// </summary>
    [Key]
    [JsonIgnore]
    public long Id { get; set; }
    public long? QuantumSpaceId { get; set; }
    [MaxLength(MaxLength_EntityId)]
    public string? EntityId { get; set; }
    [MaxLength(MaxLength_ServiceName)]
    public string? ServiceName { get; set; }
    [MaxLength(MaxLength_ModuleName)]
    public string? ModuleName { get; set; }
    [MaxLength(MaxLength_EndpointName)]
    public string? EndpointName { get; set; }
}
