namespace Welbelio.Glow.SDK;

/// <summary>
/// Scope of an app-level resource (cache entry, job queue, state machine, mutex). There are two
/// real scopes: private to the calling service, or shared by every service of the quantum space
/// (the Lighthouse handlers keep the caller's service name for the first and clear it for the
/// second). The code base names each of them in several ways; every name below is one of these
/// two values (or None), so the value a client sends is the one the handler checks.
/// Serialized as Int32.
/// </summary>
public enum GlowAppScope
{
    None = 0,
    Unknown = None,

    /// <summary>
    /// Private to the calling service.
    /// </summary>
    Service = 1,
    SERVICE = Service,
    APPSERVICE = Service,
    ServiceScope = Service,
    GlowServicePrivate = Service,
    Custom = Service,
    Client = Service,
    Account = Service,
    Core = Service,
    Singleton = Service,

    /// <summary>
    /// Shared by all services of the quantum space.
    /// </summary>
    QuantumSpace = 2,
    QuantumSpaceScope = QuantumSpace,
    QSpace = QuantumSpace,
    Qspace = QuantumSpace,
    QSpaceShared = QuantumSpace,
    SingleQuantumSpace = QuantumSpace,
    Shared = QuantumSpace,
    Global = QuantumSpace,
    GLOBAL = QuantumSpace,
    App = QuantumSpace,
    APP = QuantumSpace,
    Solution = QuantumSpace,
    Project = QuantumSpace,
    Tenant = QuantumSpace,
    Local = QuantumSpace,
    System = QuantumSpace,
    Deployment = QuantumSpace,
    ProcessFlow = QuantumSpace,
}
