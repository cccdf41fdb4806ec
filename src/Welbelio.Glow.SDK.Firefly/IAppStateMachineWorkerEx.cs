namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// A state machine run worker with specific state type
/// </summary>
/// <typeparam name="T">The state enumeration type</typeparam>
public interface IAppStateMachineWorkerEx<T> : IAppStateMachineWorkerEx, IAppStateMachineWorker<T> where T : struct, Enum
{
    /// <summary>
    /// Builds the state machine states handler
    /// </summary>
    /// <param name="builder">The builder used to register the state handlers</param>
    void Build(IAppStateMachineBuilder<T> builder);
}
