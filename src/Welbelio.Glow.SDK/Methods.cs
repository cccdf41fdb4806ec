namespace Welbelio.Glow.SDK;

/// <summary>
/// Request methods an action answers to, as bit flags (serialized as UInt64), so an action can
/// accept several at once. The HTTP verbs are the low byte (V_MASK); gRPC and the push-hub calls
/// sit above it. Both spellings used across the code base (GET / Get, ...) name the same bit.
/// </summary>
[Flags]
public enum Methods : ulong
{
    NONE = 0,
    None = NONE,
    Unset = NONE,

    GET = 1UL << 0,
    POST = 1UL << 1,
    PUT = 1UL << 2,
    DELETE = 1UL << 3,
    PATCH = 1UL << 4,
    OPTIONS = 1UL << 5,
    HEAD = 1UL << 6,
    QUERY = 1UL << 7,

    Get = GET,
    Post = POST,
    Put = PUT,
    Delete = DELETE,
    Patch = PATCH,
    Options = OPTIONS,
    Head = HEAD,
    Query = QUERY,

    /// <summary>
    /// Every HTTP verb bit.
    /// </summary>
    V_MASK = GET | POST | PUT | DELETE | PATCH | OPTIONS | HEAD | QUERY,
    Set_All = V_MASK,
    /// <summary>
    /// A request method that matches any action verb.
    /// </summary>
    Any = V_MASK,

    gRPC = 1UL << 8,
    GRPC = gRPC,

    PUSH_EVENT_CONNECT = 1UL << 9,
    PUSH_EVENT_DISCONNECT = 1UL << 10,
    PUSH_EVENT_REGISTER = 1UL << 11,
    PUSH_CALL = 1UL << 12,
    PUSH_CONNECTING = PUSH_EVENT_CONNECT,
    PUSH_DISCONNECTED = PUSH_EVENT_DISCONNECT,

    /// <summary>
    /// SignalR transport requests of a push hub (hub connection, long-polling post, negotiation,
    /// stream), which Prism hands to its SignalR pipeline.
    /// </summary>
    SIGNALR_HUB = 1UL << 13,
    SIGNALR_POST = 1UL << 14,
    SIGNALR_NEGOTIATION = 1UL << 15,
    SIGNALR_STREAM = 1UL << 16,

    /// <summary>
    /// HTTP verbs a service never serves (CONNECT, TRACE and the TRACK variant); the service host
    /// answers them as malformed requests without reporting an incident.
    /// </summary>
    __CONNECT__ = 1UL << 17,
    __TRACE__ = 1UL << 18,
    __TRACK__ = 1UL << 19,
}
