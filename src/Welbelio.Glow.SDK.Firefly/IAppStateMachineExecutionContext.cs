using Welbelio.Glow.SDK.Serialization.Abstractions;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Context for a state machine execution
/// </summary>
/// <typeparam name="T">The state enumeration type</typeparam>
public interface IAppStateMachineExecutionContext<T> where T : struct, Enum
{
    /// <summary>
    /// The bucket that this state machine is running in
    /// </summary>
    string Bucket { get; }
    /// <summary>
    /// The state machine identifier
    /// </summary>
    Guid StateMachineId { get; }

    /// <summary>
    /// The state identifier
    /// </summary>
    long StateId { get; }
    /// <summary>
    /// The state before the transition
    /// </summary>
    T FromState { get; }
    /// <summary>
    /// The new state to transition to
    /// </summary>
    T ToState { get; }

    /// <summary>
    /// The deployment identifier of the state machine
    /// </summary>
    long DeploymentId { get; }
    /// <summary>
    /// Number of times this state transition has run
    /// </summary>
    int RunCount { get; }

    /// <summary>
    /// State progress (0-100)
    /// </summary>
    int Progress { set; }
    /// <summary>
    /// State status message
    /// </summary>
    string Status { set; }

    /// <summary>
    /// The state result.
    /// If NULL, the result will be removed
    /// </summary>
    public object? Result { get; set; }

    /// <summary>
    /// Marks the state machine as faulted
    /// </summary>
    /// <param name="exception">The faulting exception</param>
    void Faulted(Exception exception);

    /// <summary>
    /// Marks the state machine as faulted
    /// </summary>
    /// <param name="message">The faulting message</param>
    void Faulted(string message);

    /// <summary>
    /// Marks the state machine as faulted
    /// </summary>
    /// <param name="exception">The faulting exception</param>
    /// <param name="message">The faulting message</param>
    void Faulted(Exception exception, string message);

    /// <summary>
    /// Reschedules the state machine to be executed later
    /// </summary>
    /// <param name="timespan">The <see cref="TimeSpan"/> from now when the state machine should be rescheduled</param>
    void Reschedule(TimeSpan timespan);

    /// <summary>
    /// Reschedules the state machine to be executed later
    /// </summary>
    /// <param name="runAtTime">The <see cref="DateTimeOffset"/> from now when the state machine should be rescheduled</param>
    void Reschedule(DateTimeOffset runAtTime);

    /// <summary>
    /// Cancels the state machine execution
    /// </summary>
    /// <param name="message">A message explaining why the state machine is cancelled</param>
    void Cancel(string message);

    /// <summary>
    /// Cancels the state machine execution
    /// </summary>
    void Cancel();


    /// <summary>
    /// Gets the data for the current state of the state machine
    /// </summary>
    TData GetData<TData>();


    /// <summary>
    /// Sets the state of the state machine to run
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(
        T state,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account
    );


    /// <summary>
    /// Sets the state of the state machine to run
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(
        T state,
        object data,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account,
        AppDataSerializer serializer = AppDataSerializer.Json
    );


    /// <summary>
    /// Sets the state of the state machine to run
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(
        T fromState,
        T toState,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account
    );


    /// <summary>
    /// Sets the state of the state machine to run
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(
        T fromState,
        T toState,
        object data,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account,
        AppDataSerializer serializer = AppDataSerializer.Json
    );


    /// <summary>
    /// Sets the state of the state machine to run
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(
        IEnumerable<T> fromStates,
        T toState,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account
    );


    /// <summary>
    /// Sets the state of the state machine to run
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync(
        IEnumerable<T> fromStates,
        T toState,
        object data,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account,
        AppDataSerializer serializer = AppDataSerializer.Json
    );


    /// <summary>
    /// Sets the state of the state machine to run, and ends execution with no transitions - it essentially completes the state machine.
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(
        T state,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account
    );


    /// <summary>
    /// Sets the state of the state machine to run, and ends execution with no transitions - it essentially completes the state machine.
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(
        T state,
        object data,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account,
        AppDataSerializer serializer = AppDataSerializer.Json
    );


    /// <summary>
    /// Sets the state of the state machine to run, and ends execution with no transitions - it essentially completes the state machine.
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(
        T fromState,
        T toState,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account
    );


    /// <summary>
    /// Sets the state of the state machine to run, and ends execution with no transitions - it essentially completes the state machine.
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(
        T fromState,
        T toState,
        object data,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account,
        AppDataSerializer serializer = AppDataSerializer.Json
    );


    /// <summary>
    /// Sets the state of the state machine to run, and ends execution with no transitions - it essentially completes the state machine.
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(
        IEnumerable<T> fromStates,
        T toState,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account
    );


    /// <summary>
    /// Sets the state of the state machine to run, and ends execution with no transitions - it essentially completes the state machine.
    /// </summary>
    IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync(
        IEnumerable<T> fromStates,
        T toState,
        object data,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account,
        AppDataSerializer serializer = AppDataSerializer.Json
    );
}
