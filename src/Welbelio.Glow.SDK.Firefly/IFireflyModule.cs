using Welbelio.Glow.SDK.Firefly.Info;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// A module of a Firefly service: a group of actions that runs inside the service.
/// </summary>
public interface IFireflyModule
{
    string ModuleName { get; }
    QuantumSpaceInfo QuantumSpace { get; }
}

/// <summary>
/// The service a module runs in.
/// </summary>
public interface IFireflyService
{
    InfoContainer Info { get; }
    string ServiceName { get; }
}
