/*
 * Registers handlers for the states of an enum-typed state machine; each Handle call returns the
 * builder, so registrations chain, and the TData overloads also hand the handler typed data.
 */
namespace Welbelio.Glow.SDK.Firefly;
public interface IAppStateMachineBuilder<T> where T : struct, Enum
{
    delegate Task StateHandlerDelegate(
        IAppStateMachineExecutionContext<T> context,
        CancellationToken cancellationToken
    );

    delegate Task StateHandlerWithDataDelegate<TData>(
        IAppStateMachineExecutionContext<T> context,
        TData data,
        CancellationToken cancellationToken
    );

    IAppStateMachineBuilder<T> Handle(T state, StateHandlerDelegate handler);
    /// <summary>
    /// Overloads taking toState and fromState bind the handler to that pair of states rather than
    /// to one state alone.
    /// </summary>
    IAppStateMachineBuilder<T> Handle(T toState, T fromState, StateHandlerDelegate handler);
    IAppStateMachineBuilder<T> Handle<TData>(T state, StateHandlerWithDataDelegate<TData> handler);
    IAppStateMachineBuilder<T> Handle<TData>(T toState, T fromState, StateHandlerWithDataDelegate<TData> handler);
}
