/*
 * Runs one state-machine bucket: it repeatedly asks the message bus for a pending state-machine
 * step, runs it through the registered worker type, and posts the outcome back. StartAsync
 * optionally waits for a scope-and-bucket mutex, then starts two periodic workers.
 * JobRequestHandler polls, runs each job via runJob and submits the result, while
 * periodicWorker_StatusUpdate_Handler reports progress of the running job. The two loops share the
 * RunningJob fields under lock(this), and one JobRunContext and one FSMBuilder are reused across
 * runs. StopAsync cancels the lock wait, stops both workers and releases the mutex.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using RequestJob = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.RequestJob;
using SubmitResult = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitResult;
using SubmitStatus = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitStatus;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.Helpers;
using static Welbelio.Glow.SDK.Firefly.IAppMutexService;
using static Welbelio.Glow.SDK.Firefly.IAppStateMachineService;
using System.Threading.RateLimiting;
using static Welbelio.Glow.SDK.Firefly.FireflyAbstractionsExtensions;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

internal sealed class AppStateMachineBucketWorker<T> : AppStateMachineBucketWorker
    where T : struct, Enum
{
    /// <summary>
    /// Context handed to the user's handlers for one run. A single instance is reused for every job
    /// and cleared by Reset at the start of each run. Progress and Status are write-only and write
    /// straight into the owner's RunningJob fields, which the status updater reads. The SetState
    /// and Complete overloads forward to the state machine service with this context's
    /// StateMachineId.
    /// </summary>
    sealed class JobRunContext : IAppStateMachineExecutionContext<T>
    {
        public AppStateMachineBucketWorker<T> Owner;
        public string Bucket => Owner.Queue;
        public long DeploymentId { get; set; }
        public Guid StateMachineId { get; set; }
        public long StateId { get; set; }
        public int FromStateValue { get; set; }
        public int ToStateValue { get; set; }
        public T FromState { get; set; }
        public T ToState { get; set; }
        public int RunCount { get; set; }

        public int Progress
        {
            set
            {
                Owner.RunningJobPercentage = value;
            }
        }

        public string? Status
        {
            set
            {
                Owner.RunningJobStatus = value;
            }
        }

        public object? Result { get; set; }
        public byte[]? Data { get; set; }
        public AppDataSerializer Serializer { get; set; }
        internal bool IsFaulted { get; set; }
        internal Exception? FaultedException { get; set; }
        internal string? FaultedMessage { get; set; }
        internal DateTimeOffset? RescheduleRunAtTime { get; set; }
        internal bool IsCancelled { get; set; }

        public void Faulted(Exception exception)
        {
            IsFaulted = true;
            FaultedException = exception;
        }

        public void Faulted(string message)
        {
            IsFaulted = true;
            FaultedMessage = message;
        }

        public void Faulted(Exception exception, string message)
        {
            IsFaulted = true;
            FaultedException = exception;
            FaultedMessage = message;
        }

        public void Reschedule(TimeSpan timespan)
        {
            // DateTime.UtcNow converts implicitly to a DateTimeOffset with zero offset, so the
            // stored time is UTC. Once any Reschedule is set, the run is reported as rescheduled
            // and not as completed.
            RescheduleRunAtTime = DateTime.UtcNow.Add(timespan);
        }

        public void Reschedule(DateTimeOffset runAtTime)
        {
            RescheduleRunAtTime = runAtTime;
        }

        public void Cancel(string message)
        {
            // The message goes into FaultedMessage, which JobRequestHandler logs as the
            // cancellation reason and sends as ErrorMessage.
            IsCancelled = true;
            FaultedMessage = message;
        }

        public void Cancel()
        {
            IsCancelled = true;
        }

        /// <summary>
        /// A null or empty payload returns default(TData) without using a serializer. Otherwise the
        /// job's serializer picks JSON or MessagePack, and any other serializer value throws.
        /// </summary>
        public TData? GetData<TData>()
        {
            if (Data is null || Data.Length == 0)
                return default;

            if (Serializer == AppDataSerializer.Json)
                return Owner.serializer_json.Deserialize<TData>(Data);

            if (Serializer == AppDataSerializer.MsgPack)
                return Owner.serializer_msgPack.Deserialize<TData>(Data);

            throw new Exception("Unknown serializer");
        }

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(T state, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core)
            => Owner.AppStateMachineService.SetStateAsync(StateMachineId, state, cancellationToken, scope);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(T state, object? data, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core, AppDataSerializer serializer = AppDataSerializer.Json)
            => Owner.AppStateMachineService.SetStateAsync(StateMachineId, state, data, cancellationToken, scope, serializer);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(T fromState, T toState, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core)
            => Owner.AppStateMachineService.SetStateAsync(StateMachineId, fromState, toState, cancellationToken, scope);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(T fromState, T toState, object? data, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core, AppDataSerializer serializer = AppDataSerializer.Json)
            => Owner.AppStateMachineService.SetStateAsync(StateMachineId, fromState, toState, data, cancellationToken, scope, serializer);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(IEnumerable<T> fromStates, T toState, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core)
            => Owner.AppStateMachineService.SetStateAsync(StateMachineId, fromStates, toState, cancellationToken, scope);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(IEnumerable<T> fromStates, T toState, object? data, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core, AppDataSerializer serializer = AppDataSerializer.Json)
            => Owner.AppStateMachineService.SetStateAsync(StateMachineId, fromStates, toState, data, cancellationToken, scope, serializer);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(T state, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core)
            => Owner.AppStateMachineService.CompleteAsync(StateMachineId, state, cancellationToken, scope);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(T state, object? data, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core, AppDataSerializer serializer = AppDataSerializer.Json)
            => Owner.AppStateMachineService.CompleteAsync(StateMachineId, state, data, cancellationToken, scope, serializer);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(T fromState, T toState, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core)
            => Owner.AppStateMachineService.CompleteAsync(StateMachineId, fromState, toState, cancellationToken, scope);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(T fromState, T toState, object? data, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core, AppDataSerializer serializer = AppDataSerializer.Json)
            => Owner.AppStateMachineService.CompleteAsync(StateMachineId, fromState, toState, data, cancellationToken, scope, serializer);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(IEnumerable<T> fromStates, T toState, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core)
            => Owner.AppStateMachineService.CompleteAsync(StateMachineId, fromStates, toState, cancellationToken, scope);

        public IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(IEnumerable<T> fromStates, T toState, object? data, CancellationToken cancellationToken,
            GlowAppScope scope = GlowAppScope.Core, AppDataSerializer serializer = AppDataSerializer.Json)
            => Owner.AppStateMachineService.CompleteAsync(StateMachineId, fromStates, toState, data, cancellationToken, scope, serializer);

        /// <summary>
        /// Data and Serializer are not cleared here, because runJob assigns them right after.
        /// Setting Progress and Status goes through their setters, so it also zeroes the owner's
        /// RunningJobPercentage and RunningJobStatus.
        /// </summary>
        public void Reset()
        {
            DeploymentId = 0;
            StateMachineId = default;
            StateId = 0;
            FromStateValue = 0;
            ToStateValue = 0;
            FromState = default;
            ToState = default;
            RunCount = 0;
            Progress = 0;
            Status = null;
            Result = null;
            IsFaulted = false;
            FaultedException = null;
            FaultedMessage = null;
            RescheduleRunAtTime = null;
            IsCancelled = false;
        }
    }

    private static readonly string Exchange = API.Internal.Fiber.AppBus.Constants.ExchangeName;
    /// <summary>
    /// Shared by every run of this worker. Values written by one job stay in it until the next
    /// runJob calls Reset.
    /// </summary>
    private readonly JobRunContext reusableContext = new();
    private readonly IServiceProvider rootServiceProvider;
    private readonly string Queue;
    private readonly GlowAppScope Scope;
    private readonly Type WorkerType;
    private readonly ILogger logger;
    private readonly RateLimiter? RateLimiter;
    private readonly AppStateMachineWorkerHelpers.IAppStateMachineWorkerController? UserController;
    private readonly AppStateMachineService AppStateMachineService;
    /// <summary>
    /// Passed to each bus call both as its current Value and as the ResponseProducerId ref, so
    /// polls and submits can keep targeting the consumer recorded there.
    /// </summary>
    private readonly AsyncRef<uint> PreferredConsumer = new();
    private readonly Welbelio.Glow.Fiber.Kaleidoscope.Fiber FiberMQ;
    private readonly string RoutingKey;
    private readonly RequestJob.Request PollRequest;
    private readonly IJsonSerializer serializer_json;
    private readonly IMsgPackSerializer serializer_msgPack;
    /// <summary>
    /// Supplied by the caller, so several bucket workers can share it and limit how many polls are
    /// in flight at once.
    /// </summary>
    private readonly AsyncLocker JobRequestFloodingProtectionLocker;
    private readonly PeriodicWorker periodicWorker_JobRequest;
    /// <summary>
    /// Counts consecutive empty polls for backoff. It stays between 0 and 10 and is reset when a
    /// job arrives.
    /// </summary>
    private int extraDelayMultiplier;
    private CancellationTokenSource pollInteruptCTS = new();
    private readonly bool IsGlobalSingleton;
    private readonly string GlobalSingletonMutexKey;
    private readonly CancellationTokenSource GlobalSingletonLockCancellationTokenSource;
    /// <summary>
    /// Stays null unless the singleton mutex was acquired. Polling stops as soon as the handler
    /// reports it is no longer valid.
    /// </summary>
    private IAppMutexHandler? GlobalSingletonLockHandler;
    /// <summary>
    /// The RunningJob fields are written in the job loop under lock(this) and snapshotted under the
    /// same lock by the status handler. The context's Progress and Status setters also write the
    /// percentage and status during a run.
    /// </summary>
    private TimespanEx RunningJobStartedTimestamp;
    private Guid? RunningJobId;
    private long RunningJobStateId;
    private int RunningJobPercentage;
    private string? RunningJobStatus;
    private readonly PeriodicWorker periodicWorker_StatusUpdate;
    /// <summary>
    /// These hold the last values sent and when they were sent, so unchanged status is not resent
    /// too often.
    /// </summary>
    private string? old_msg;
    private int old_progress;
    private TimespanEx last_update_timestamp = TimespanEx.CacheTimestampInit;

    /// <summary>
    /// Handler tables filled by IAppStateMachineWorkerEx.Build. They are kept between runs while
    /// the same worker instance is seen.
    /// </summary>
    private readonly FSMBuilder reusableFSMBuilder = new();

    public AppStateMachineBucketWorker(AppStateMachineService appStateMachineService, IServiceProvider services,
        AppStateMachineWorkerRegistration registration, Welbelio.Glow.Fiber.Kaleidoscope.Fiber FiberMQ, IJsonSerializer serializer_json, IMsgPackSerializer serializer_msgPack,
        AsyncLocker JobRequestFloodingProtectionLocker)
    {
        this.AppStateMachineService = appStateMachineService;
        rootServiceProvider = services;
        Queue = registration.Bucket;
        Scope = registration.Scope;
        WorkerType = registration.Type;
        RateLimiter = registration.RateLimiter;
        UserController = registration.Controller;
        this.FiberMQ = FiberMQ;
        this.serializer_json = serializer_json;
        this.serializer_msgPack = serializer_msgPack;
        this.JobRequestFloodingProtectionLocker = JobRequestFloodingProtectionLocker;
        IsGlobalSingleton = registration.GlobalSingleConsumer;

        // Resolves ILogger<> closed over the registered worker type, so log entries appear under
        // the user's worker category.
        logger = (services.GetRequiredService(typeof(ILogger<>).MakeGenericType(registration.Type)) as ILogger)!;
        reusableContext = new JobRunContext { Owner = this };

        if (IsGlobalSingleton)
        {
            GlobalSingletonLockCancellationTokenSource = new();
            // The key combines scope and bucket, so only one holder of the mutex can consume a
            // given scope-and-bucket pair.
            GlobalSingletonMutexKey = "$sys$-fsm-single-" + registration.Scope.ToString() + "-" + registration.Bucket;
        }

        // One routing key serves the poll, submit and status messages.
        RoutingKey = FiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicSharedToken, "Lighthouse", true);

        // Built once and reused for every poll, since queue, scope and deployment do not change.
        PollRequest = new RequestJob.Request()
        {
            Queue = this.Queue,
            Scope = this.Scope,
            DeploymentId = Program.DeploymentId,
        };

        // Both periodic workers are only created here. StartAsync starts them once any singleton
        // lock is held.
        periodicWorker_JobRequest = new(JobRequestHandler, TimespanEx.FromSeconds(1), false, TimespanEx.FromSeconds(10));
        periodicWorker_StatusUpdate = new(periodicWorker_StatusUpdate_Handler, TimespanEx.FromSeconds(1), false, TimespanEx.FromSeconds(10));
    }

    /// <summary>
    /// For a global singleton, this blocks until the mutex is obtained or cancelled. If cancelled,
    /// the periodic workers are never started. Other failures are reported through DebugEx.Assert
    /// and swallowed.
    /// </summary>
    public override async Task StartAsync()
    {
        try
        {
            if (IsGlobalSingleton)
            {
                logger.LogInformation("Attempting to get qspace lock for AppFSM bucket " + Queue + "...");
                var mutexService = rootServiceProvider.GetService<IAppMutexService>()!;
                await Task.Delay(1000);

                while (true)
                {
                    try
                    {
                        // The check runs before each attempt so that StopAsync can end the retry
                        // loop. Returning here leaves both periodic workers stopped.
                        if (GlobalSingletonLockCancellationTokenSource.IsCancellationRequested)
                            return;

                        // The loop exits only once LockAsync returns a handler. Any other error
                        // waits one second and tries again.
                        GlobalSingletonLockHandler = await mutexService.LockAsync(GlobalSingletonMutexKey,
                            GlobalSingletonLockCancellationTokenSource.Token, GlowAppScope.System);

                        break;
                    }
                    catch (OperationCanceledException)
                    {
                        return;
                    }
                    catch (Exception e)
                    {
                        DebugEx.Assert(e);
                        await Task.Delay(1000);
                    }
                }

                logger.LogInformation("Got qspace lock for AppFSM bucket " + Queue);
            }

            periodicWorker_JobRequest.Start();
            periodicWorker_StatusUpdate.Start();
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception e)
        {
            DebugEx.Assert(e, "AppStateMachineBucketWorker start failed");
        }
    }

    /// <summary>
    /// One pass of the job loop. Each iteration takes the shared flooding lock, polls for a job,
    /// releases the lock, optionally waits for a rate-limit permit, runs the job, and submits the
    /// outcome. Any empty poll, failed poll, pause, lost singleton lock or busy lock ends the pass
    /// and returns control to the periodic worker.
    /// </summary>
    async ValueTask JobRequestHandler(CancellationToken cancellationToken)
    {
        try
        {
            var fiberMQ = this.FiberMQ;

            // A null controller counts as not paused.
            while (!cancellationToken.IsCancellationRequested && !(UserController?.IsPaused ?? false))
            {
                if (GlobalSingletonLockHandler != null && !GlobalSingletonLockHandler.IsValid)
                    break;

                RequestJob.Response? job = null;

                // The try is non-blocking. If another holder has the lock, this pass ends without
                // polling.
                if (!JobRequestFloodingProtectionLocker.TryGetLock())
                    break;

                try
                {
                    if (fiberMQ.IsDisposed)
                        throw new OperationCanceledException("Fiber closed");

                    // The poll waits at most 60 seconds for a reply.
                    var result = await fiberMQ.CallAsync(Exchange, RoutingKey, PollRequest, cancellationToken,
                        Timeout: TimespanEx.FromSeconds(60), PreferredConsumer: PreferredConsumer.Value, ResponseProducerId: PreferredConsumer);

                    // Any reply that is not a successful response carrying a non-default FSMId and
                    // a nonzero StateId counts as "no job".
                    if (result is not RequestJob.Response r ||
                        !r.IsSuccess ||
                        r.FSMId == default ||
                        r.StateId == 0)
                    {
                        // Backoff grows by 0.25 s for each empty poll in a row. The third empty
                        // poll waits 1 + 0.25 × 3 = 1.75 s, and from the tenth on the wait stays
                        // at 3.5 s.
                        extraDelayMultiplier = (extraDelayMultiplier + 1).Clamp(0, 10);
                        await Task.Delay(TimeSpan.FromSeconds(1 + .25 * extraDelayMultiplier));
                        break;
                    }

                    job = r;
                }
                catch
                {
                    // Every poll failure waits 35 seconds before ending the pass, including a
                    // closed fiber, a timeout or a cancellation. This wait does not observe the
                    // token.
                    await Task.Delay(TimeSpan.FromSeconds(35));
                    break;
                }
                finally
                {
                    // The lock covers only the poll, so a long-running job does not hold up other
                    // workers that share it.
                    JobRequestFloodingProtectionLocker.ReleaseLock();
                }

                if (job is null)
                    break;

                IDisposable? rateLimitLease = null;

                // The step runs only once a permit is granted, so it stays within the rate limit.
                // The lease is kept and disposed after the submit.
                if (RateLimiter != null)
                    rateLimitLease = await AppJobQueueWorker.AcquireGrantedLeaseAsync(RateLimiter, cancellationToken);

                byte[]? resultData = null;
                Exception? fault = null;
                bool isFaulted = false;

                try
                {
                    // A job arrived, so backoff starts again from one second.
                    extraDelayMultiplier = 0;

                    // Publishes the running job for the status updater. Percentage and status
                    // start empty for each job.
                    lock (this)
                    {
                        RunningJobId = job.FSMId;
                        RunningJobStateId = job.StateId;
                        RunningJobPercentage = 0;
                        RunningJobStatus = null;
                        RunningJobStartedTimestamp = TimespanEx.GetTimeStamp();
                    }

                    // The cast unboxes an int, which succeeds only when T's underlying type is
                    // int.
                    var toState = (T)(object)job.UserStateId;
                    var fromState = (T)(object)job.FromUserStateId;

                    var timestampA = TimespanEx.GetTimeStamp();

                    try
                    {
                        // An AppStateMachineFaultedException marks the run as faulted. Any other
                        // exception is kept as the fault but leaves isFaulted false, so it is
                        // reported only as not completed.
                        resultData = await runJob(job, toState, fromState, cancellationToken);
                    }
                    catch (AppStateMachineFaultedException f)
                    {
                        isFaulted = true;
                        fault = f;
                    }
                    catch (Exception e)
                    {
                        fault = e;
                    }
                    finally
                    {
                        // Clearing here drops the payload references. Any Result has already been
                        // serialized inside runJob.
                        reusableContext.Data = null;
                        reusableContext.Result = null;
                    }

                    var timestampB = TimespanEx.GetTimeStamp();

                    // The flags are read from the context after the run. They remain there because
                    // the context is reset only at the start of the next run.
                    var rescheduled = reusableContext?.RescheduleRunAtTime.HasValue ?? false;
                    var cancelled = reusableContext?.IsCancelled ?? false;

                    var faultMessage = reusableContext.FaultedMessage;
                    // Faults reported through context.Faulted are merged with caught exceptions. A
                    // caught exception takes precedence over the context's exception.
                    isFaulted |= reusableContext.IsFaulted;
                    fault ??= reusableContext.FaultedException;

                    // Only one log entry is written, in this order of precedence: cancelled,
                    // rescheduled, faulted, then a plain exception.
                    if (cancelled)
                        logger.Information("state-processing has been canceled. {reason} ", faultMessage);
                    else if (rescheduled)
                        logger.Information("state-processing has been rescheduled for {datetimeUTC}", reusableContext?.RescheduleRunAtTime?.ToUniversalTime());
                    else if (isFaulted)
                    {
                        if (fault is not null)
                            logger.Error(fault, "state-processing produced fault. {fault message} ", faultMessage);
                        else
                            logger.Information("state-processing produced fault. {fault message} ", faultMessage);
                    }
                    else if (fault is not null)
                        logger.Error(fault, "Exception caught while processing state");

                    // The running-job fields are cleared before submitting, so the status updater
                    // stops reporting this job.
                    lock (this)
                    {
                        RunningJobStartedTimestamp = TimespanEx.Zero;
                        RunningJobId = default;
                        RunningJobStateId = 0;
                        RunningJobPercentage = 0;
                        RunningJobStatus = null;
                    }

                    // The run counts as completed only when nothing was faulted, rescheduled,
                    // cancelled or thrown. For example, a handler that only calls Reschedule gives
                    // IsFaulted false, CompletedSuccessfully false and RescheduleAt set.
                    // ErrorMessage prefers the trimmed context message over the exception's
                    // message.
                    var submitRequest = new SubmitResult.Request()
                    {
                        Bucket = Queue,
                        Scope = Scope,
                        FsmId = job.FSMId,
                        StateId = job.StateId,
                        IsFaulted = isFaulted,
                        IsCancelled = cancelled,
                        CompletedSuccessfully = !isFaulted && !rescheduled && !cancelled && fault == null,
                        ErrorMessage = faultMessage?.TrimOrNull() ?? fault?.Message,
                        Exception = fault?.ToJSON(indent: false),
                        ExecutionTimeMilliseconds = (timestampB - timestampA).MillisecondsI,
                        ResultData = resultData,
                        RescheduleAt = reusableContext?.RescheduleRunAtTime?.ToUniversalTime()
                    };

                    // A failed or unsuccessful submit is not retried; it is followed only by a
                    // short random pause. A cancellation is not caught here, so it leaves the loop
                    // and is logged by the outer catch.
                    try
                    {
                        if (fiberMQ.IsDisposed)
                            throw new OperationCanceledException("Fiber closed");

                        var _result = await fiberMQ.CallAsync(Exchange, RoutingKey, submitRequest, cancellationToken, PreferredConsumer: PreferredConsumer.Value);

                        if (_result is not SubmitResult.Response _r || !_r.IsSuccess)
                            throw new Exception("err");
                    }
                    catch (Exception e) when (e is not OperationCanceledException)
                    {
                        await Task.Delay(MathTools.GetRandomNumber(10, 250));
                    }
                }
                finally
                {
                    // The lease covers both the run and the submit, and is released even when
                    // either throws.
                    rateLimitLease?.Dispose();
                }

                // Returns without yielding when shutdown was requested during the run.
                if (cancellationToken.IsCancellationRequested)
                    return;

                fault = null;
                resultData = null;

                // Yields before the next poll so that the next iteration does not run inline.
                await Task.Yield();
            }
        }
        catch (Exception ex)
        {
            // Anything that escapes ends this pass only. The periodic worker can still invoke the
            // handler again.
            logger.LogError(ex, "Error in app job worker for queue '" + Queue + "'");
        }
    }

    /// <summary>
    /// A non-generic base lets one dictionary hold data handlers of different TData types.
    /// </summary>
    private abstract class FSMBuilderTypedDataHandler
    {
        public abstract Task Invoke(IAppStateMachineExecutionContext<T> context, CancellationToken cancellationToken);
    }

    private sealed class FSMBuilderTypedDataHandler<TData> : FSMBuilderTypedDataHandler
    {
        private readonly IAppStateMachineBuilder<T>.StateHandlerWithDataDelegate<TData> handler;

        public FSMBuilderTypedDataHandler(IAppStateMachineBuilder<T>.StateHandlerWithDataDelegate<TData> handler)
        {
            this.handler = handler;
        }

        /// <summary>
        /// Deserializes the payload with the job's serializer before calling the handler. Data may
        /// be default when the payload is empty.
        /// </summary>
        public override Task Invoke(IAppStateMachineExecutionContext<T> context, CancellationToken cancellationToken)
        {
            var data = context.GetData<TData>();
            return handler.Invoke(context, data!, cancellationToken);
        }
    }

    /// <summary>
    /// Collects state handlers from IAppStateMachineWorkerEx.Build into four tables: plain and
    /// typed-data handlers, each keyed by target state or by a from/to transition. Enum values are
    /// stored as ints via Convert.ToInt32.
    /// </summary>
    private sealed class FSMBuilder : IAppStateMachineBuilder<T>
    {
        internal readonly Dictionary<int, IAppStateMachineBuilder<T>.StateHandlerDelegate> handlerLookup = new();
        internal readonly Dictionary<(int, int), IAppStateMachineBuilder<T>.StateHandlerDelegate> transitionHandlerLookup = new();
        internal readonly Dictionary<int, FSMBuilderTypedDataHandler> handlerWithDataLookup = new();
        internal readonly Dictionary<(int, int), FSMBuilderTypedDataHandler> transitionHandlerWithDataLookup = new();
        internal IAppStateMachineWorker<T>? LastBuildForWorkerInstance;
        

        public IAppStateMachineBuilder<T> Handle(T state, IAppStateMachineBuilder<T>.StateHandlerDelegate handler)
        {
            // Dictionary.Add throws if the same state is registered twice within one build.
            handlerLookup.Add(Convert.ToInt32(state), handler);
            return this;
        }

        public IAppStateMachineBuilder<T> Handle(T toState, T fromState, IAppStateMachineBuilder<T>.StateHandlerDelegate handler)
        {
            // The parameters come as (toState, fromState), but the key is stored as (from, to) to
            // match the lookup in runJob.
            transitionHandlerLookup.Add((Convert.ToInt32(fromState), Convert.ToInt32(toState)), handler);
            return this;
        }

        /// <summary>
        /// Also forgets the last built worker, so the next runJob builds again.
        /// </summary>
        public void Reset()
        {
            handlerLookup.Clear();
            transitionHandlerLookup.Clear();
            handlerWithDataLookup.Clear();
            transitionHandlerWithDataLookup.Clear();

            LastBuildForWorkerInstance = null;
        }

        public IAppStateMachineBuilder<T> Handle<TData>(T state, IAppStateMachineBuilder<T>.StateHandlerWithDataDelegate<TData> handler)
        {
            handlerWithDataLookup.Add(Convert.ToInt32(state), new FSMBuilderTypedDataHandler<TData>(handler));
            return this;
        }

        public IAppStateMachineBuilder<T> Handle<TData>(T toState, T fromState, IAppStateMachineBuilder<T>.StateHandlerWithDataDelegate<TData> handler)
        {
            transitionHandlerWithDataLookup.Add((Convert.ToInt32(fromState), Convert.ToInt32(toState)), new FSMBuilderTypedDataHandler<TData>(handler));
            return this;
        }

        public void Build()
        {
        }
    }

    /// <summary>
    /// Runs one job in a fresh DI scope. It fills the shared context, resolves or creates the
    /// worker, dispatches to a builder handler or to the worker's Run, and serializes
    /// context.Result using the job's serializer. Exceptions are logged and rethrown so that
    /// JobRequestHandler can classify them.
    /// </summary>
    async ValueTask<byte[]?> runJob(RequestJob.Response job, T toUserState, T fromUserState, CancellationToken cancellationToken)
    {
        byte[]? resultData = null;

        RayId? rayId = null;
        // A missing or unparsable RayId leaves the log ray scope without an id.
        if (job.RayId != null && RayId.TryParse(job.RayId, out var _rayId))
            rayId = _rayId;

        string scopeMessage = $"Transitioning to state '{toUserState.ToString()}' [{job.UserStateId}], from state '{fromUserState}' [{job.FromUserStateId}]";

        // A from-state of -1 marks the first step of a new machine, so the scope message omits the
        // from-state.
        if (job.FromUserStateId == -1)
        {
            logger.LogInformation("Initializing fsm {fsmId} using worker {workerType}", job.FSMId, WorkerType.FullName);
            scopeMessage = $"Transitioning to state '{toUserState.ToString()}' [{job.UserStateId}]";
        }

        // The scope is disposed asynchronously when the method exits, after any worker this method
        // created has been disposed.
        await using var scope = rootServiceProvider.CreateAsyncScope();
        using (logger.CreateRayScope(rayId))
        using (logger.BeginScope(scopeMessage))
        {
            try
            {
                var serviceProvider = scope.ServiceProvider;

                reusableContext.Reset();
                reusableContext.StateMachineId = job.FSMId;
                reusableContext.StateId = job.StateId;
                reusableContext.FromStateValue = job.FromUserStateId;
                reusableContext.ToStateValue = job.UserStateId;
                reusableContext.FromState = (T)(object)job.FromUserStateId;
                reusableContext.ToState = (T)(object)job.UserStateId;

                // RunCount is filled from the job's failure count.
                reusableContext.RunCount = job.Failures;
                reusableContext.DeploymentId = job.DeploymentId;
                reusableContext.Data = job.RequestData;
                reusableContext.Serializer = job.Serializer;

                bool needsDispose = false;

                // A worker registered in DI is taken from the scope. Otherwise one is created for
                // this run only and disposed afterwards.
                var fsmWorker = serviceProvider.GetService(WorkerType) as IAppStateMachineWorker<T>;

                if (fsmWorker == null)
                {
                    fsmWorker = (IAppStateMachineWorker<T>)ActivatorUtilities.CreateInstance(serviceProvider, WorkerType);
                    needsDispose = true;
                }

                try
                {
                    Welbelio.Glow.SDK.Firefly.Helpers.Wiring.SetupWiring(fsmWorker, WorkerType, serviceProvider);

                    // Tables are rebuilt only when the worker implements IAppStateMachineWorkerEx
                    // and is a different instance from the one last built.
                    if (fsmWorker is IAppStateMachineWorkerEx<T> workerEx && !ReferenceEquals(reusableFSMBuilder.LastBuildForWorkerInstance, fsmWorker))
                    {
                        reusableFSMBuilder.Reset();
                        workerEx.Build(reusableFSMBuilder);
                        // A created instance is not remembered, so workers that are not registered
                        // are rebuilt on every run.
                        reusableFSMBuilder.LastBuildForWorkerInstance = needsDispose ? null : fsmWorker;
                        reusableFSMBuilder.Build();
                    }

                    // Lookup order is: typed-data transition, typed-data state, plain transition,
                    // plain state, then the worker's Run. For example, a job from 2 to 5 tries key
                    // (2,5), then 5 in the data tables, then (2,5), then 5 in the plain tables.
                    // Tables left from a previous build still apply when the worker does not
                    // implement the Ex interface.
                    if ((reusableFSMBuilder?.transitionHandlerWithDataLookup?.TryGetOrDefault((job.FromUserStateId, job.UserStateId))
                        ?? reusableFSMBuilder?.handlerWithDataLookup?.TryGetOrDefault(job.UserStateId)) is { } handlerWithData)
                    {
                        await handlerWithData.Invoke(reusableContext, cancellationToken);
                    }
                    else if ((reusableFSMBuilder?.transitionHandlerLookup?.TryGetOrDefault((job.FromUserStateId, job.UserStateId))
                        ?? reusableFSMBuilder?.handlerLookup?.TryGetOrDefault(job.UserStateId)) is { } handler)
                    {
                        await handler(reusableContext, cancellationToken);
                    }
                    else
                    {
                        // Used when no builder handler matches the from/to pair or the target
                        // state.
                        await fsmWorker.Run(reusableContext, toUserState, (T)(object)job.FromUserStateId,
                             cancellationToken);
                    }
                }
                finally
                {
                    // Only workers created here are disposed. DI-resolved instances are left to
                    // the scope.
                    if (needsDispose)
                    {
                        if (fsmWorker is IAsyncDisposable da)
                            await da.DisposeAsyncSafe();

                        else if (fsmWorker is IDisposable dp)
                            dp.DisposeSafe();
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged with the job's FSMId and rethrown, so JobRequestHandler
                // still sees it.
                logger.LogError(e, "Unhandled exception while running job #{jobId} in queue {queue}", job.FSMId,
                    Queue);
                throw;
            }

            // The result is serialized with the job's own serializer. Any serializer other than
            // JSON or MessagePack leaves resultData null.
            if (reusableContext.Result is not null)
            {
                try
                {
                    if (job.Serializer == AppDataSerializer.Json)
                        resultData = serializer_json.Serialize(reusableContext.Result);

                    else if (job.Serializer == AppDataSerializer.MsgPack)
                        resultData = serializer_msgPack.Serialize(reusableContext.Result);
                }
                catch (Exception e)
                {
                    logger.LogError(e, "Failed to serialize Result data job #{jobId} in queue {queue}",
                        job.FSMId, Queue);
                    throw;
                }
            }
        }

        return resultData;
    }

    /// <summary>
    /// Sends progress and status for the running job through the bus. The first second of a run is
    /// skipped, and unchanged values are resent no more than every five seconds.
    /// </summary>
    async ValueTask periodicWorker_StatusUpdate_Handler(CancellationToken cancellationToken)
    {
        int _RunningJobPercentage;
        string? _RunningJobStatus;
        Guid? runningJobId;
        long runningJobStatusId;
        TimespanEx runningJobStartedTimestamp;

        lock (this)
        {
            runningJobId = RunningJobId;
            runningJobStatusId = RunningJobStateId;
            _RunningJobPercentage = RunningJobPercentage;
            _RunningJobStatus = RunningJobStatus;
            runningJobStartedTimestamp = RunningJobStartedTimestamp;
        }

        // Returns when no job is running; both fields are cleared together after each run.
        if (runningJobId is null || RunningJobStartedTimestamp.IsZero)
            return;

        var timestamp = TimespanEx.GetTimeStamp();

        const int secondsSinceStartBeforeUpdating = 1;
        const int minSecondsBetweenUpdatesWithNoChanges = 5;

        // For example, a job that started 0.6 s ago reports nothing yet.
        if ((timestamp - runningJobStartedTimestamp).SecondsI < secondsSinceStartBeforeUpdating)
            return;

        // Unchanged values are resent only after 5 s. If 40% was sent at second 3 and progress is
        // still 40% at second 6, nothing is sent; at second 8 it is sent again.
        if ((old_progress == _RunningJobPercentage) && (old_msg == _RunningJobStatus) &&
            (timestamp - last_update_timestamp).SecondsI < minSecondsBetweenUpdatesWithNoChanges)
            return;

        try
        {
            var request = new SubmitStatus.Request
            {
                Queue = Queue,
                Scope = Scope,
                FsmId = (Guid)runningJobId,
                StateId = runningJobStatusId,
                ProgressPercentage = _RunningJobPercentage,
                Status = _RunningJobStatus
            };

            await FiberMQ.SendMessage(Exchange, RoutingKey, request);
        }
        catch
        {
        }

        // These values advance even when the send failed, so a failed update is retried only after
        // a change or after the 5-second window.
        last_update_timestamp = timestamp;
        old_progress = _RunningJobPercentage;
        old_msg = _RunningJobStatus;
    }

    /// <summary>
    /// Swaps the interrupt token source out, cancels it on the thread pool, and installs a fresh
    /// source 10 seconds later. While the field is null or the token is already cancelled, further
    /// calls do nothing.
    /// </summary>
    public override void RequestPollInterrupt()
    {
        var cts = Interlocked.Exchange(ref pollInteruptCTS, null);

        if (cts == null)
            return;

        if (cts.Token.IsCancellationRequested)
            return;

        Task.Run(() =>
        {
            try
            {
                cts.Cancel();
            }
            catch
            {
            }
        });

        // The old source is disposed only after the replacement is installed, 10 seconds after the
        // cancel.
        Task.Delay(TimeSpan.FromSeconds(10)).ContinueWith(_ =>
        {
            Interlocked.Exchange(ref pollInteruptCTS, new CancellationTokenSource());
            cts?.DisposeSafe();
        });
    }

    /// <summary>
    /// Cancels any pending lock wait, waits up to 180 s for the job loop to finish, stops status
    /// updates, then releases the singleton mutex. All exceptions are swallowed.
    /// </summary>
    public override async Task StopAsync()
    {
        try
        {
            if (IsGlobalSingleton)
            {
                try
                {
                    // The cancel runs on the thread pool, so callbacks registered on the token do
                    // not run on the stopping thread.
                    Task.Run(GlobalSingletonLockCancellationTokenSource.Cancel).IgnoreWarning();
                }
                catch
                {
                }
            }

            // The job loop is allowed to finish its current job and submit before the status
            // worker stops.
            await periodicWorker_JobRequest.StopWithCompletion().TimeoutAfter(TimespanEx.FromSeconds(180));
            periodicWorker_StatusUpdate.Stop();

            if (GlobalSingletonLockHandler != null)
            {
                // The handler's disposal is started but not awaited.
                GlobalSingletonLockHandler?.DisposeAsyncSafe();
                    
                logger.LogInformation("Released qspace lock for AppFSM bucket " + Queue);
            }
        }
        catch
        {
        }
    }
}
