namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Interface for a state machine worker with specific state type
/// </summary>
/// <typeparam name="T">The state enumeration type</typeparam>
public interface IAppStateMachineWorker<T> : IAppStateMachineWorker where T : struct, Enum
{
    /// <summary>
    /// Runs one transition. The target state comes before the source state here, matching the
    /// Handle overloads and the reverse of SetStateAsync.
    /// </summary>
    Task Run(
        IAppStateMachineExecutionContext<T> context,
        T state,
        T fromState,
        CancellationToken cancellationToken
    );
}
