namespace Welbelio.Glow.SDK;

/// <summary>
/// Transport the calling client came in on (serialized as Byte).
/// </summary>
public enum ClientConnectionTypes : byte
{
    Unknown = 0,
}

/// <summary>
/// Per-photon flags (serialized as UInt16).
/// </summary>
[Flags]
public enum PhotonFlags : ushort
{
    None = 0,
}

/// <summary>
/// Flags that travel with a whole ray, i.e. every photon of one request chain (serialized as
/// UInt16).
/// </summary>
[Flags]
public enum RayFlags : ushort
{
    None = 0,
    /// <summary>
    /// The ray is being inspected: its log entries are kept for the ray inspector.
    /// </summary>
    Inspect = 1 << 0,
    /// <summary>
    /// Collect photon timing information for the ray.
    /// </summary>
    CompilePhotonTiming = 1 << 1,
    /// <summary>
    /// The caller accepts a large response.
    /// </summary>
    LargeResponse = 1 << 2,
    /// <summary>
    /// Tracing was requested by the calling side.
    /// </summary>
    RequestSideTrace = 1 << 3,
}
