/*
 * Holds the full record of one background job: its identity, type, serializer, request and result
 * bytes, progress and failure details, worker assignment and timestamps. Enum properties are
 * written to JSON as their names, not as numbers. GetResults decodes ResultData by asking the
 * service container for the serializer that matches the Serializer property.
 */
using System.Text.Json.Serialization;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly;

public sealed class AppJobInfo {
    public Guid             Id               { get; set; }
    /// <summary>
    /// Written as the enum member name in JSON, so renaming a member changes the stored text.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppJobTypes      JobType          { get; set; } // OneTime or Recurring
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppDataSerializer Serializer      { get; set; } // MsgPack or Json
    public long             DeploymentId     { get; set; }
    public string?          RayId            { get; set; }
    public string?          ParentRayId      { get; set; }
    public int              MaxRetries       { get; set; }
    public string?          CronExpression   { get; set; }
    public string?          Description      { get; set; }
    public int              RunCount         { get; set; }
    /// <summary>
    /// Raw bytes encoded with the format named by Serializer; they stay undecoded until read
    /// through a matching serializer.
    /// </summary>
    public byte[]?          RequestData      { get; set; }
    public byte[]?          ResultData       { get; set; }
    public Dictionary<string, string>? Tags  { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppJobStates     State            { get; set; }
    public TimeSpan         ExecutionTime    { get; set; }
    public int              StatusPercentage { get; set; }
    public string?          StatusMessage    { get; set; }
    public int              Failures         { get; set; }
    public string?          FailureMessage   { get; set; }
    public string?          FailureException { get; set; }
    
    public string?          AssignedToEntity { get; set; }
    public DateTimeOffset?   AssignmentTimeoutAt { get; set; }
    public DateTimeOffset    AddedAt            { get; set; }
    public DateTimeOffset    EditAt             { get; set; }
    
    /// <summary>
    /// Returns default when ResultData is null, and throws for any Serializer value other than Json
    /// or MsgPack. The matching serializer must be registered in services: GetService returns null
    /// otherwise, and calling Deserialize on that throws a NullReferenceException.
    /// </summary>
    public T? GetResults<T>(IServiceProvider services) {
        if (Serializer == AppDataSerializer.Json) {
            if (this.ResultData is not null) 
                return services.GetService<IJsonSerializer>()!.Deserialize<T>(this.ResultData);
            return default;
        }
        if (Serializer == AppDataSerializer.MsgPack) {
            if (this.ResultData is not null) 
                return services.GetService<IMsgPackSerializer>()!.Deserialize<T>(this.ResultData);
            return default;
        }
        throw new Exception("Unknown serializer");
    }
}
