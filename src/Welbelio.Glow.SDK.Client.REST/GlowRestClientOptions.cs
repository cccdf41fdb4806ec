/*
 * Mutable REST client options, defaulting to camelCase property names and omitting null values
 * when writing JSON.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.SDK.Client.REST;

public class GlowRestClientOptions : IGlowRestClientOptions
{
  public string? BaseUri { get; set; }

  public JsonNamingPolicy? PropertyNamingPolicy { get; set; } = JsonNamingPolicy.CamelCase;

  public JsonNamingPolicy? DictionaryKeyPolicy { get; set; }

  public JsonIgnoreCondition DefaultIgnoreCondition { get; set; } = JsonIgnoreCondition.WhenWritingNull;
}
