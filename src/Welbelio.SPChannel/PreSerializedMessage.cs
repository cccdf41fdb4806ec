/*
 * Message already packed by a serializer, kept with that serializer and its type so the bytes can
 * be sent without packing again.
 */
using System;
using System.ComponentModel;

namespace Welbelio.SPChannel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class PreSerializedMessage
{
    public readonly ISerializer Serializer;
    public readonly Type Type;
    public readonly byte[] Payload;

    public PreSerializedMessage(ISerializer Serializer, Type Type, byte[] Payload)
    {
        this.Serializer = Serializer;
        this.Type = Type;
        this.Payload = Payload;
    }

    /// <summary>
    /// Records typeof(T), the static type argument, not Message's runtime type.
    /// </summary>
    public static PreSerializedMessage Create<T>(ISerializer Serializer, T Message) => new PreSerializedMessage(Serializer, typeof(T), Serializer.Pack(Message)!);
}
