using Welbelio.Glow.SDK.Serialization.Abstractions;

namespace Welbelio.Glow.SDK.Serialization.Abstractions
{
    /// <summary>
    /// Turns an object into its serialized bytes. Implemented by the JSON, MessagePack and XML
    /// serializers; CanSerialize tells whether the serializer handles the object at all.
    /// </summary>
    public interface ISerializer
    {
        bool CanSerialize(object obj);
        byte[]? Serialize(object obj);
        Task SerializeAsync(Stream output, object obj, bool leaveStreamOpen = false, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Reads an object back from serialized bytes.
    /// </summary>
    public interface IDeserializer
    {
        object? Deserialize(ReadOnlyMemory<byte> input, Type type);
        T? Deserialize<T>(ReadOnlyMemory<byte> input);
        ValueTask<T?> DeserializeAsync<T>(Stream input, CancellationToken cancellationToken = default);
    }
}

namespace Welbelio.Glow.SDK
{
    /// <summary>
    /// The JSON serializer registered in a service's dependency injection.
    /// </summary>
    public interface IJsonSerializer : ISerializer, IDeserializer
    {
        string SerializeToString(object obj);
        T Deserialize<T>(string input);
        /// <summary>settings: JsonSerializerOptions, else the serializer's own options.</summary>
        string SerializeToString(object obj, object settings);
        T Deserialize<T>(string input, object settings);
    }

    /// <summary>
    /// The MessagePack serializer registered in a service's dependency injection.
    /// </summary>
    public interface IMsgPackSerializer : ISerializer, IDeserializer
    {
        /// <summary>settings: MessagePackSerializerOptions, else the serializer's own options.</summary>
        byte[]? Serialize(object obj, Type type, object? settings);
        T? Deserialize<T>(ReadOnlyMemory<byte> input, object? settings);
    }

    /// <summary>
    /// The XML serializer registered in a service's dependency injection.
    /// </summary>
    public interface IXmlSerializer : ISerializer, IDeserializer
    {
    }

    /// <summary>
    /// The Protocol Buffers serializer, when one is registered in a service's dependency injection.
    /// </summary>
    public interface IProtobufSerializer : ISerializer, IDeserializer
    {
    }
}
