// The app state machine service: creates state machines in Lighthouse's distributed FSM store,
// moves them between states, manages buckets and single machines, and runs the bucket workers the
// service registered (AddAppStateMachineWorker). Requests go over the system fiber to Lighthouse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Welbelio.Glow.SDK.Firefly;
using Create = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create;
using SetFsmState = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SetFsmState;
using ManageFsm = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.ManageFsm;
using GetFSM = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM;
using CountFSMs = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.CountFSMs;
using Manage = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Manage;
using static Welbelio.Glow.SDK.Firefly.IAppStateMachineService;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

internal sealed partial class AppStateMachineService : IAppStateMachineService
{
    private readonly IServiceProvider services;
    private readonly IJsonSerializer serializer_json;
    private readonly IMsgPackSerializer serializer_msgPack;
    private readonly List<AppStateMachineBucketWorker> workers = new();
    private readonly List<Task> stopTasks = new();
    private readonly AsyncLocker jobRequestFloodingProtectionLocker = new();
    private readonly Dictionary<Type, string> bucketNames = new();
    private bool isStopping;

    private static readonly string Exchange = API.Internal.Fiber.AppBus.Constants.ExchangeName;

    public AppStateMachineService(IServiceProvider services, IJsonSerializer serializer_json, IMsgPackSerializer serializer_msgPack)
    {
        this.services = services;
        this.serializer_json = serializer_json;
        this.serializer_msgPack = serializer_msgPack;
    }

    private static Welbelio.Glow.Fiber.Kaleidoscope.Fiber fiber => Registry.SystemFiberMQ;

    private static string routingKey => fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicSharedToken, "Lighthouse", true);

    /// <summary>
    /// The bucket of a state machine enum: "FullName, AssemblyName" of the type.
    /// </summary>
    public string GetBucketNameFromType(Type fsmType)
    {
        lock (bucketNames)
        {
            if (!bucketNames.TryGetValue(fsmType, out var name))
                bucketNames[fsmType] = name = (fsmType.FullName + ", " + fsmType.AssemblyName()).WeakIntern();
            return name;
        }
    }

    /// <summary>
    /// Starts one bucket worker per registration (times its parallelism).
    /// </summary>
    public Task StartAsync()
    {
        var registrations = services.GetService<IEnumerable<FireflyAbstractionsExtensions.IAppStateMachineWorkerRegistration>>()?.As<FireflyAbstractionsExtensions.AppStateMachineWorkerRegistration>()?.ToList();
        if (registrations is null)
            return Task.CompletedTask;

        foreach (var reg in registrations)
        {
            var fsmType = reg.StateMachineType
                ?? reg.Type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IAppStateMachineWorker<>)).Select(i => i.GenericTypeArguments[0]).FirstOrDefault()
                ?? throw new Exception("Could not detect state machine type for worker '" + reg.Type.AssemblyQualifiedName_Portable() + "'");
            reg.StateMachineType = fsmType;
            reg.Bucket ??= GetBucketNameFromType(fsmType);

            int parallel = reg.GlobalSingleConsumer ? 1 : (reg.Parallelism > 0 ? reg.Parallelism : Environment.ProcessorCount * 5);
            for (int i = 0; i < parallel; i++)
            {
                var worker = (AppStateMachineBucketWorker)Activator.CreateInstance(typeof(AppStateMachineBucketWorker<>).MakeGenericType(fsmType),
                    this, services, reg, fiber, serializer_json, serializer_msgPack, jobRequestFloodingProtectionLocker)!;
                lock (workers) workers.Add(worker);
                // Started on the thread pool, as the job workers are: a single consumer's start
                // waits for its mutex and must not hold up the host.
                Welbelio.Extensions.IgnoreWarning(Task.Run(worker.StartAsync));
            }
        }
        return Task.CompletedTask;
    }

    public Task BeginStopAsync()
    {
        lock (stopTasks)
        {
            if (isStopping)
                return Task.CompletedTask;
            isStopping = true;
            lock (workers)
                foreach (var worker in workers)
                    stopTasks.Add(Task.Run(worker.StopAsync));
        }
        return Task.CompletedTask;
    }

    public async Task StopAsync()
    {
        await BeginStopAsync();
        List<Task> copy;
        lock (stopTasks)
            copy = stopTasks.ToList();
        await Task.WhenAll(copy);
    }

    private byte[]? serialize(object? data, AppDataSerializer serializer) => data is null ? null : serializer switch
    {
        AppDataSerializer.Json => System.Text.Encoding.UTF8.GetBytes(serializer_json.SerializeToString(data)),
        AppDataSerializer.MsgPack => serializer_msgPack.Serialize(data),
        _ => throw new NotSupportedException("serializer " + serializer)
    };

    private static async Task<TResponse> call<TResponse>(SDK.Fiber.FiberMsg request, CancellationToken cancellationToken) where TResponse : SDK.Fiber.FiberMsg
        => await fiber.CallAsync(Exchange, routingKey, request, cancellationToken) as TResponse ?? throw new Exception("no response");

    #region Create

    private sealed class CreateBuilder<T>(AppStateMachineService owner, T initState, object? data, CancellationToken cancellationToken, GlowAppScope scope, AppDataSerializer serializer) : IAppStateMachineCreateBuilder where T : struct, Enum
    {
        private string? description;
        private bool suppressIncidents;
        private bool autoDelete;
        private int maxTransitions;
        private readonly Dictionary<string, string> tags = new();

        public IAppStateMachineCreateBuilder WithDescription(string description) { this.description = description; return this; }
        public IAppStateMachineCreateBuilder SuppressIncidents(bool suppressIncidents = true) { this.suppressIncidents = suppressIncidents; return this; }
        public IAppStateMachineCreateBuilder AutoDelete(bool autoDelete = true) { this.autoDelete = autoDelete; return this; }
        public IAppStateMachineCreateBuilder WithTag(string tag) { tags[tag] = ""; return this; }
        public IAppStateMachineCreateBuilder WithTags(IEnumerable<string> tags) { foreach (var t in tags) this.tags[t] = ""; return this; }
        public IAppStateMachineCreateBuilder WithTag(string tag, string value) { tags[tag] = value; return this; }
        public IAppStateMachineCreateBuilder WithTags(IEnumerable<(string, string)> tags) { foreach (var (t, v) in tags) this.tags[t] = v; return this; }
        public IAppStateMachineCreateBuilder MaxStateTransitions(int maxTransitions) { this.maxTransitions = maxTransitions; return this; }

        public Task<AppStateMachineCreateResult> ApplyAsync() => ApplyAsync(cancellationToken);

        public async Task<AppStateMachineCreateResult> ApplyAsync(CancellationToken cancellationToken)
        {
            var bucket = owner.GetBucketNameFromType(typeof(T));
            var parentRay = FireflyLogger.GetCurrentContext()?._PhotonId.RayId;
            var request = new Create.Request
            {
                Bucket = bucket,
                Scope = scope,
                DisplayName = typeof(T).Name,
                Flags = (suppressIncidents ? AppStateMachineFlags.DisableFaultReporting : 0) | (autoDelete ? AppStateMachineFlags.DeleteOnComplete : 0),
                ParentRayId = parentRay,
                RayId = RayId.Generate(),
                Description = description!,
                MaxTransitionCount = maxTransitions,
                FSMStates = Enum.GetValues<T>().Distinct().ToDictionary(v => Convert.ToInt32(v), v => v.ToString()),
                Tags = tags.Count > 0 ? tags : null!,
                InitFSMState = Convert.ToInt32(initState),
                InitRequestData = owner.serialize(data, serializer)!,
                InitDataSerializer = serializer,
            };
            var response = await call<Create.Response>(request, cancellationToken);
            if (!response.IsSuccess)
                throw new Exception(response.Message ?? "Failed to create state machine");
            return new AppStateMachineCreateResult { BucketName = bucket, BucketDisplayName = typeof(T).Name, Scope = scope, StateMachineId = response.FSMId };
        }

        public TaskAwaiter<AppStateMachineCreateResult> GetAwaiter() => ApplyAsync().GetAwaiter();
    }

    public IAppStateMachineCreateBuilder CreateAsync<T>(T initState, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service) where T : struct, Enum
        => new CreateBuilder<T>(this, initState, null, cancellationToken, scope, AppDataSerializer.Json);

    public IAppStateMachineCreateBuilder CreateAsync<T>(T initState, object? initStateData, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service, AppDataSerializer serializer = AppDataSerializer.Json) where T : struct, Enum
        => new CreateBuilder<T>(this, initState, initStateData, cancellationToken, scope, serializer);

    #endregion

    #region Set state / complete

    private sealed class SetStateBuilder<T>(AppStateMachineService owner, Guid fsmId, IEnumerable<T>? fromStates, T toState, object? data, bool complete, CancellationToken cancellationToken, GlowAppScope scope, AppDataSerializer serializer) : IAppStateMachineSetStateBuilder<T> where T : struct, Enum
    {
        private int? retries;
        private bool allowSameState;

        public IAppStateMachineSetStateBuilder<T> WithRetries(int? retries) { this.retries = retries; return this; }
        public IAppStateMachineSetStateBuilder<T> AllowSameStateTransition() { allowSameState = true; return this; }

        public Task<AppStateMachineSetStateResult<T>> ApplyAsync() => ApplyAsync(cancellationToken);

        public async Task<AppStateMachineSetStateResult<T>> ApplyAsync(CancellationToken cancellationToken)
        {
            var bucket = owner.GetBucketNameFromType(typeof(T));
            var request = new SetFsmState.Request
            {
                Bucket = bucket,
                Scope = scope,
                FSMId = fsmId,
                OldStates = fromStates?.Select(s => Convert.ToInt32(s)).ToHashSet()!,
                MaxRetries = retries,
                CompleteFSM = complete,
                NewState = Convert.ToInt32(toState),
                ParentRayId = FireflyLogger.GetCurrentContext()?.RayId!,
                AllowSameStateTransition = allowSameState,
                Data = owner.serialize(data, serializer)!,
                DataSerializer = serializer,
            };
            var response = await call<SetFsmState.Response>(request, cancellationToken);
            if (!response.IsSuccess)
                throw new Exception(response.Message ?? "Failed to set state machine state");
            return new AppStateMachineSetStateResult<T>
            {
                BucketName = bucket,
                BucketDisplayName = typeof(T).Name,
                Scope = scope,
                StateMachineId = fsmId,
                NewstateId = response.NewStateId,
                FromState = (T)Enum.ToObject(typeof(T), response.FromUserStateId),
                ToState = toState,
            };
        }

        public TaskAwaiter<AppStateMachineSetStateResult<T>> GetAwaiter() => ApplyAsync().GetAwaiter();
    }

    public IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(Guid fsmId, T state, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, null, state, null, false, cancellationToken, scope, AppDataSerializer.Json);
    public IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(Guid fsmId, T state, object? data, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service, AppDataSerializer serializer = AppDataSerializer.Json) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, null, state, data, false, cancellationToken, scope, serializer);
    public IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(Guid fsmId, T fromState, T toState, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, [fromState], toState, null, false, cancellationToken, scope, AppDataSerializer.Json);
    public IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(Guid fsmId, T fromState, T toState, object? data, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service, AppDataSerializer serializer = AppDataSerializer.Json) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, [fromState], toState, data, false, cancellationToken, scope, serializer);
    public IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(Guid fsmId, IEnumerable<T> fromStates, T toState, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, fromStates, toState, null, false, cancellationToken, scope, AppDataSerializer.Json);
    public IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(Guid fsmId, IEnumerable<T> fromStates, T toState, object? data, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service, AppDataSerializer serializer = AppDataSerializer.Json) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, fromStates, toState, data, false, cancellationToken, scope, serializer);

    public IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(Guid fsmId, T state, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, null, state, null, true, cancellationToken, scope, AppDataSerializer.Json);
    public IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(Guid fsmId, T state, object? data, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service, AppDataSerializer serializer = AppDataSerializer.Json) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, null, state, data, true, cancellationToken, scope, serializer);
    public IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(Guid fsmId, T fromState, T toState, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, [fromState], toState, null, true, cancellationToken, scope, AppDataSerializer.Json);
    public IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(Guid fsmId, T fromState, T toState, object? data, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service, AppDataSerializer serializer = AppDataSerializer.Json) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, [fromState], toState, data, true, cancellationToken, scope, serializer);
    public IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(Guid fsmId, IEnumerable<T> fromStates, T toState, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, fromStates, toState, null, true, cancellationToken, scope, AppDataSerializer.Json);
    public IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(Guid fsmId, IEnumerable<T> fromStates, T toState, object? data, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Service, AppDataSerializer serializer = AppDataSerializer.Json) where T : struct, Enum
        => new SetStateBuilder<T>(this, fsmId, fromStates, toState, data, true, cancellationToken, scope, serializer);

    #endregion

    #region Management

    private sealed class BucketManagement(string bucket, GlowAppScope scope) : IAppStateMachineBucketManagment
    {
        private async Task manage(Manage.Request.Actions action, CancellationToken cancellationToken)
        {
            var response = await call<Manage.Response>(new Manage.Request { Bucket = bucket, Scope = scope, Action = action }, cancellationToken);
            if (!response.IsSuccess)
                throw new Exception(response.Message ?? ("Failed to " + action + " bucket"));
        }

        public Task EnableAsync(CancellationToken cancellationToken) => manage(Manage.Request.Actions.Enable, cancellationToken);
        public Task DisableAsync(CancellationToken cancellationToken) => manage(Manage.Request.Actions.Disable, cancellationToken);
        public Task PauseAsync(CancellationToken cancellationToken) => manage(Manage.Request.Actions.Pause, cancellationToken);
        public Task ResumeAsync(CancellationToken cancellationToken) => manage(Manage.Request.Actions.Continue, cancellationToken);

        public Task<long> CountAsync(CancellationToken cancellationToken) => CountAsync(new AppStateMachineListingOptions(), cancellationToken);

        public Task<long> CountAsync(Action<AppStateMachineListingOptions> options, CancellationToken cancellationToken)
        {
            var o = new AppStateMachineListingOptions();
            options?.Invoke(o);
            return CountAsync(o, cancellationToken);
        }

        public async Task<long> CountAsync(AppStateMachineListingOptions options, CancellationToken cancellationToken)
        {
            var response = await call<CountFSMs.Response>(new CountFSMs.Request
            {
                Queue = bucket,
                Scope = scope,
                Filter_TimestampFrom = options.Filter_Date_From?.UtcDateTime,
                Filter_TimestampTo = options.Filter_Date_To?.UtcDateTime,
                Filter_Completed = options.Filter_Completed,
                Filter_Running = options.Filter_Running,
                Filter_Faulted = options.Filter_Faulted,
                Filter_Canceled = options.Filter_Canceled,
                Filter_Tags = options.Filter_Tags.Count > 0 ? options.Filter_Tags.Select(kv => new CountFSMs.Request.TagFilter { Key = kv.Key, Value = kv.Value }).ToList() : null!,
            }, cancellationToken);
            if (!response.IsSuccess)
                throw new Exception("Failed to count state machines");
            return response.Count;
        }
    }

    private sealed class StateMachineManagement<T>(string bucket, GlowAppScope scope, Guid fsmId) : IAppStateMachineManagment<T> where T : struct, Enum
    {
        private async Task manage(ManageFsm.Request.Actions action, CancellationToken cancellationToken)
        {
            var response = await call<ManageFsm.Response>(new ManageFsm.Request { Bucket = bucket, Scope = scope, FsmId = fsmId, Action = action }, cancellationToken);
            if (!response.IsSuccess)
                throw new Exception(response.Message ?? ("Failed to " + action + " state machine"));
        }

        public Task DeleteStateMachineAsync(CancellationToken cancellationToken) => manage(ManageFsm.Request.Actions.Delete, cancellationToken);
        public Task CancelStateMachineAsync(CancellationToken cancellationToken) => manage(ManageFsm.Request.Actions.Cancel, cancellationToken);

        public async Task<AppStateMachineInfo<T>> GetStateMachineInfoAsync(CancellationToken cancellationToken, bool loadDataPayload = false)
        {
            var r = await call<GetFSM.Response>(new GetFSM.Request { Bucket = bucket, Scope = scope, FsmId = fsmId, LoadDataPayload = loadDataPayload }, cancellationToken);
            if (!r.IsSuccess)
                throw new Exception("State machine not found");

            T? stateOf(long? stateId) => stateId is long id && r.States?.FirstOrDefault(s => s.Id == id) is { } s ? (T)Enum.ToObject(typeof(T), s.UserStateId) : null;

            var info = new AppStateMachineInfo<T>
            {
                Status = r.State,
                Flags = r.Flags,
                ExecutionState = r.ExecutionState,
                Description = r.Description,
                DeploymentId = r.DeploymentId,
                ParentRayId = r.ParentRayId,
                RayId = r.RayId,
                MaxTransitionCount = r.MaxTransitionCount,
                CompletionRequested = r.CompletionRequested,
                HasFailedState = r.HasFailedState,
                AssignedToEntity = r.AssignedToEntity,
                AssignedAtTicks = r.AssignedAtTicks,
                AssignmentTimeoutAt = r.AssignmentTimeoutAtTicks is long t ? new DateTimeOffset(t, TimeSpan.Zero) : null,
                AddedAt = new DateTimeOffset(r.AddedAtTicks, TimeSpan.Zero),
                CompletedAt = r.CompletedAtTicks > 0 ? new DateTimeOffset(r.CompletedAtTicks, TimeSpan.Zero) : null,
                CurrentState = stateOf(r.CurrentStateId),
                SwitchingToState = stateOf(r.SwitchingToStateId),
                States = r.States?.Select(s => new AppStateMachineInfo<T>.StateInfo
                {
                    Id = s.Id,
                    State = (T)Enum.ToObject(typeof(T), s.UserStateId),
                    Status = s.State,
                    CompleteFSM = s.CompleteFSM,
                    MaxRetries = s.MaxRetries,
                    ExecutionTime = TimeSpan.FromMilliseconds(s.ExecutionTimeMS),
                    ParentRayId = s.ParentRayId,
                    StatusPercentage = s.StatusPercentage,
                    StatusMessage = s.StatusMessage,
                    Failures = s.Failures,
                    FailureMessage = s.FailureMessage,
                    FailureException = s.FailureException,
                    RequestData = s.RequestData,
                    ResultData = s.ResultData,
                    Serializer = s.Serializer,
                    AddedAt = new DateTimeOffset(s.AddedAtTicks, TimeSpan.Zero),
                    CompletedAt = s.CompletedAtTicks > 0 ? new DateTimeOffset(s.CompletedAtTicks, TimeSpan.Zero) : null,
                }).ToList(),
            };
            info.Id = fsmId;
            return info;
        }
    }

    public IAppStateMachineBucketManagment ManageBucket<TStateMachineType>(GlowAppScope scope = GlowAppScope.Service) => ManageBucket(typeof(TStateMachineType), scope);

    public IAppStateMachineBucketManagment ManageBucket(Type fsmType, GlowAppScope scope = GlowAppScope.Service) => new BucketManagement(GetBucketNameFromType(fsmType), scope);

    public IAppStateMachineBucketManagment ManageBucket(string bucket, GlowAppScope scope = GlowAppScope.Service) => new BucketManagement(bucket, scope);

    public IAppStateMachineManagment<T> ManageStateMachine<T>(Guid fsmId, GlowAppScope scope = GlowAppScope.Service) where T : struct, Enum
        => new StateMachineManagement<T>(GetBucketNameFromType(typeof(T)), scope, fsmId);

    #endregion
}
