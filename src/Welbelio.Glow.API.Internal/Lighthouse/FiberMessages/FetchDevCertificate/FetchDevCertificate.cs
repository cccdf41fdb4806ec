using MessagePack;
using Welbelio.Glow.API.Internal.Annotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.FetchDevCertificate;

/// <summary>
/// Requests a development certificate, using the fingerprint to skip the download when nothing
/// changed.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Request : FiberMsg
{
    /// <summary>
    /// The fingerprint of the last known dev certificate.<br/>
    /// Lighthouse uses this to determine if a new certificate is needed.
    /// </summary>
    [Key(nameof(LastKnownFingerprint))] public string? LastKnownFingerprint { get; set; }
}


/// <summary>
/// IsSuccess with a null Certificate means the cached certificate is still current; it is not a
/// failure.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Response : FiberMsg
{
    /// <summary>
    /// Whether the operation was successful.<br/>
    /// If <see cref="Request.LastKnownFingerprint"/> matches the certificate fingerprint on Lighthouse,<br/> this will be true, but <see cref="Certificate"/> and <see cref="Password"/> will be null.<br/>
    /// This way we avoid <see cref="Certificate"/>s to go around unnecessarily,<br/>saving some energy and trees.
    /// </summary>
    [Key(nameof(IsSuccess))]
    public bool IsSuccess { get; set; }

    /// <summary>
    /// Nulls are set explicitly so the unchanged-certificate reply sends no certificate data.
    /// </summary>
    [Key(nameof(Fingerprint))] public string? Fingerprint { get; set; } = null;

    [Key(nameof(Certificate))] public byte[]? Certificate { get; set; } = null;

    /// <summary>
    /// Unlocks Certificate; it must never be logged.
    /// </summary>
    [Key(nameof(Password))] public string? Password { get; set; } = null;
}
