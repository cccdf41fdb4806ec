/*
 * Describes where secrets come from: provider kind, vault, region, a name prefix and one or
 * several secret names. It serializes through MessagePack with string keys and through
 * System.Text.Json, which writes the provider as its enum name. Its static helpers build the
 * dash-separated prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text.Json.Serialization;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[Obfuscation(Exclude = true)]
[Obfuscation(Exclude = true, ApplyToMembers = false)]
[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject(false)]
public sealed class SecretsProviderInfo
{
    [Key(        "Provider")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SecretsProviders Provider { get; set; }
    [Key(     "KeyVault")] public string KeyVault   { get; set; }
    [Key(        "Region")]
    public string Region     { get; set; }
    [Key(        "Prefix")]
    public string Prefix     { get; set; }
    [Key(        "SecretName")]
    public string SecretName { get; set; }
    [Key(        "SecretNames")] public List<string> SecretNames { get; set; }

    /// <summary>
    /// Only the component's underscores and dashes are stripped, and only when a prefix exists; a
    /// blank prefix returns the raw component plus a dash. Example: "app" with "my_space" gives
    /// "app-myspace-", as does "app-".
    /// </summary>
    public static string AppendPrefixComponent(string prefix, string component)
    {
        string sanitizedComponent = component?.Replace("_", string.Empty)?.Replace("-", string.Empty)?.Trim() ?? string.Empty;

        if (string.IsNullOrWhiteSpace(prefix))
            return $"{component}-";

        if (string.IsNullOrWhiteSpace(sanitizedComponent))
            return prefix;

        return $"{prefix}{(prefix.EndsWith('-') ? null : "-")}{sanitizedComponent}-";
    }

    /// <summary>
    /// Adds the qspace name only when autoPrefix is set, then the service name. Example: null,
    /// true, "q1", "svc" gives "q1-", then "q1-svc-".
    /// </summary>
    public static string ComputePrefix(string prefix, bool autoPrefix, string qspaceName, string serviceName = null)
    {
        if(autoPrefix && string.IsNullOrWhiteSpace(qspaceName) == false)
            prefix = AppendPrefixComponent(prefix, qspaceName);

        if(string.IsNullOrWhiteSpace(serviceName) == false)
            prefix = AppendPrefixComponent(prefix, serviceName);

        return prefix;
    }
}
