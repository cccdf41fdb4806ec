/*
 * Describes one peer-to-peer link between two clients of the same quantum space, the requester as
 * "From" and the receiving client as "To", and serializes it to compact UTF-8 JSON. P2PMesh fills
 * one instance per incoming hello and checks a broker signature against these bytes, so the bytes
 * must match exactly what was signed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Kaleidoscope.Client.P2P;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class P2PConnectionClaims
{
    /// <summary>
    /// Property names stay as declared, output has no whitespace, and relaxed escaping leaves
    /// characters unescaped. Any change here alters the bytes that VerifyPeerSignature checks
    /// against the broker's signature.
    /// </summary>
    [JsonIgnore]
    static readonly JsonSerializerOptions jsonOoptions = new()
    {
        AllowTrailingCommas = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never,
        DictionaryKeyPolicy = null,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        IncludeFields = false,
        NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
        PropertyNameCaseInsensitive = true,
        PropertyNamingPolicy = null,
        ReadCommentHandling = JsonCommentHandling.Skip,
        ReferenceHandler = null,
        WriteIndented = false,
        MaxDepth = 100,
    };

    public long QuantumSpaceId { get; init; }
    
    public string FromClientId { get; init; }
    public string FromEntityId { get; init; }
    public string FromEntityType { get; init; }
    public long FromQuantumSpaceFence { get; init; }
    public string? FromServiceName { get; init; }


    public string ToClientId { get; init; }
    public string  ToEntityId { get; init; }
    public string ToEntityType { get; init; }
    public long ToQuantumSpaceFence { get; init; }
    public string? ToServiceName { get; init; }
    /// <summary>
    /// The signature's timestamp is part of the signed bytes, so a signature only matches the
    /// timestamp it was issued with.
    /// </summary>
    public long UnixTimestamp { get; init; }



    /// <summary>
    /// Returns null instead of throwing after asserting the failure; VerifyPeerSignature treats
    /// null as a failed check.
    /// </summary>
    public byte[]? GetSerialized()
    {
        try
        {
            return JsonSerializer.SerializeToUtf8Bytes(this, jsonOoptions);
        }
        catch (Exception E)
        {
            E.Assert("Failed to serialize p2p claims");
            return null;
        }
    }
}
