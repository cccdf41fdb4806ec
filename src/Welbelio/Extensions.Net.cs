using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio;

/// <summary>
/// Little-endian numbers in byte arrays and memories, awaiting with timeouts, safe disposal,
/// sockets and end points.
/// </summary>
public static partial class Extensions
{
	#region byte[] at a fixed offset
	public static void WriteUInt16(this byte[] buffer, int offset, ushort value) => BinaryPrimitives.WriteUInt16LittleEndian(buffer.AsSpan(offset, 2), value);
	public static void WriteUInt32(this byte[] buffer, int offset, uint value) => BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan(offset, 4), value);
	public static void WriteInt32(this byte[] buffer, int offset, int value) => BinaryPrimitives.WriteInt32LittleEndian(buffer.AsSpan(offset, 4), value);
	public static ushort ReadUInt16(this byte[] buffer, int offset) => BinaryPrimitives.ReadUInt16LittleEndian(buffer.AsSpan(offset, 2));
	public static uint ReadUInt32(this byte[] buffer, int offset) => BinaryPrimitives.ReadUInt32LittleEndian(buffer.AsSpan(offset, 4));
	public static int ReadInt32(this byte[] buffer, int offset) => BinaryPrimitives.ReadInt32LittleEndian(buffer.AsSpan(offset, 4));
	public static ulong ReadUInt64(this byte[] buffer, int offset = 0) => BinaryPrimitives.ReadUInt64LittleEndian(buffer.AsSpan(offset, 8));
	#endregion

	#region byte[] at a moving offset
	public static void WriteUInt16(this byte[] buffer, ref int offset, ushort value) { BinaryPrimitives.WriteUInt16LittleEndian(buffer.AsSpan(offset, 2), value); offset += 2; }
	public static void WriteUInt32(this byte[] buffer, ref int offset, uint value) { BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan(offset, 4), value); offset += 4; }
	public static ushort ReadUInt16(this byte[] buffer, ref int offset) { var v = BinaryPrimitives.ReadUInt16LittleEndian(buffer.AsSpan(offset, 2)); offset += 2; return v; }
	public static uint ReadUInt32(this byte[] buffer, ref int offset) { var v = BinaryPrimitives.ReadUInt32LittleEndian(buffer.AsSpan(offset, 4)); offset += 4; return v; }
	#endregion

	#region Memory
	public static byte ReadByte(this Memory<byte> memory, ref int offset) => ((ReadOnlySpan<byte>)memory.Span).ReadByte(ref offset);
	public static ushort ReadUInt16(this Memory<byte> memory, ref int offset) => ((ReadOnlySpan<byte>)memory.Span).ReadUInt16(ref offset);
	public static uint ReadUInt32(this Memory<byte> memory, ref int offset) => ((ReadOnlySpan<byte>)memory.Span).ReadUInt32(ref offset);
	public static byte ReadByte(this ReadOnlyMemory<byte> memory, ref int offset) => memory.Span.ReadByte(ref offset);
	public static ushort ReadUInt16(this ReadOnlyMemory<byte> memory, ref int offset) => memory.Span.ReadUInt16(ref offset);
	public static uint ReadUInt32(this ReadOnlyMemory<byte> memory, ref int offset) => memory.Span.ReadUInt32(ref offset);
	public static int ReadInt32(this ReadOnlyMemory<byte> memory, ref int offset) => memory.Span.ReadInt32(ref offset);

	/// <summary>Sets the byte at offset.</summary>
	public static void WriteByte(this Memory<byte> memory, int offset, byte value) => memory.Span[offset] = value;

	/// <summary>XORs value (little-endian) into the 8 bytes at offset.</summary>
	public static void XORUInt64(this Span<byte> buffer, int offset, ulong value)
	{
		var s = buffer.Slice(offset, 8);
		BinaryPrimitives.WriteUInt64LittleEndian(s, BinaryPrimitives.ReadUInt64LittleEndian(s) ^ value);
	}

	/// <summary>XORs value (little-endian) into the 4 bytes at offset.</summary>
	public static void XORUInt32(this Span<byte> buffer, int offset, uint value)
	{
		var s = buffer.Slice(offset, 4);
		BinaryPrimitives.WriteUInt32LittleEndian(s, BinaryPrimitives.ReadUInt32LittleEndian(s) ^ value);
	}

	public static void XORUInt64(this byte[] buffer, int offset, ulong value) => XORUInt64(buffer.AsSpan(), offset, value);
	public static void XORUInt32(this byte[] buffer, int offset, uint value) => XORUInt32(buffer.AsSpan(), offset, value);
	public static void XORUInt64(this Memory<byte> buffer, int offset, ulong value) => XORUInt64(buffer.Span, offset, value);
	public static void XORUInt32(this Memory<byte> buffer, int offset, uint value) => XORUInt32(buffer.Span, offset, value);
	#endregion

	#region awaiting
	/// <summary>True when task completed within timeout (its exception, if any, is rethrown); false otherwise.</summary>
	public static async Task<bool> AwaitEx(this Task task, TimespanEx timeout)
	{
		using var cts = new CancellationTokenSource();
		var done = await Task.WhenAny(task, Task.Delay((TimeSpan)timeout, cts.Token)).ConfigureAwait(false);
		if (done != task)
			return false;
		cts.Cancel();
		await task.ConfigureAwait(false);
		return true;
	}

	/// <summary>The result of task, or Default when it has not completed within timeout.</summary>
	public static async Task<T> AwaitEx<T>(this Task<T> task, TimespanEx timeout, T Default = default!)
	{
		return await ((Task)task).AwaitEx(timeout).ConfigureAwait(false) ? await task.ConfigureAwait(false) : Default;
	}

	/// <summary>Completes with task, or throws TimeoutException (or, with throwOnTimeout false, just returns) when it has not completed within timeout.</summary>
	public static async Task TimeoutAfter(this Task task, TimespanEx timeout, bool throwOnTimeout)
	{
		if (!await task.AwaitEx(timeout).ConfigureAwait(false) && throwOnTimeout)
			throw new TimeoutException();
	}

	public static Task TimeoutAfter(this ValueTask task, TimespanEx timeout) => task.AsTask().TimeoutAfter(timeout);

	/// <summary>Awaits the task if there is one, swallowing its exception.</summary>
	public static async ValueTask SafeAwait(this ValueTask? task)
	{
		if (task is null) return;
		try { await task.Value.ConfigureAwait(false); } catch { }
	}

	/// <summary>Awaits the task if there is one, swallowing its exception.</summary>
	public static async ValueTask SafeAwait<T>(this ValueTask<T>? task)
	{
		if (task is null) return;
		try { await task.Value.ConfigureAwait(false); } catch { }
	}
	#endregion

	#region disposing
	/// <summary>DisposeAsync that swallows (and traces) any exception.</summary>
	public static async ValueTask DisposeAsyncSafe(this IAsyncDisposable? disposable)
	{
		if (disposable is null) return;
		try
		{
			await disposable.DisposeAsync().ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "DisposeAsyncSafe: DisposeAsync threw", false);
		}
	}

	/// <summary>Disposes under the object's lock (so it cannot happen while another thread uses it under that lock), swallowing exceptions.</summary>
	public static void DisposeLockedSafe(this IDisposable? disposable)
	{
		if (disposable is null) return;
		try
		{
			lock (disposable)
				disposable.Dispose();
		}
		catch { }
	}
	#endregion

	#region sockets and end points
	public static IPAddress? GetIPAddress(this EndPoint? endPoint) => endPoint switch
	{
		IPEndPoint ip => ip.Address,
		DnsEndPoint dns => IPAddress.TryParse(dns.Host, out var a) ? a : null,
		_ => null,
	};

	public static int GetPort(this EndPoint? endPoint) => endPoint switch
	{
		IPEndPoint ip => ip.Port,
		DnsEndPoint dns => dns.Port,
		_ => 0,
	};

	/// <summary>Shuts the socket down, closes and disposes it, ignoring errors.</summary>
	public static void CloseAndDispose(this Socket? socket)
	{
		if (socket is null) return;
		try { if (socket.Connected) socket.Shutdown(SocketShutdown.Both); } catch { }
		try { socket.Close(); } catch { }
		try { socket.Dispose(); } catch { }
	}

	public static Task CloseAndDisposeAsync(this Socket? socket) => socket is null ? Task.CompletedTask : Task.Run(() => socket.CloseAndDispose());

	/// <summary>Reads a little-endian ushort.</summary>
	public static async Task<ushort> ReadUInt16Async(this Stream stream, CancellationToken cancellationToken = default)
	{
		var b = new byte[2];
		await stream.ReadExactlyAsync(b, cancellationToken).ConfigureAwait(false);
		return BinaryPrimitives.ReadUInt16LittleEndian(b);
	}
	#endregion
}
