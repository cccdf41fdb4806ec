/*
 * Pairs a byte buffer with a content type; a (bytes, type) tuple converts to it implicitly, and an
 * explicit cast unwraps the bytes, giving null for a null instance.
 */
namespace Welbelio.Glow.SDK.Firefly;

public class BufferWithMetadata : IHasContentType
{

    public BufferWithMetadata(string contentType) : this(null, contentType) { }

    public byte[] Content { get; set; }
    /// <summary>
    /// Both constructors assign contentType over this initializer, so passing null leaves
    /// ContentType null.
    /// </summary>
    public string ContentType { get; set; } = "application/octet-stream";


    public BufferWithMetadata(byte[] content, string contentType)
    {
        ContentType = contentType;

        Content = content;
    }

    public static explicit operator byte[](BufferWithMetadata str) => str?.Content;
    public static implicit operator BufferWithMetadata((byte[] Text, string ContentType) tuple) => new(tuple.Text, tuple.ContentType);
}
