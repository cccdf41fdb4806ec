/*
 * Keeps a fixed-capacity ring of unmanaged-layout structs in a byte region of a stream instead of
 * in memory: an owned temporary file, a caller's stream at fileOffset, or a chunk leased from a
 * SharedStreamBucketTracker. Slot i holds the raw bytes of one value at fileOffset + i *
 * _structSize, while _start, _end and _size track the ring in memory. PushFront writes the new
 * value into slot _end and, when the ring is full, overwrites the oldest value. Readers and
 * writers take the instance lock first and then the stream lock, so that buffers sharing one
 * stream do not interleave their seeks. Dispose closes and deletes an owned file, or returns a
 * leased chunk.
 */
using System;
using System.Buffers;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Authentication;

namespace Welbelio {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class FileCircularBufferTS<T> : FileCircularBufferTS, System.Collections.Generic.IEnumerable<T>, ICircularBuffer<T> where T:struct {
		public readonly int Capacity;
		bool IsDisposed;
		readonly String? fn;
		readonly Stream? fs;
		readonly SharedStreamBucketTracker? sharedStreamTracker;
		int _start;
		int _end;
		int _size;

		readonly bool fileOwner;
		readonly long fileOffset;

		/// <summary>
		/// Byte width of one stored value, computed once per T; every slot offset and region length
		/// is a multiple of it.
		/// </summary>
		readonly static int _structSize;
		public bool IsFull => _size == Capacity;
		public bool IsEmpty => _size == 0;
		public int Length => _size;
		public int Count => _size;

		static FileCircularBufferTS() {
			_structSize = Unsafe.SizeOf<T>();
		}

		public FileCircularBufferTS(int capacity, Stream? fs = null,  string? fn = null, long fileOffset = 0L) {
			if (capacity < 1) throw new ArgumentException("Circular buffer cannot have negative or zero capacity.", nameof(capacity));
			Capacity = capacity;

			this.fileOffset = fileOffset;
			// The buffer owns (closes and deletes) the stream only when it created it itself; a
			// stream passed by the caller is left open.
			fileOwner = fs == null;

			if (fs == null && fn == null) {
				// With neither a stream nor a name, a random .tmp name is used, resolved against
				// the current directory.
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
				// The stream lock is taken because a caller-supplied stream may be shared with
				// other users who also seek it.
				lock (stream) {
					stream.Position = fileOffset + _structSize * capacity;
				}
				this.fs = stream;
			}

			_start = 0;
			_end = _size == capacity ? 0 : _size;
		}


		public FileCircularBufferTS(int capacity, SharedStreamBucketTracker sharedStreamTracker) {

			if (capacity < 1) throw new ArgumentException("Circular buffer cannot have negative or zero capacity.", nameof(capacity));

			this.sharedStreamTracker = sharedStreamTracker;

			Capacity = capacity;
			// Leases exactly Capacity * _structSize bytes; Dispose releases the same offset and
			// length.
			fileOffset = sharedStreamTracker.GetChunk(_structSize * capacity);
			fileOwner = false;

			fs = sharedStreamTracker.Stream;

			_start = 0;
			_end = _size == capacity ? 0 : _size;
		}


		#region extra helpers

		/// <summary>
		/// Caller must hold the stream lock and have set Position to the target slot; the value's
		/// raw bytes are written as-is.
		/// </summary>
		private void writeToStream(T value) {
			Span<byte> buf = stackalloc byte[_structSize];
			Unsafe.WriteUnaligned(ref buf[0], value);
			fs.Write(buf);
		}

		/// <summary>
		/// Caller must hold the stream lock and have positioned the stream. Short reads are retried
		/// until a full value is read; hitting end of stream first yields default(T), for example
		/// for a slot never written in a fresh file.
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

		/// <summary>
		/// Reads count consecutive slots starting at slot src_offset into arr, seeking once and
		/// relying on sequential reads to advance slot by slot.
		/// </summary>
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
			T[] arr = new T[Capacity];
			readData(arr, 0, 0, Capacity);
			return arr;
		}
		#endregion

		/// <summary>
		/// Index 0 is the oldest element. Out-of-range indexes return default(T) rather than
		/// throwing.
		/// </summary>
		public T this[int index] { get {
				if (index < 0 || index >= _size) return default!;
				lock (this) {
					if (fs != null) {
						lock (fs) {
							var startIndex = _internalIndex(index);
							fs.Position = fileOffset + startIndex * _structSize;
							readFromStreamWithoutLock(out var value);
							return value;
						}
					}
					return default!;
				}
			} }


		/// <summary>
		/// Returns the most recently pushed value from memory without touching the stream.
		/// </summary>
		public T FrontOrDefault() {
			lock (this) {
				if (IsEmpty) return default!;

				return _Front;
			}
		}




		public void PushFront(T item) {
			lock (this) {
				// Kept in memory so FrontOrDefault need not read the file.
				_Front = item;

				if (fs != null) {
					lock (fs) {
						try {
							// Write errors are swallowed, so the ring counters still advance even
							// if the bytes did not reach the stream.
							fs.Position = fileOffset + _structSize * _end;
							writeToStream(item);
						} catch { }
					}
				}

				// When full, _start moves with _end so the oldest slot, which was just
				// overwritten, drops out. With Capacity 3, _start 0, _end 0 and _size 3, a push
				// writes slot 0 and leaves _start = _end = 1.
				if (IsFull) {
					_increment(ref _end);
					_start = _end;
				} else {
					_increment(ref _end);
					_size++;
				}
			}
		}

		T _Front;

		public void Clear() {
			lock (this) {
				// Only the counters are reset; old bytes stay in the stream and are overwritten by
				// later pushes.
				_start = _end = _size = 0;
			}
		}

		/// <summary>
		/// Snapshots the whole region under the lock, then copies the wrapped halves into a pooled
		/// array in oldest-first order. With Capacity 4, _start 2 and _end 1, the copy takes slots
		/// 2..3 and then slot 0. The pooled array is returned when enumeration finishes or the
		/// enumerator is disposed.
		/// </summary>
		public System.Collections.Generic.IEnumerator<T> GetEnumerator() {
			T[] buf = ArrayPool<T>.Shared.Rent(Capacity);
			try {
				lock (this) {
					var all = readAll();
					var one = _arrayOne(all);
					var two = _arrayTwo(all);
					Array.Copy(all, one.Offset, buf, 0, one.Count);
					Array.Copy(all, two.Offset, buf, one.Count, two.Count);
				}
				var seg = new ArraySegment<T>(buf, 0, _size);
				foreach (var value in seg) {
					yield return value;
				}
			} finally {
				ArrayPool<T>.Shared.Return(buf);
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		private void _increment(ref int index) {
			if (++index == Capacity) index = 0;
		}

		/// <summary>
		/// Maps a logical position to a slot, wrapping past the end. With Capacity 4 and _start 2,
		/// index 3 fails the 3 &lt; 2 test and maps to 2 + 3 - 4 = 1.
		/// </summary>
		private int _internalIndex(int index) {
			return _start + (index < (Capacity - _start) ? index : index - Capacity);
		}

		private (int Offset, int Count) __arrayOne() {
			if (_start < _end) {
				int count = _end - _start;
				return (_start, count);
			} else {
				int count = Capacity - _start;
				return (_start, count);
			}
		}

		private (int Offset, int Count) __arrayTwo() {
			if (_start < _end) {
				return (_end, 0);
			} else {
				int count = _end;
				return (0, count);
			}
		}

		/// <summary>
		/// First contiguous run of the ring: _start.._end when it does not wrap, otherwise _start
		/// to the array end.
		/// </summary>
		private ArraySegment<T> _arrayOne(T[] _buffer) {
			if (_start < _end) {
				int count = _end - _start;
				return new ArraySegment<T>(_buffer, _start, count);
			} else {
				int count = _buffer.Length - _start;
				return new ArraySegment<T>(_buffer, _start, count);
			}
		}

		/// <summary>
		/// Second run, from slot 0 up to _end, which is empty unless the ring wraps.
		/// </summary>
		private ArraySegment<T> _arrayTwo(T[] _buffer) {
			if (_start < _end) {
				return new ArraySegment<T>(_buffer, _end, 0);
			} else {
				int count = _end;
				return new ArraySegment<T>(_buffer, 0, count);
			}
		}


		/// <summary>
		/// Idempotent under the instance lock. A leased chunk is released even though the shared
		/// stream itself stays open.
		/// </summary>
		public override void Dispose() {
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
					if(sharedStreamTracker != null) {
						sharedStreamTracker.ReleaseChunk(fileOffset, _structSize * Capacity);
					}
				}
			}
		}
		~FileCircularBufferTS() {
			try {
				if (!IsDisposed)
					Dispose();
			} catch {
			}
		}

		
	}

}
