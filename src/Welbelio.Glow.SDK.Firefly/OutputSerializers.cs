using Welbelio.Glow.SDK.Serialization.Abstractions;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>
    /// The JSON serializer the host registers for writing action results.
    /// </summary>
    public interface IOutputFormatterJsonSerializer : IJsonSerializer
    {
    }
}

namespace Welbelio.Glow.SDK
{
    /// <summary>
    /// The gRPC message serializer, when one is registered in a service's dependency injection.
    /// </summary>
    public interface IgRPCSerializer : ISerializer, IDeserializer
    {
    }
}
