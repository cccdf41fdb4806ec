/*
 * Holds an already serialized payload as raw bytes; its attributes send JSON and MessagePack
 * serialization through the named custom converters.
 */
using MessagePack;
using Microsoft.AspNetCore.Http.Features;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Prism.PushHub.SignalR
{
    [JsonConverter(typeof(SerializedMessageJsonConverter))]
    [MessagePackFormatter(typeof(MessagePackConverter))]
    public sealed class SerializedMessage
    {
        public byte[] buffer;

        public SerializedMessage()
        { }

        public SerializedMessage(byte[] buffer)
        {
            this.buffer = buffer;
        }
    }
}
