namespace Welbelio.Glow.SDK;

/// <summary>
/// In-memory stream that refuses to grow past MaxLength bytes: a write that would make it longer
/// throws an IOException, so a body read or buffered into it cannot exhaust memory.
/// </summary>
public class LimitedMemoryStream : MemoryStream
{
    public long MaxLength { get; }

    public LimitedMemoryStream(long maxLength, int capacity = 0) : base(capacity)
    {
        MaxLength = maxLength;
    }

    private void checkLength(long count)
    {
        if (Position + count > MaxLength)
            throw new IOException($"Stream length limit of {MaxLength} bytes exceeded");
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        checkLength(count);
        base.Write(buffer, offset, count);
    }

    public override void Write(ReadOnlySpan<byte> buffer)
    {
        checkLength(buffer.Length);
        base.Write(buffer);
    }

    public override void WriteByte(byte value)
    {
        checkLength(1);
        base.WriteByte(value);
    }

    public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        checkLength(count);
        return base.WriteAsync(buffer, offset, count, cancellationToken);
    }

    public override ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, CancellationToken cancellationToken = default)
    {
        checkLength(buffer.Length);
        return base.WriteAsync(buffer, cancellationToken);
    }

    public override void SetLength(long value)
    {
        if (value > MaxLength)
            throw new IOException($"Stream length limit of {MaxLength} bytes exceeded");
        base.SetLength(value);
    }
}
