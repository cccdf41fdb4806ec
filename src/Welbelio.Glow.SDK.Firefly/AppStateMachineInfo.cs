/*
 * Describes one state machine instance and the record of each of its states. The non-generic base
 * holds the machine-level status, flags, limits, worker assignment and timestamps. The nested
 * StateInfoBase holds the data for each state run, and decodes its request and result bytes with
 * the serializer chosen by Serializer. AppStateMachineInfo<T> adds CurrentState and
 * SwitchingToState, typed by the caller's enum, and a list of StateInfo records that each carry a
 * State of that enum. Every enum-typed property is written to JSON as the member name.
 */
using System.Text.Json.Serialization;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly;

public abstract class AppStateMachineInfo {
    /// <summary>
    /// The setter is internal, so only code in this assembly can assign the id; callers can only
    /// read it.
    /// </summary>
    public Guid Id { get; internal set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppStateMachineStates Status { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppStateMachineFlags Flags { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AppStateMachineExecutionStates ExecutionState { get; set; }
    
    public string? Description { get; set; }
    
    public long DeploymentId { get; set; }
    public string? ParentRayId { get; set; }
    public string? RayId { get; set; }
    
    public int MaxTransitionCount { get; set; }
    
    public bool CompletionRequested { get; set; }
    public bool HasFailedState { get; set; }
    
    public string? AssignedToEntity { get; set; }
    public long AssignedAtTicks { get; set; }
    public DateTimeOffset? AssignmentTimeoutAt { get; set; }
    public DateTimeOffset AddedAt  { get; set; }
    public DateTimeOffset? CompletedAt  { get; set; }
    /// <summary>
    /// Abstract so that the generic subclass can supply the State property with the caller's enum
    /// type.
    /// </summary>
    public abstract class StateInfoBase {
        public long Id { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public AppStateMachineStateStates Status { get; set; }
        public bool CompleteFSM { get; set; }
        
        public int MaxRetries { get; set; }
        public TimeSpan ExecutionTime { get; set; }
        public string? ParentRayId { get; set; }
        public int StatusPercentage { get; set; }
        public string? StatusMessage { get; set; }
        public int Failures { get; set; }
        public string? FailureMessage { get; set; }
        public string? FailureException { get; set; }
        public byte[]? RequestData { get; set; }
        public byte[]? ResultData { get; set; }
        
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public AppDataSerializer Serializer { get; set; }

        public DateTimeOffset  AddedAt { get; set; }
        public DateTimeOffset? CompletedAt { get; set; }
        
        /// <summary>
        /// The serializer check runs before the null check, so an unknown Serializer throws even
        /// when RequestData is null. For Json or MsgPack with null RequestData, control falls
        /// through to return default. The matching serializer must be registered in services,
        /// because GetService returns null otherwise.
        /// </summary>
        public T? GetRequest<T>(IServiceProvider services) {
            if (Serializer == AppDataSerializer.Json) {
                if (this.RequestData is not null) 
                    return services.GetService<IJsonSerializer>()!.Deserialize<T>(this.RequestData);
            }
            else if (Serializer == AppDataSerializer.MsgPack) {
                if (this.RequestData is not null) 
                    return services.GetService<IMsgPackSerializer>()!.Deserialize<T>(this.RequestData);
            }
            else {
                throw new Exception("Unknown serializer");
            }
            return default;
        }
        /// <summary>
        /// Uses the same branching as GetRequest but reads ResultData: an unknown serializer
        /// throws, and null data yields default.
        /// </summary>
        public T? GetResults<T>(IServiceProvider services) {
            if (Serializer == AppDataSerializer.Json) {
                if (this.ResultData is not null) 
                    return services.GetService<IJsonSerializer>()!.Deserialize<T>(this.ResultData);
            }
            else if (Serializer == AppDataSerializer.MsgPack) {
                if (this.ResultData is not null) 
                    return services.GetService<IMsgPackSerializer>()!.Deserialize<T>(this.ResultData);
            } else {
                throw new Exception("Unknown serializer");
            }

            return default;
        }
    }
}



/// <summary>
/// Because T must be a struct enum, T? here is Nullable&lt;T&gt;, so CurrentState and
/// SwitchingToState can each be null.
/// </summary>
public sealed class AppStateMachineInfo<T> : AppStateMachineInfo where T : struct, Enum {
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public T? CurrentState { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public T? SwitchingToState { get; set; }
    
    public List<StateInfo>? States { get; set; }
    
    /// <summary>
    /// Nested in the generic class so that State has the same enum type T as the machine that owns
    /// it.
    /// </summary>
    public sealed class StateInfo : StateInfoBase {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public T State { get; set; }
    }
}
