/*
 * Packs a Hologram into a binary container and reads it back, and adds helpers for trimming
 * appsettings files, reading only the deployment id, cloning, and copying out embedded files.
 * Serialize writes a 24-byte prefix (magic value, total size, checksum), then a MessagePack
 * header, then the MessagePack payload, which is optionally compressed and then encrypted, and,
 * for self-contained output, each referenced build file deflate-compressed in turn. On seekable
 * streams the prefix is written first with zeros and patched once the rest is written.
 * DeserializeAsync reads the parts in the same order and undoes encryption before decompression.
 * It can also report the header and the stream position where embedded data begins; the two copy
 * methods add that position to each file's recorded Offset.
 */
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using Welbelio.Cryptography;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.SDK.HologramDescriptors;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class HologramTools
{
	/// <summary>
	/// Returns null for a null hologram or a failed write; otherwise returns the bytes produced by
	/// the stream overload with SelfContained left false.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static byte[]? Serialize(this Hologram holo, bool Compress = true, string? Password = null)
	{
		if (holo == null)
			return null;

		using MemoryStream ms = new MemoryStream();
		if (holo.Serialize(ms, Compress, Password))
			return ms.ToArray();
		return null;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static bool Serialize<TStream>(this Hologram holo, TStream stream, bool Compress = true, string? Password = null, bool SelfContained = false, Func<string, string, string?>? FileResolver = null) where TStream : Stream
	{
		try
		{
			if (holo == null)
				return false;

			var seekable = stream.CanSeek;
			var header = new Hologram.PackedHologramHeader
			{
				PackedFormatVersion = 1,
				DeploymentId = holo.DeploymentId,
				DeploymentVersion = holo.DeploymentVersion,
			};

			List<string>? filesToAppend = null;
			// Each file is recorded once per distinct hash across all services and builds. Offsets
			// are relative to the start of the embedded region and accumulate compressed sizes, so
			// files compressing to 100 and 250 bytes get offsets 0 and 100, and the next file
			// starts at 350.
			if (SelfContained)
			{
				header.Flags |= Hologram.PackedHologramHeader.HeaderFlags.SelfContained;
				filesToAppend = new();

				var embeddedFiles = header.EmbeddedFiles = new();

				long offset = 0;
				// append included files
				foreach (var srvInfo in holo.Services)
				{
					foreach (var build in srvInfo.Builds)
					{
						foreach (var fileInfo in build.Files)
						{
							if (embeddedFiles.ContainsKey(fileInfo.Hash))
								continue;

							string? filepath = null;
							// A resolver receives (hash, filename) and may map the hash to any
							// path; without one, the path is the build's AssemblyRootPath joined
							// with the filename.
							if (FileResolver != null)
								filepath = FileResolver(fileInfo.Hash, fileInfo.Filename);
							else
								filepath = Path.Combine(build.AssemblyRootPath, fileInfo.Filename);

							filepath = EnvironmentEx.FixDirectorySeparator(filepath);
							if (!File.Exists(filepath))
								throw new("file not found '" + filepath + "'");

							long origSize = new System.IO.FileInfo(filepath).Length;
							if (origSize < 0)
								throw new("invalid file size (-1) for file '" + filepath + "'");

							long compSize;
							// This first pass compresses the file into a counting stream only to
							// learn its compressed length for the header, which must be written
							// before the data. The bytes appended later come from a second
							// compression of the same file at the same level.
							using (var counter = new StatisticsStream(null, false))
							{
								using (var fileStream = File.OpenRead(filepath))
								{
									// The compressor is disposed at the end of the enclosing file
									// block, which flushes its final block into the counter before
									// TotalBytesWritten is read.
									using var compressionStream = new DeflateStream(counter, CompressionLevel.Optimal, true);
									fileStream.CopyTo(compressionStream);
								}
								compSize = counter.TotalBytesWritten;
							}
							if (compSize < 0)
								throw new("invalid file size (-1) for compressed file '" + filepath + "'");

							embeddedFiles[fileInfo.Hash] = new()
							{
								Offset = offset,
								Size = compSize,
								OriginalSize = origSize,
							};
							filesToAppend.Add(filepath);

							offset += compSize;
						}
					}
				}
			}

			// Serialize hologram
			var buffer = holo.ToMsgPackUnsafe(false);
			// Records the size before compression and encryption, whereas PayloadSize below
			// records the size after both.
			header.HologramSizeUnPacked = buffer.Length;

			// Compression runs before encryption; DeserializeAsync reverses this, decrypting first
			// and decompressing second.
			if (Compress)
			{
				header.Flags |= Hologram.PackedHologramHeader.HeaderFlags.Compressed;
				buffer = buffer.Compress();
			}
			if (!string.IsNullOrWhiteSpace(Password))
			{
				header.Flags |= Hologram.PackedHologramHeader.HeaderFlags.Encrypted;
				buffer = Symmetric.EncryptBytes_AES(buffer, Password);
			}

			header.PayloadSize = buffer.Length;

			//
			// HEADER
			//
			var startOffset = 0L;
			// Captures where this hologram begins, so the prefix can be rewritten there and the
			// size measured from there rather than from the start of the stream.
			if (seekable)
			{
				try
				{
					startOffset = stream.Position;
				}
				catch { }
			}
            // Placeholder prefix of three 8-byte fields. A zero size and a zero checksum are what
            // readers treat as not set, which is what a non-seekable target ends up with.
            stream.WriteUInt64(281484896186143UL);
			stream.WriteInt64(0L); // filesize
			stream.WriteUInt64(0); // CRC64

			// The checksum covers everything after the prefix; if the position cannot be read,
			// crcStart stays 0 and patching is skipped below.
			var crcStart = 0L;
			if (seekable)
			{
				// store CRC64 stream position
				try
				{
					crcStart = stream.Position;
				}
				catch { }
			}
			stream.WriteBuffer(header.ToMsgPack(false));

			//
			// PAYLOAD
			//
			stream.Write(buffer);

			//
			// EMBEDDED FILES
			//
			if (filesToAppend != null)
			{
				// Files are appended in the order their offsets were assigned. Each gets its own
				// compressor, and disposing it ends that file's deflate data; leaveOpen keeps the
				// target stream open for the next file.
				foreach (string fullpath in filesToAppend)
				{
					using var fileStream = File.OpenRead(fullpath);
					using var compressionStream = new DeflateStream(stream, CompressionLevel.Optimal, true);
					fileStream.CopyTo(compressionStream);
				}
			}

			if (seekable && crcStart != 0)
			{
				long filesize = 0;
				try
				{
					// The stored size includes the 24-byte prefix, since it is measured from
					// startOffset.
					filesize = stream.Length - startOffset;
				}
				catch { }

				// write CRC64
				stream.Position = crcStart;
				// Hashes from the position just after the prefix, then reduces the SHA-256 result
				// to 64 bits for the checksum field.
				ulong crc = stream.ComputeSha256().ComputeSimpleUHash64();
				stream.Position = startOffset;

                stream.WriteUInt64(281484896186143UL);
				stream.WriteInt64(filesize);
				stream.WriteUInt64(crc);
			}

			return true;
		}
		catch (Exception ex)
		{
			// Failures are asserted and reported as false instead of propagating to the caller.
			ex.Assert("Could not serialize hologram");
			return false;
		}
	}


	/// <summary>
	/// A synchronous wrapper that blocks on the async stream overload via Result.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static Hologram? Deserialize(byte[] buffer, string? Password = null, AsyncRef<Hologram.PackedHologramHeader?>? headerRef = null)
	{
		if (buffer == null || buffer.Length == 0)
			return null;

		using MemoryStream ms = new MemoryStream(buffer);
		return DeserializeAsync(ms, Password, headerRef).Result;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<Hologram?> DeserializeAsync(byte[] buffer, string? Password = null, AsyncRef<Hologram.PackedHologramHeader?>? headerRef = null, bool throwExceptions = false)
	{
		if (buffer == null || buffer.Length == 0)
			return null;

		using MemoryStream memStream = new MemoryStream(buffer);
		return await DeserializeAsync(memStream, Password, headerRef, null, throwExceptions);
	}

	/// <summary>
	/// Returns null when the file is missing; it is opened read-only with FileShare.Read, so other
	/// readers can share it.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<Hologram?> DeserializeAsync(string filepath, string? Password = null, AsyncRef<Hologram.PackedHologramHeader?>? headerRef = null, AsyncRef<long>? embeddedFileStartOffset = null, bool throwExceptions = false)
	{
		if (!File.Exists(filepath))
			return null;

		await using FileStream? fs = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
		return await DeserializeAsync(fs, Password, headerRef, embeddedFileStartOffset, throwExceptions).ConfigureAwait(false);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<Hologram?> DeserializeAsync<TStream>(TStream stream, string? Password = null, AsyncRef<Hologram.PackedHologramHeader?>? headerRef = null, AsyncRef<long>? embeddedFileStartOffset = null, bool throwExceptions = false) where TStream : Stream
	{
		try
		{
			if (stream == null)
				return null;

			// streamstart allows the size check to work when the hologram does not begin at
			// position 0.
			var seekable = stream.CanSeek;
			var streamstart = 0L;
			if (seekable)
			{
				try
				{
					streamstart = stream.Position;
				}
				catch { }
			}

			var magic = stream.ReadUInt64();
			var hologramLen = stream.ReadInt64();
			var crc = stream.ReadUInt64();
			if (magic != 281484896186143UL)
				throw new("Invalid or corrupted file (missing magic number)");

			// Skipped when the writer left the size at 0, or when Length cannot be read. Example:
			// a hologram written at offset 0 recorded as 5000 bytes throws if the file is 4096
			// bytes long.
			if (hologramLen > 0)
			{
				var filesize = 0L;
				try
				{
					filesize = stream.Length - streamstart;
				}
				catch { }

				if (filesize != 0 && filesize != hologramLen)
					throw new($"Invalid or corrupted file. Expected filesize should be {hologramLen}, but it's {filesize}.");
			}

			// Verified only when a checksum was stored. The position is restored so header reading
			// continues right after the prefix, and if hashing throws, crchash stays 0 and the
			// comparison is skipped.
			if (crc != 0)
			{
				ulong crchash = 0;
				try
				{
					var crcpos = stream.Position;
					crchash = stream.ComputeSha256().ComputeSimpleUHash64();
					stream.Position = crcpos;
				}
				catch { }
				if (crchash != 0 && crchash != crc)
					throw new("Invalid or corrupted file (checksum mismatch)");
			}

			//
			// HEADER
			//
			var header = stream.ReadBuffer(1024 * 1024 * 10).FromMsgPack<Hologram.PackedHologramHeader>(false);
			// The header read is capped at 10 MB and the payload at 100 MB before any payload
			// buffer is allocated.
			if (header.PayloadSize > 100 * 1024 * 1024)
				throw new("Hologram is too large! (maxsize:100mb)");

			// The header is published before decryption, so a caller can still inspect it when the
			// password later proves wrong.
			headerRef?.SetValue(header);

			//
			// PAYLOAD
			//
			byte[]? buffer = new byte[header.PayloadSize];
			stream.Read(buffer, 0, header.PayloadSize);

			//
			// EMBEDDED FILES
			//
			embeddedFileStartOffset?.SetValue(stream.Position);

			//
			// DECRYPT, DECOMPRESS & DESERIALIZE
			//
			if (header.Flags.HasFlag(Hologram.PackedHologramHeader.HeaderFlags.Encrypted))
			{
				// A null result from decryption is taken to mean a wrong password.
				if (string.IsNullOrWhiteSpace(Password))
					throw new("No password provided for encrypted hologram.");
				buffer = Symmetric.DecryptBytes_AES(buffer, Password);
				if (buffer == null)
					throw new("Invalid password for encrypted hologram.");
			}

			if (header.Flags.HasFlag(Hologram.PackedHologramHeader.HeaderFlags.Compressed))
				buffer = buffer != null ? buffer.Decompress(400) : null;

			return buffer != null ? buffer.FromMsgPack<Hologram>() : null;
		}
		catch (Exception ex)
		{
			ex.Assert("Could not deserialize hologram");
			// With throwExceptions set, the original exception is rethrown after the assert;
			// otherwise the result is null.
			if (throwExceptions)
				throw;
			return null;
		}
	}

	/// <summary>
	/// Removes appsettings.*.json files whose environment differs, case-insensitively, from
	/// qspaceEnvironmentName, and never removes appsettings.json or appsettings.Common.json. The
	/// environment is the text between .json and one of three prefixes:
	/// appsettings.&lt;qSpaceName&gt;., then appsettings.Common., then plain appsettings. For space
	/// "alpha" and environment "Prod", appsettings.alpha.Prod.json stays and
	/// appsettings.alpha.Dev.json is dropped.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static bool TrimAppSettings(Hologram? hologram, string qSpaceName, string qspaceEnvironmentName)
	{
		if (qSpaceName == null || qspaceEnvironmentName == null)
			return false;

		var modified = false;
		if (hologram?.Services != null)
		{
			foreach (var service in hologram.Services)
			{
				if (service?.Builds != null)
				{
					foreach (var build in service.Builds)
					{
						if (build?.Files != null)
						{
							// ToList takes a snapshot so that build.Files.Remove inside the loop
							// does not break enumeration.
							foreach (var fileInfo in
								build.Files
									.Where(f => f.Filename.StartsWith("appsettings.") && f.Filename.EndsWith(".json", false))
									.ToList())
							{
								var filename = fileInfo.Filename;
								if (string.Equals(filename, "appsettings.json", StringComparison.OrdinalIgnoreCase))
									continue;

								if (string.Equals(filename, "appsettings.Common.json", StringComparison.OrdinalIgnoreCase))
									continue;

								string environmentName;
								if (filename.StartsWith("appsettings." + qSpaceName + ".", false))
									environmentName = filename
										.RightOf("appsettings." + qSpaceName + ".")
										.LeftOf(".json");
								else if (filename.StartsWith("appsettings.Common.", false))
									environmentName = filename
										.RightOf("appsettings.Common.")
										.LeftOf(".json");
								else
									environmentName = filename
										.RightOf("appsettings.")
										.LeftOf(".json");

								// Files whose derived environment is blank are kept.
								if (string.IsNullOrWhiteSpace(environmentName))
									continue;

								// remove if it doesn't match the required environment
								if (!string.Equals(qspaceEnvironmentName, environmentName, StringComparison.OrdinalIgnoreCase))
									modified |= build.Files.Remove(fileInfo);
							}
						}
					}
				}
			}
		}

		if (modified)
		{
			// hologram cannot be null here, because modified is only set inside the non-null
			// branch.
			hologram!.Flags |= HologramFlags.Modified;
		}

		return modified;
	}


	/// <summary>
	/// Reads only the header, skipping the 24-byte prefix without checking the magic value or
	/// checksum; the header read is capped at 1 MB, and any failure yields null.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<long?> GetDeploymentId(string filePath)
	{
		try
		{
			if (!File.Exists(filePath))
				return null;

			using FileStream memStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);

			// Skips the fixed magic, size and checksum fields that Serialize writes before the header.
			memStream.ReadUInt64();
			memStream.ReadInt64();
			memStream.ReadUInt64();
			var buffer = await memStream.ReadBufferAsync(1024 * 1024 * 1);
			var header = buffer.FromMsgPack<Hologram.PackedHologramHeader>();
			return header?.DeploymentId;
		}
		catch (Exception ex)
		{
			ex.Assert("Could not deserialize hologram");
			return null;
		}
	}

	/// <summary>
	/// Same as the file overload but capped at 10 MB; a null buffer makes the MemoryStream
	/// constructor throw, which is caught and returned as null.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static long? GetDeploymentId(byte[] buffer)
	{
		try
		{
			using MemoryStream memStream = new MemoryStream(buffer);
			memStream.ReadUInt64();
			memStream.ReadInt64();
			memStream.ReadUInt64();
			var header = memStream.ReadBuffer(10 * 1024 * 1024).FromMsgPack<Hologram.PackedHologramHeader>();
			return header?.DeploymentId;
		}
		catch (Exception ex)
		{
			ex.Assert("Could not deserialize hologram");
			return null;
		}
	}


	#region Cloning
	/// <summary>
	/// Cloning is a JSON round trip, so the copy holds whatever ToJSON and FromJSON carry; a null
	/// input or a null JSON string returns null.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static Hologram? DeepClone(this Hologram holo)
	{
		if (holo == null)
			return null;

		var json = holo.ToJSON(indent: false);
		if (json == null)
			return null;

		return json.FromJSON<Hologram>(false);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static Firefly.Schema? DeepClone(this Firefly.Schema schema)
	{
		if (schema == null)
			return null;

		var json = schema.ToJSON(indent: false);
		if (json == null)
			return null;

		return json.FromJSON<Firefly.Schema>();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static Prism.Schema? DeepClone(this Prism.Schema schema)
	{
		if (schema == null)
			return null;

		var json = schema.ToJSON(indent: false);
		if (json == null)
			return null;

		return json.FromJSON<Prism.Schema>();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static HologramServiceDescriptor? DeepClone(this HologramServiceDescriptor schema)
	{
		if (schema == null)
			return null;

		var json = schema.ToJSON(indent: false);
		if (json == null)
			return null;

		return json.FromJSON<HologramServiceDescriptor>();
	}

	/// <summary>
	/// Clears both schema properties on the object returned by ShallowClone and returns that
	/// object.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static Hologram ShalowCloneWithoutSchemas(this Hologram holo)
	{
		var ret = holo.ShallowClone();
		ret.PrismSchema = null;
		ret.FireflySchema = null;

		return ret;
	}


	/// <summary>
	/// Seeks to embeddedFileStartOffset plus embinfo.Offset, decompresses from there and writes up
	/// to OriginalSize bytes in 1 MB chunks. It stops early if the data ends. The lock is held for
	/// the whole copy because positioning and decompressing share one stream. Example: a region
	/// starting at 4096 with Offset 100 begins reading at 4196.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task CopyEmbeddedFileToStream<TStream1, TStream2>(TStream1 hologramStream, TStream2 targetStream, long embeddedFileStartOffset, Hologram.PackedHologramHeader.EmbeddedFileInfo embinfo, AsyncLocker? hologramStreamLocker = null) where TStream1 : Stream where TStream2 : Stream
	{
		var buffer = new byte[1024 * 1024];
		var bufferLen = buffer.Length;

		var offset = embeddedFileStartOffset + embinfo.Offset;
		var left2read = embinfo.OriginalSize;
		if (hologramStreamLocker != null)
			await hologramStreamLocker.GetLockAsync();
		try
		{
			hologramStream.Position = offset;
			// leaveOpen keeps the shared hologram stream usable after this decompressor is
			// disposed.
			await using var deflateStream = new DeflateStream(hologramStream, CompressionMode.Decompress, true);
			while (left2read > 0)
			{
				var count = left2read > bufferLen ? bufferLen : (int)left2read;
				var bytesRead = deflateStream.Read(buffer, 0, count);
				if (bytesRead <= 0) break;
				await targetStream.WriteAsync(buffer, 0, bytesRead);
				offset += bytesRead;
				left2read -= bytesRead;
			}
		}
		finally
		{
			hologramStreamLocker?.ReleaseLock();
		}
	}

	/// <summary>
	/// Copies the stored compressed bytes (Size, not OriginalSize) without decompressing them. A
	/// non-null locker is required, and it is taken per chunk with the position reset each time, so
	/// other readers can use the stream between chunks.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task CopyRawEmbeddedFileToStream<TStream1, TStream2>(TStream1 hologramStream, TStream2 targetStream, long embeddedFileStartOffset, AsyncLocker? hologramStreamLocker, Hologram.PackedHologramHeader.EmbeddedFileInfo embinfo) where TStream1 : Stream where TStream2 : Stream
	{
		var buffer = new byte[1024 * 1024];
		var bufferLen = buffer.Length;

		var offset = embeddedFileStartOffset + embinfo.Offset;
		var left2read = embinfo.Size;

		while (left2read > 0)
		{
			int bytesRead;
			
			// Lock for positioning AND reading to prevent interleaving
			await hologramStreamLocker!.GetLockAsync();
			try
			{
				hologramStream.Position = offset;
				var count = left2read > bufferLen ? bufferLen : (int)left2read;
				bytesRead = hologramStream.Read(buffer, 0, count);
			}
			finally
			{
				hologramStreamLocker.ReleaseLock();
			}
			
			// A zero-byte read ends the copy even if fewer than Size bytes were written.
			if (bytesRead <= 0) break;
			await targetStream.WriteAsync(buffer, 0, bytesRead);
			offset += bytesRead;
			left2read -= bytesRead;
		}
	}
	#endregion
}
