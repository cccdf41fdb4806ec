using System;
using System.ComponentModel;
using System.IO;

namespace Welbelio.Glow.API.Internal;

/// <summary>
/// Pass-through stream that counts the bytes read from and written to it. With no inner stream it
/// is a sink: writes are only counted, which measures how many bytes a writer produces.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class StatisticsStream : Stream
{
	private readonly Stream? inner;
	private readonly bool leaveOpen;

	public long TotalBytesWritten { get; private set; }
	public long TotalBytesRead { get; private set; }

	public StatisticsStream(Stream? Inner, bool LeaveOpen)
	{
		inner = Inner;
		leaveOpen = LeaveOpen;
	}

	public override bool CanRead => inner?.CanRead ?? false;
	public override bool CanSeek => false;
	public override bool CanWrite => inner?.CanWrite ?? true;
	public override long Length => inner?.Length ?? TotalBytesWritten;

	public override long Position
	{
		get => inner?.Position ?? TotalBytesWritten;
		set => throw new NotSupportedException();
	}

	public override void Flush() => inner?.Flush();

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (inner == null)
			return 0;
		int read = inner.Read(buffer, offset, count);
		TotalBytesRead += read;
		return read;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		inner?.Write(buffer, offset, count);
		TotalBytesWritten += count;
	}

	public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

	public override void SetLength(long value) => throw new NotSupportedException();

	protected override void Dispose(bool disposing)
	{
		if (disposing && !leaveOpen)
			inner?.Dispose();
		base.Dispose(disposing);
	}
}
