namespace Welbelio.Glow.SDK.Client;

/// <summary>
/// Common base of the transport-specific client options (IGlowRestClientOptions).
/// </summary>
public interface IGlowClientOptions
{
}
