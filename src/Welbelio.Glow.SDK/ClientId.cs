namespace Welbelio.Glow.SDK;

/// <summary>
/// Id of a push-hub client. The text form is "&lt;serializer&gt;:&lt;connection&gt;": the part before
/// the first ':' names (or numbers) the serializer the client negotiated, so a message for the
/// client can be packed in that format without a lookup. Built from its text with an explicit
/// cast; an id without a known serializer or without a connection part is not valid.
/// </summary>
public readonly struct ClientId
{
    /// <summary>
    /// Formats a push message can be packed in.
    /// </summary>
    public enum Serializers
    {
        Raw = 0,
        Text = 1,
        Json = 2,
        MsgPack = 3,
        Xml = 4,
        Protobuf = 5,
    }

    public string? Value { get; }
    public Serializers Serializer { get; }
    public bool IsValid { get; }

    public ClientId(string? Value)
    {
        this.Value = Value;

        var sep = Value?.IndexOf(':') ?? -1;
        if (sep > 0 && sep < Value!.Length - 1
            && Enum.TryParse(Value.AsSpan(0, sep), true, out Serializers serializer)
            && Enum.IsDefined(serializer))
        {
            Serializer = serializer;
            IsValid = true;
        }
    }

    public static explicit operator ClientId(string? Value) => new(Value);

    public override string ToString() => Value ?? string.Empty;
}
