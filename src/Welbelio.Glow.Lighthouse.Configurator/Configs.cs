using System.Text.Json;
using System.Text.Json.Nodes;
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Lighthouse.Configurator;

/// <summary>
/// Lighthouse's configs.json as this configurator edits it. Lighthouse's own Configs class is not referenced
/// here, so every key of the file is kept in a JSON object and written back as it was read; the keys the modes
/// prompt for have typed access. A new instance holds those keys at their defaults.
/// </summary>
internal sealed class Configs
{
    static readonly JsonNodeOptions nodeOptions = new() { PropertyNameCaseInsensitive = true };
    static readonly JsonDocumentOptions documentOptions = new() { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

    readonly JsonObject values;

    public Configs() : this(null) { }

    Configs(JsonObject? values)
    {
        this.values = values ?? new JsonObject(nodeOptions);
        SecretsProvider = this.values["SecretsProvider"]?.ToJsonString().FromJSON<SecretsProviderInfo>();
    }

    /// <summary>
    /// Reads the text of a configs.json; JSON null gives null.
    /// </summary>
    public static Configs? Parse(string json)
    {
        var node = JsonNode.Parse(json, nodeOptions, documentOptions);
        return node == null ? null : new Configs(node.AsObject());
    }

    public string? KaleidoscopeConnectionString
    {
        get => values.ContainsKey("KaleidoscopeConnectionString") ? values["KaleidoscopeConnectionString"]?.GetValue<string>() : "Host=auto";
        set => values["KaleidoscopeConnectionString"] = value;
    }

    public string? EntityAuthKey
    {
        get => values["EntityAuthKey"]?.GetValue<string>();
        set => values["EntityAuthKey"] = value;
    }

    public SecretsProviderInfo? SecretsProvider { get; set; }

    /// <summary>
    /// All keys, the typed ones included, as a new JSON object.
    /// </summary>
    public JsonObject ToJsonObject()
    {
        var result = JsonNode.Parse(values.ToJsonString(), nodeOptions)!.AsObject();
        result["KaleidoscopeConnectionString"] = KaleidoscopeConnectionString;
        result["EntityAuthKey"] = EntityAuthKey;
        result["SecretsProvider"] = SecretsProvider == null ? null : JsonNode.Parse(SecretsProvider.ToJSON());
        return result;
    }
}
