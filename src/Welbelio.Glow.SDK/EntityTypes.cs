namespace Welbelio.Glow.SDK;

/// <summary>
/// Kind of a Glow entity (process or resource). Each kind is one bit, so the kinds seen in a set of
/// samples can be or-ed together and tested with HasFlag. The code base names some kinds in
/// several ways; the extra names below are the same kinds.
/// </summary>
[Flags]
public enum EntityTypes
{
    Undefined = 0,
    Unspecified = Undefined,
    ENTITY_TYPE_NONE = Undefined,

    Prism = 1 << 0,
    ENTITY_TYPE_PRISM = Prism,

    Kaleidoscope = 1 << 1,

    Firefly = 1 << 2,
    SDK_Firefly = Firefly,
    ENTITY_TYPE_FIREFLY = Firefly,

    Lighthouse = 1 << 3,
    Reactor = 1 << 4,
    ReactorDebugger = 1 << 5,

    /// <summary>
    /// A service (microservice) run by a service host; its metrics samples are service-level.
    /// </summary>
    Service = 1 << 6,
    AppService = Service,
    Microservice = Service,
    MWA_Service = Service,
    MicroPlugin = Service,
    FireflySrvHostDotNet = Service,
    IsEncrypted = Service,

    /// <summary>
    /// The endpoints of a service (endpoint-level metrics samples).
    /// </summary>
    Microservice_Endpoints = 1 << 7,
    Endpoint = Microservice_Endpoints,

    QuantumSpace = 1 << 8,
    LighthouseWebUI = 1 << 9,
    KaleidoscopeFiber = 1 << 10,
    OrphanRay = 1 << 11,
    ENTITY_TYPE_BOARD = 1 << 12,
}
