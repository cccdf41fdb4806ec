namespace Welbelio.Glow.SDK.Firefly;

public partial interface IAppStateMachineService {
    /// <summary>
    /// Non-generic base of IAppStateMachineSetStateBuilder&lt;T&gt;.
    /// </summary>
    public interface IAppStateMachineSetStateBuilder {
    }
}
