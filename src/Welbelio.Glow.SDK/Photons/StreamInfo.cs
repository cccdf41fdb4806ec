namespace Welbelio.Glow.SDK.Photons;

using MessagePack;
using System;
using HiddenCall = HideApiDocumentationAttribute;

/// <summary>
/// Identifies a stream and its length.
/// </summary>
[Serializable]
[HiddenCall]
[SafeType]
[MessagePackObject]
public sealed class StreamInfo
{
    /// <summary>
    /// Client Identifier.
    /// </summary>
    [Key(0)] public string       ClientId  { get; set; }
    /// <summary>
    /// Stream Token.
    /// </summary>
    [Key(1)] public string       StreamToken { get; set; }
    /// <summary>
    /// Stream Length.
    /// </summary>
    [Key(2)] public long?        StreamLength { get; set; }
}
