using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.SDK.Client.REST;

/// <summary>
///   REST Specific Client Options
/// </summary>
public interface IGlowRestClientOptions : IGlowClientOptions
{
  /// <summary>
  ///   BaseUri of the api
  /// </summary>
  string? BaseUri { get; set; }

  /// <summary>
  ///   JsonNamingPolicy for property names
  /// </summary>
  JsonNamingPolicy? PropertyNamingPolicy { get; set; }

  /// <summary>
  ///   JsonNamingPolicy for dictionary keys
  /// </summary>
  JsonNamingPolicy? DictionaryKeyPolicy { get; set; }
  
  /// <summary>
  ///   Default null handling when serializing json
  /// </summary>
  JsonIgnoreCondition DefaultIgnoreCondition { get; set; }
}
