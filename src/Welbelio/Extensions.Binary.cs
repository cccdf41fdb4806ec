using System;
using System.Buffers.Binary;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio;

/// <summary>
/// Binary packing: little-endian numbers written into / read from spans at a caller-tracked
/// offset (IFastMessage), strings and buffers with an int length in front (-1 for null).
/// </summary>
public static partial class Extensions
{
	#region Span writers
	public static void WriteBoolean(this Span<byte> span, ref int offset, bool value) => span[offset++] = value ? (byte)1 : (byte)0;
	public static void WriteByte(this Span<byte> span, ref int offset, byte value) => span[offset++] = value;

	public static void WriteInt16(this Span<byte> span, ref int offset, short value) { BinaryPrimitives.WriteInt16LittleEndian(span.Slice(offset), value); offset += 2; }
	public static void WriteUInt16(this Span<byte> span, ref int offset, ushort value) { BinaryPrimitives.WriteUInt16LittleEndian(span.Slice(offset), value); offset += 2; }
	public static void WriteInt32(this Span<byte> span, ref int offset, int value) { BinaryPrimitives.WriteInt32LittleEndian(span.Slice(offset), value); offset += 4; }
	public static void WriteUInt32(this Span<byte> span, ref int offset, uint value) { BinaryPrimitives.WriteUInt32LittleEndian(span.Slice(offset), value); offset += 4; }
	public static void WriteInt64(this Span<byte> span, ref int offset, long value) { BinaryPrimitives.WriteInt64LittleEndian(span.Slice(offset), value); offset += 8; }
	public static void WriteUInt64(this Span<byte> span, ref int offset, ulong value) { BinaryPrimitives.WriteUInt64LittleEndian(span.Slice(offset), value); offset += 8; }

	/// <summary>Writes the UTF-8 bytes of value after their int length (-1 for null).</summary>
	public static void WriteStringUTF8(this Span<byte> span, ref int offset, string? value)
	{
		if (value is null)
		{
			span.WriteInt32(ref offset, -1);
			return;
		}
		var len = Encoding.UTF8.GetBytes(value, span.Slice(offset + 4));
		span.WriteInt32(ref offset, len);
		offset += len;
	}

	/// <summary>Writes buffer after its int length (-1 for null).</summary>
	public static void WriteBuffer(this Span<byte> span, ref int offset, byte[]? buffer)
	{
		span.WriteInt32(ref offset, buffer?.Length ?? -1);
		if (buffer is null) return;
		buffer.CopyTo(span.Slice(offset));
		offset += buffer.Length;
	}

	/// <summary>Bytes WriteStringUTF8 takes for value (length prefix included).</summary>
	public static int CountStringWritingUTF8Bytes(this string? value) => 4 + (value is null ? 0 : Encoding.UTF8.GetByteCount(value));
	#endregion

	#region Span readers
	public static bool ReadBoolean(this ReadOnlySpan<byte> span, ref int offset) => span[offset++] != 0;
	public static byte ReadByte(this ReadOnlySpan<byte> span, ref int offset) => span[offset++];

	public static short ReadInt16(this ReadOnlySpan<byte> span, ref int offset) { var v = BinaryPrimitives.ReadInt16LittleEndian(span.Slice(offset)); offset += 2; return v; }
	public static ushort ReadUInt16(this ReadOnlySpan<byte> span, ref int offset) { var v = BinaryPrimitives.ReadUInt16LittleEndian(span.Slice(offset)); offset += 2; return v; }
	public static int ReadInt32(this ReadOnlySpan<byte> span, ref int offset) { var v = BinaryPrimitives.ReadInt32LittleEndian(span.Slice(offset)); offset += 4; return v; }
	public static uint ReadUInt32(this ReadOnlySpan<byte> span, ref int offset) { var v = BinaryPrimitives.ReadUInt32LittleEndian(span.Slice(offset)); offset += 4; return v; }
	public static long ReadInt64(this ReadOnlySpan<byte> span, ref int offset) { var v = BinaryPrimitives.ReadInt64LittleEndian(span.Slice(offset)); offset += 8; return v; }
	public static ulong ReadUInt64(this ReadOnlySpan<byte> span, ref int offset) { var v = BinaryPrimitives.ReadUInt64LittleEndian(span.Slice(offset)); offset += 8; return v; }

	public static string? ReadStringUTF8(this ReadOnlySpan<byte> span, ref int offset)
	{
		var len = span.ReadInt32(ref offset);
		if (len < 0) return null;
		var s = Encoding.UTF8.GetString(span.Slice(offset, len));
		offset += len;
		return s;
	}

	public static byte[]? ReadBuffer(this ReadOnlySpan<byte> span, ref int offset)
	{
		var len = span.ReadInt32(ref offset);
		if (len < 0) return null;
		var b = span.Slice(offset, len).ToArray();
		offset += len;
		return b;
	}

	/// <summary>ReadStringUTF8 that throws when the string is longer than maxStringLength bytes.</summary>
	public static string? ReadStringUTF8(this ReadOnlySpan<byte> span, ref int offset, int maxStringLength)
	{
		var len = BinaryPrimitives.ReadInt32LittleEndian(span.Slice(offset));
		if (len > maxStringLength) throw new InvalidDataException($"String length {len} exceeds the limit of {maxStringLength}");
		return span.ReadStringUTF8(ref offset);
	}

	/// <summary>
	/// ReadBuffer for a buffer of at most maxLength bytes: a longer one throws with throwOnTooLong,
	/// otherwise it is skipped and null returned.
	/// </summary>
	public static byte[]? ReadBuffer(this ReadOnlySpan<byte> span, ref int offset, int maxLength, bool throwOnTooLong)
	{
		var len = BinaryPrimitives.ReadInt32LittleEndian(span.Slice(offset));
		if (len > maxLength)
		{
			if (throwOnTooLong) throw new InvalidDataException($"Buffer length {len} exceeds the limit of {maxLength}");
			offset += 4 + len;
			return null;
		}
		return span.ReadBuffer(ref offset);
	}
	#endregion

	#region Stream numbers
	public static void WriteInt64(this Stream stream, long value)
	{
		Span<byte> b = stackalloc byte[8];
		BinaryPrimitives.WriteInt64LittleEndian(b, value);
		stream.Write(b);
	}

	public static void WriteUInt64(this Stream stream, ulong value)
	{
		Span<byte> b = stackalloc byte[8];
		BinaryPrimitives.WriteUInt64LittleEndian(b, value);
		stream.Write(b);
	}

	public static void WriteUInt32(this Stream stream, uint value)
	{
		Span<byte> b = stackalloc byte[4];
		BinaryPrimitives.WriteUInt32LittleEndian(b, value);
		stream.Write(b);
	}

	public static uint ReadUInt32(this Stream stream)
	{
		Span<byte> b = stackalloc byte[4];
		stream.ReadExactly(b);
		return BinaryPrimitives.ReadUInt32LittleEndian(b);
	}

	public static long ReadInt64(this Stream stream)
	{
		Span<byte> b = stackalloc byte[8];
		stream.ReadExactly(b);
		return BinaryPrimitives.ReadInt64LittleEndian(b);
	}

	public static ulong ReadUInt64(this Stream stream)
	{
		Span<byte> b = stackalloc byte[8];
		stream.ReadExactly(b);
		return BinaryPrimitives.ReadUInt64LittleEndian(b);
	}

	/// <summary>Async ReadBuffer: reads a buffer written by WriteBuffer; throws when it is longer than maxLength.</summary>
	public static async Task<byte[]?> ReadBufferAsync(this Stream stream, int maxLength, CancellationToken cancellationToken = default)
	{
		var len = new byte[4];
		await stream.ReadExactlyAsync(len, cancellationToken).ConfigureAwait(false);
		var length = BinaryPrimitives.ReadInt32BigEndian(len);
		if (length < 0) return null;
		if (length > maxLength) throw new InvalidDataException($"Buffer length {length} exceeds the limit of {maxLength}");
		var buffer = new byte[length];
		await stream.ReadExactlyAsync(buffer, cancellationToken).ConfigureAwait(false);
		return buffer;
	}

	/// <summary>Reads exactly count raw bytes from the stream's current position.</summary>
	public static async Task<byte[]> ReadByteArrayAsync(this Stream stream, int count, CancellationToken cancellationToken = default)
	{
		var buffer = new byte[count];
		await stream.ReadExactlyAsync(buffer, cancellationToken).ConfigureAwait(false);
		return buffer;
	}

	/// <summary>SHA-256 of the rest of the stream.</summary>
	public static byte[] ComputeSha256(this Stream stream) => SHA256.HashData(stream);
	#endregion
}
