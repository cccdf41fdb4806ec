/*
 * Appends fixed-size structs one after another into a stream region and reads them back in batches
 * or as a single pooled snapshot. The storage is an owned temporary file, a caller's stream at
 * fileOffset, or a chunk of MaxCapacity values leased from a SharedStreamBucketTracker. Add writes
 * item n at fileOffset + n * _structSize, and _size is the only record of how many values are
 * valid. Readers take the instance lock and then the stream lock, the same order Add uses.
 * Clearing only resets _size, so later adds overwrite the old bytes.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MessagePack;

namespace Welbelio {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class FileDumpAndGrabTS<T> : IDisposable where T:struct {
		const int _startSize = 512;

		bool IsDisposed;
		readonly string? fn;
		readonly Stream? fs;
		readonly SharedStreamBucketTracker? sharedStreamTracker;
		int _size;
		/// <summary>
		/// Set only by the tracker constructor. Without it, Add grows the region without bound.
		/// </summary>
		public readonly int? MaxCapacity;

		readonly bool fileOwner;
		readonly long fileOffset;

		readonly static int _structSize;

		public int Length => _size;

		static FileDumpAndGrabTS() {
			_structSize = Unsafe.SizeOf<T>();
		}

		public FileDumpAndGrabTS(Stream? fs = null, string? fn = null, long fileOffset = 0L) {
			this.fileOffset = fileOffset;

			fileOwner = fs == null;

			if (fs == null && fn == null) {
				fn = Path.GetRandomFileName() + ".tmp";
			}
			if (fn != null) {
				try {
					if (File.Exists(fn)) File.Delete(fn);
				} catch { }
			}

			{
				this.fn = fn;
				var stream = fs ?? new FileStream(fn!, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 1, FileOptions.WriteThrough | FileOptions.SequentialScan);
				lock (stream) {
					stream.Position = fileOffset;
				}
				this.fs = stream;
			}

			_size = 0;
		}

		public FileDumpAndGrabTS(int MaxCapacity, SharedStreamBucketTracker sharedStreamTracker) {
			this.MaxCapacity = MaxCapacity;
			this.sharedStreamTracker = sharedStreamTracker;
			// The lease is sized for MaxCapacity values, and Dispose releases the same length.
			this.fileOffset = sharedStreamTracker.GetChunk(MaxCapacity*_structSize);
			this.fileOwner = false;

			this.fs = sharedStreamTracker.Stream;
			_size = 0;
		}

		#region extra helpers

		private void writeToStream(T value) {
			Span<byte> buf = stackalloc byte[_structSize];
			Unsafe.WriteUnaligned(ref buf[0], value);
			fs.Write(buf);
		}

		/// <summary>
		/// The caller must hold the stream lock and have positioned the stream. Reaching end of
		/// stream before a full value is read yields default(T).
		/// </summary>
		private void readFromStreamWithoutLock(out T value) {
			Span<byte> buf = stackalloc byte[_structSize];
			int totalRead = 0;
			while (totalRead < _structSize) {
				int read = fs?.Read(buf.Slice(totalRead)) ?? 0;
				if (read == 0) { value = default!; return; }
				totalRead += read;
			}
			value = Unsafe.ReadUnaligned<T>(ref buf[0]);
		}

		private void readData(T[] arr, int arr_offset, int src_offset, int count) {
			if (fs != null) {
				lock (fs) {
					fs.Position = fileOffset + src_offset * _structSize;
					for (int i = 0; i < count; i++) {
						readFromStreamWithoutLock(out arr[arr_offset + i]);
					}
				}
			}
		}

		private T[] readAll() {
			T[] arr = new T[_size];
			readData(arr, 0, 0, _size);
			return arr;
		}
		#endregion
		T _Front;



		public void Add(T item) {
			lock (this) {
				// Once MaxCapacity values are stored, further items are dropped silently.
				if (MaxCapacity.HasValue && _size >= MaxCapacity.Value) {
					return;
				}

				_Front = item;

				if (fs != null) {
					lock (fs) {
						try {
							// Each item goes at the next free slot, so the layout stays dense from
							// fileOffset.
							fs.Position = fileOffset + _structSize * _size;
							writeToStream(item);
						} catch { }
					}
				}

				_size++;

			}
		}



		public void Clear() {
			lock (this) {
				_size = 0;
			}
		}

		/// <summary>
		/// Reuses one pooled array for every batch, so each yielded segment is only valid until the
		/// next iteration. batchSize is widened to the rented length because Rent may return a
		/// larger array. _size is re-read under the lock for each batch, so items added between
		/// batches are included. With clearOnComplete, the count is reset once the reader catches
		/// up.
		/// </summary>
		public IEnumerable<ArraySegment<T>> EnumeratedInBatches(int batchSize = _startSize, bool clearOnComplete = false) {
			int index = 0;
			T[] buf = ArrayPool<T>.Shared.Rent(batchSize);
			batchSize=buf.Length;
			try {
				while (true) {
					int recount;
					lock (this) {
						recount = Math.Min(batchSize, _size - index);
						if (index >= _size || recount <= 0) {
							if (clearOnComplete) {
								_size = 0;
								_Front = default!;
							}
							break;
						}
						readData(buf, 0, index, recount);
					}
					// recount is always positive here because the break above handles zero.
					if (recount == 0) continue;
					yield return new ArraySegment<T>(buf, 0, recount);
				}
			} finally {
				ArrayPool<T>.Shared.Return(buf, true);
			}
		}

		public IEnumerable<T> EnumeratedInBatchesUnwrapped(int batchSize = _startSize, bool clearOnComplete = false) {
			foreach (var arrSeg in EnumeratedInBatches(batchSize, clearOnComplete)) {
				foreach (var v in arrSeg) {
					yield return v;
				}
			}
		}

		/// <summary>
		/// Reads all stored values into a pooled array and empties the log in one locked step. The
		/// caller must dispose the returned tracker to give the array back to the pool, and must
		/// not use data after that.
		/// </summary>
		public RentLifetimeTracker RentAndClear(out ArraySegment<T> data) {
			lock (this) {
				int size = _size;
				if (size == 0) {
					// An empty log returns an empty segment with no rented array to return.
					data = new ArraySegment<T>([]);
					return new RentLifetimeTracker(null);
				}
				T[] buf = ArrayPool<T>.Shared.Rent(size);
				readData(buf, 0, 0, size);
				_size = 0; // Clear after snapshotting
				data = new ArraySegment<T>(buf, 0, size);
				return new RentLifetimeTracker(buf);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public struct RentLifetimeTracker : IDisposable {
			T[]? buffer;

			public RentLifetimeTracker(T[]? buffer) {
				this.buffer = buffer;
			}

			public void Dispose() {
				if(buffer != null && buffer.Length > 0) ArrayPool<T>.Shared.Return(buffer, true);
				buffer = null;
			}
		}

		public void Dispose() {
			lock (this) {
				if (!IsDisposed) {
					IsDisposed = true;
					GC.SuppressFinalize(this);
					if (fileOwner == true) {
						if (fs != null) {
							try {
								fs?.Close();
								fs?.Dispose();
							} catch { }
						}
						if (fileOwner == true && fn != null) {
							try {
								File.Delete(fn);
							} catch { }
						}
					}
					// Only the tracker constructor sets MaxCapacity, so this releases exactly the
					// chunk leased there.
					if (sharedStreamTracker != null && MaxCapacity.HasValue) {
						sharedStreamTracker.ReleaseChunk(fileOffset, MaxCapacity.Value * _structSize);
					}
				}
			}
		}
		~FileDumpAndGrabTS() {
			try {
				if (!IsDisposed)
					Dispose();
			} catch {
			}
		}
	}

}
