using MessagePack;
using MessagePack.Formatters;
using System.Buffers;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Prism.PushHub.SignalR
{
    /// <summary>
    /// Writes a SerializedMessage's buffer (already JSON) as the raw JSON value; reading keeps the
    /// value's raw UTF-8 bytes.
    /// </summary>
    public sealed class SerializedMessageJsonConverter : JsonConverter<SerializedMessage>
    {
        public override SerializedMessage? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            using var doc = JsonDocument.ParseValue(ref reader);
            return new SerializedMessage(JsonSerializer.SerializeToUtf8Bytes(doc.RootElement));
        }

        public override void Write(Utf8JsonWriter writer, SerializedMessage value, JsonSerializerOptions options)
        {
            if (value?.buffer == null || value.buffer.Length == 0) writer.WriteNullValue();
            else writer.WriteRawValue(value.buffer, skipInputValidation: true);
        }
    }

    /// <summary>
    /// Writes a SerializedMessage's buffer (already MessagePack) as is; reading keeps the raw bytes
    /// of the next value.
    /// </summary>
    public sealed class MessagePackConverter : IMessagePackFormatter<SerializedMessage>
    {
        public void Serialize(ref MessagePackWriter writer, SerializedMessage value, MessagePackSerializerOptions options)
        {
            if (value?.buffer == null || value.buffer.Length == 0) writer.WriteNil();
            else writer.WriteRaw(value.buffer);
        }

        public SerializedMessage Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return new SerializedMessage(reader.ReadRaw().ToArray());
        }
    }
}
