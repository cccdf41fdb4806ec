using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace Welbelio;

/// <summary>
/// Slice of Count elements starting at Offset in an array. Dispose hands the array to
/// ArrayPool&lt;T&gt;.Shared, and element access throws after that.
/// </summary>
[DebuggerDisplay("Count = {Count}")]
[EditorBrowsable(EditorBrowsableState.Never)]

public sealed class ArrayPoolBufferSegment<T> : IList<T>, IReadOnlyList<T>, IDisposable
{
    T[] _array;
    int _offset;
    int _count;
    /// <summary>
    /// Gets the underlying array of the segment.
    /// </summary>
    public T[] Array => _array;

    /// <summary>
    /// Gets the offset of the segment in the underlying array.
    /// </summary>
    public int Offset => _offset;

    /// <summary>
    /// Gets the count of the segment.
    /// </summary>
    public int Count => _count;

    /// <summary>
    /// Creates a new instance of the <see cref="ArrayPoolBufferSegment{T}"/> class using the specified array.
    /// </summary>
    /// <param name="array">The underlying array.</param>
    public ArrayPoolBufferSegment(T[] array)
    {
        _array = array;
        _offset = 0;
        // A null array gives an empty segment with Count 0.
        _count = array == null ? 0 : array.Length;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="ArrayPoolBufferSegment{T}"/> class using the specified array.
    /// </summary>
    /// <remarks>
    /// This constructor is intended primarily for serialization purposes.
    /// <para/>
    /// Callers assume responsibility for ensuring value validity.
    /// </remarks>
    /// <param name="array">The underlying array.</param>
    /// <param name="offset">The index of the first element of this segment in the specified array.</param>
    /// <param name="count">The count of elements in the specified array.</param>
    /// <exception cref="Exception">If the offset/count are invalid for the specified array.</exception>
    public ArrayPoolBufferSegment(T[] array, int offset, int count)
    {
        if (array != null) {
            // Bounds are checked only for a non-null array; with null, offset and count are stored
            // as given. Comparing count with Length - offset avoids overflowing offset + count:
            // with Length 10 and offset 4, count may be at most 6.
            if (offset < 0 || count < 0 || offset > array.Length || count > array.Length - offset)
                throw new Exception("RecyclableArraySegment offset/count is invalid for specified array");
        }

        _array = array;
        _offset = offset;
        _count = count;
    }

    /// <summary>
    /// Disposes the managed buffer returning the underlying array back to the memory pool to be reused.
    /// </summary>
    public void Dispose()
    {
        // Return the underlying instance back to the shared memory pool
        T[] array = Interlocked.Exchange(ref _array, null);
        // Exchange lets only one call take the array, so repeated or concurrent Dispose calls
        // return it to the pool once. Clearing drops the stored elements before the array is
        // reused.
        if (array != null)
            ArrayPool<T>.Shared.Return(array, clearArray: true);

        // Count reads 0 after disposal.
        _offset = 0;
        _count = 0;
    }

    /// <summary>
    /// Gets or sets the value at the given index.
    /// </summary>
    /// <param name="index">The index relative to segment start.</param>
    /// <returns>The value at the given index.</returns>
    public T this[int index]
    {
        get
        {
            var array = _array ?? throw new InvalidOperationException("Array is null");
            if (index < 0 || index >= _count)
                throw new ArgumentOutOfRangeException(nameof(index), "Index must be less than Count");

            // Index is relative to the segment: with Offset 4, index 2 reads array[6].
            return array[_offset + index];
        }

        set
        {
            var array = _array ?? throw new InvalidOperationException("Array is null");
            if (index < 0 || index >= _count)
                throw new ArgumentOutOfRangeException(nameof(index), "Index must be less than Count");

            array[_offset + index] = value;
        }
    }

    /// <summary>
    /// Returns an enumerator that iterates throw the <see cref="ArrayPoolBufferSegment{T}"/>.
    /// </summary>
    /// <returns>An enumerator that iterates throw the <see cref="ArrayPoolBufferSegment{T}"/>.</returns>
    public Enumerator GetEnumerator()
    {
        if (_array == null)
            throw new InvalidOperationException("Array is null");
        else
            return new Enumerator(this);
    }

    /// <summary>Calculates the hash code for the <see cref="ArrayPoolBufferSegment{T}"/>.</summary>
    /// <returns>The hash code for the current instance.</returns>
    public override int GetHashCode()
    {
        // The hash uses the array reference, matching Equals, which compares by reference rather
        // than by contents.
        if (_array != null)
            return HashCode.Combine(_offset, _count, _array.GetHashCode());
        else
            return 0;
    }

    /// <summary>Copies the data in the <see cref="ArrayPoolBufferSegment{T}"/> to the specified destination.</summary>
    /// <param name="destination">The array to which the data should be copied.</param>
    public void CopyTo(T[] destination) => CopyTo(destination, 0);

    /// <summary>Copies the data in the <see cref="ArrayPoolBufferSegment{T}"/> to the specified destination.</summary>
    /// <param name="destination">The array to which the data should be copied.</param>
    /// <param name="destinationIndex">The destination index at which to begin the copy.</param>
    public void CopyTo(T[] destination, int destinationIndex)
    {
        var array = _array ?? throw new InvalidOperationException("Array is null");
        // Array.Copy throws if destination has fewer than Count slots from destinationIndex
        // onward.
        System.Array.Copy(array, _offset, destination, destinationIndex, _count);
    }

    /// <summary>Copies the data in the <see cref="ArrayPoolBufferSegment{T}"/> to the specified destination.</summary>
    /// <param name="destination">The segment to which the data should be copied.</param>
    /// <exception cref="ArgumentException">If the destination segment is too short to accommodate the data to be copied.</exception>
    public void CopyTo(System.ArraySegment<T> destination)
    {
        var array = _array ?? throw new InvalidOperationException("Array is null");
        if (_count > destination.Count)
            throw new ArgumentException("Destination segment is too short.", nameof(destination));
        System.Array.Copy(array, _offset, destination.Array, destination.Offset, _count);
    }
    public override bool Equals(Object obj)
    {
        if (obj is ArrayPoolBufferSegment<T> x)
            return Equals(x);
        else
            return false;
    }
    public bool Equals(ArrayPoolBufferSegment<T> obj)
    {
        // Equal only when both cover the same range of the very same array; equal contents in
        // different arrays compare unequal.
        return obj is not null && obj._array == this._array && obj._offset == this._offset && obj._count == this._count;
    }

    /// <summary>Copies the contents of this <see cref="ArrayPoolBufferSegment{T}"/> into a new array.</summary>
    /// <returns>An array containing the data in the current <see cref="ArrayPoolBufferSegment{T}"/>.</returns>
    public T[] ToArray()
    {
        var array = _array ?? throw new InvalidOperationException("Array is null");
        if (_count == 0)
            return System.Array.Empty<T>();

        // A fresh array, so the result stays valid after Dispose returns the pooled one.
        T[] retRes = new T[_count];
        System.Array.Copy(array, _offset, retRes, 0, _count);
        return retRes;
    }
    public static bool operator == (ArrayPoolBufferSegment<T> a, ArrayPoolBufferSegment<T> b)
    {
        if (a is null)
            return b is null;
        return a.Equals(b);
    }
    public static bool operator != (ArrayPoolBufferSegment<T> a, ArrayPoolBufferSegment<T> b)
    {
        return !(a == b);
    }
    public static implicit operator ArrayPoolBufferSegment<T>(T[] array)
    {
        // A null array converts to a null reference, not to Empty.
        if (array == default(T[]))
            return default(ArrayPoolBufferSegment<T>);
        else
            return new ArrayPoolBufferSegment<T>(array);


    }
    /// <summary>
    /// Wraps no array: Count is 0, and indexing, copying and enumeration throw
    /// InvalidOperationException.
    /// </summary>
    static public ArrayPoolBufferSegment<T> Empty { get; } = new ArrayPoolBufferSegment<T>(default(T[]));

    T IList<T>.this[int index] {
        get {
            var array = _array ?? throw new InvalidOperationException("Array is null");
            if (index < 0 || index >= _count)
                throw new ArgumentOutOfRangeException(nameof(index), "Index must be less than Count");

            return array[_offset + index];
        }
        set {
            var array = _array ?? throw new InvalidOperationException("Array is null");
            if (index < 0 || index >= _count)
                throw new ArgumentOutOfRangeException(nameof(index), "Index must be less than Count");

            array[_offset + index] = value;
        }
    }

    int IList<T>.IndexOf(T item)
    {
        var array = _array ?? throw new InvalidOperationException("Array is null");
        var idx = System.Array.IndexOf(array, item, _offset, _count);
        // Array.IndexOf returns an absolute position; subtracting Offset makes it relative. For
        // example, a match at 6 with Offset 4 gives 2.
        return idx < 0 ? -1 : idx - _offset;
    }

    /// <summary>
    /// The segment length is fixed, so operations that change it are not supported.
    /// </summary>
    void IList<T>.Insert(int index, T item)
    {
        throw new NotSupportedException();
    }

    void IList<T>.RemoveAt(int index)
    {
        throw new NotSupportedException();
    }

    T IReadOnlyList<T>.this[int index] {
        get {
            var array = _array ?? throw new InvalidOperationException("Array is null");
            if (index < 0 || index >= _count)
                throw new ArgumentOutOfRangeException(nameof(index), "Index must be less than Count");

            return array[_offset + index];
        }
    }

    bool ICollection<T>.IsReadOnly => true;

    void ICollection<T>.Add(T item)
    {
        throw new NotSupportedException();
    }

    void ICollection<T>.Clear()
    {
        throw new NotSupportedException();
    }

    bool ICollection<T>.Contains(T item)
    {
        var array = _array ?? throw new InvalidOperationException("Array is null");
        return System.Array.IndexOf(array, item, _offset, _count) >= 0;
    }

    bool ICollection<T>.Remove(T item)
    {
        return false;
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
        if (_array == null)
            throw new InvalidOperationException("Array is null");
        else
            return (IEnumerator<T>) new Enumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        // Boxes the struct enumerator.
        return (IEnumerator<T>)GetEnumerator();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct Enumerator : IEnumerator<T>
    {
        /// <summary>
        /// Captures the array and bounds at creation, so a later Dispose of the segment does not
        /// change the range this enumerator walks.
        /// </summary>
        readonly T[] _array;
        readonly int _start;
        readonly int _end;   // cache Offset + Count, since it's a little slow
        int _current;

        internal Enumerator(ArrayPoolBufferSegment<T> arraySegment)
        {
            _array = arraySegment.Array;
            if (_array == null)
                throw new InvalidOperationException("Array is null");
            else {
                _start = arraySegment.Offset;
                _end = arraySegment.Offset + arraySegment.Count;
                // Starts one before the first element: Offset 4 and Count 3 give _current 3 and
                // _end 7, so MoveNext yields 4, 5, 6, then false.
                _current = arraySegment.Offset - 1;
            }
        }

        public bool MoveNext()
        {
            // Stops advancing at _end, so extra MoveNext calls keep returning false.
            if (_current < _end) {
                _current++;
                return _current < _end;
            }
            return false;
        }

        public T Current {
            get {
                // Valid only after a successful MoveNext and before the end.
                if (_current < _start)
                    throw new InvalidOperationException("Enumeration has not started. Call MoveNext.");
                if (_current >= _end)
                    throw new InvalidOperationException("Enumeration already finished.");
                return _array[_current];
            }
        }

        object IEnumerator.Current {
            get {
                return Current;
            }
        }

        public void Reset()
        {
            _current = _start - 1;
        }

        public void Dispose()
        {
        }
    }
}
