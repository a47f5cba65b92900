using System;
using System.Collections;
using System.Collections.Generic;

namespace OneApp.Core.Models.Collections;

/// <summary>
/// Represents a fixed-size collection which treats the underlying memory as a ring buffer.
/// </summary>
/// <typeparam name="T">The type of value of this collection.</typeparam>
public class RingBuffer<T> : IEnumerable<T>, ICollection<T>, ICollection
{
    /// <summary>
    /// Length is fixed at construction. Live items occupy _count consecutive slots starting at
    /// _head, wrapping from the last slot back to slot 0.
    /// </summary>
    private readonly T[] _buffer;
    private int _head;
    /// <summary>
    /// Slot the next Put writes to; always (_head + _count) % length. When the buffer is empty or
    /// full, _head equals _tail, so only _count tells the two states apart.
    /// </summary>
    private int _tail;
    private int _count;

    /// <summary>
    /// Initializes a new instance of the <see cref="RingBuffer{T}" /> class.
    /// </summary>
    /// <param name="size">The number of elements it the buffer.</param>
    public RingBuffer(int size)
        => _buffer = new T[size];

    /// <summary>
    /// Gets the number of elements in the buffer.
    /// </summary>
    public int Size => _buffer.Length;

    /// <summary>
    /// Gets the number of elements that have been added to this buffer.
    /// </summary>
    public int Count => _count;

    /// <summary>
    /// Gets a value indicating whether this instance is empty.
    /// </summary>
    public bool IsEmpty => _count == 0;

    /// <summary>
    /// Gets a value indicating whether this <see cref="RingBuffer{T}" /> is full.
    /// </summary>
    public bool IsFull => _count == _buffer.Length;

    /// <summary>
    /// Gets an indicator if this collection is read-only. Always <see langword="false" />.
    /// </summary>
    public bool IsReadOnly => false;

    /// <summary>
    /// Gets an object that can be used to synchronize access to this collection. Always <see langword="this" />.
    /// </summary>
    public object SyncRoot => this;

    /// <summary>
    /// Gets an indicator if this collection is synchronized. Always <see langword="false" />.
    /// </summary>
    public bool IsSynchronized => false;

    /// <summary>
    /// Gets the next item in the buffer and removes it from this collection.
    /// </summary>
    /// <exception cref="InvalidOperationException">If the buffer contains no elements.</exception>
    public T Get()
    {
        if (_count == 0) throw new InvalidOperationException("Buffer is empty.");

        var ret = _buffer[_head];
        // Clears the vacated slot so the buffer no longer references the removed item.
        _buffer[_head] = default!;
        _head = (_head + 1) % _buffer.Length;
        _count--;
        return ret;
    }

    /// <summary>
    /// Attempts to get the next item in the buffer and removes it from this collection.
    /// </summary>
    /// <param name="item">Receives the next item is the buffer.</param>
    /// <returns><see langword="true" /> if there is an item or <see langword="false" /> if the buffer is empty.</returns>
    public bool TryGet(out T item)
    {
        if (_count == 0)
        {
            item = default!;
            return false;
        }
        item = Get();
        return true;
    }

    /// <summary>
    /// Puts the specified item in the buffer. If the buffer is already full the overwrite mode is triggered.
    /// In overwrite mode the oldest element is dropped to accept the most recent element.
    /// </summary>
    /// <param name="item">The item to be added.</param>
    /// <returns>
    /// <see langword="false" /> if the buffer is not full after adding the item;
    /// <see langword="true" /> if the buffer has transitioned to the full state or an element has been dropped due to reaching
    /// overwrite mode.
    /// </returns>
    public bool Put(T item)
    {
        // Writes first in both modes; when full, _tail equals _head, so this overwrites the oldest
        // item. A buffer of size 0 throws IndexOutOfRangeException here.
        _buffer[_tail] = item;
        _tail = (_tail + 1) % _buffer.Length;
        // Returns true only for the Put that fills the last free slot; with size 3 the first three
        // calls return false, false, true.
        if (_count < _buffer.Length)
            return ++_count == _buffer.Length;

        // The oldest item was just overwritten, so the head moves to the next-oldest and the count
        // stays at the length.
        _head = (_head + 1) % _buffer.Length;
        return true;
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>An enumerator that can be used to iterate through the collection.</returns>
    public IEnumerator<T> GetEnumerator()
    {
        // Yields oldest to newest for exactly _count items, starting at _head and wrapping.
        var index = _head;
        for (var i = 0; i < _count; ++i)
        {
            yield return _buffer[index];
            index = (index + 1) % _buffer.Length;
        }
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.
    /// </returns>
    IEnumerator IEnumerable.GetEnumerator()
        => GetEnumerator();

    /// <summary>
    /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1" />.
    /// </summary>
    /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1" />.</param>
    public void Add(T item)
        => Put(item);

    /// <summary>
    /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1" />.
    /// </summary>
    /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1" />.</param>
    /// <returns>
    /// <see langword="true" /> if <paramref name="item" /> was successfully removed from the
    /// <see cref="T:System.Collections.Generic.ICollection`1" />; otherwise, <see langword="false" />. This method also
    /// returns <see langword="false" /> if <paramref name="item" /> is not found in the original
    /// <see cref="T:System.Collections.Generic.ICollection`1" />.
    /// </returns>
    /// <remarks>This method is slower than other operations in a <see cref="RingBuffer{T}" />.</remarks>
    public bool Remove(T item)
    {
        // IndexOf gives a position counted from the oldest item, which is what RemoveAt expects.
        // Only the first match is removed.
        var index = IndexOf(item);
        if (index < 0) return false;
        RemoveAt(index);
        return true;
    }

    /// <summary>
    /// Removes an item at the specified index from the buffer. Subsequent items are moved into the void in FIFO order.
    /// </summary>
    /// <param name="index">The index to remove an item from.</param>
    /// <remarks>This method is slower than other operations in a <see cref="RingBuffer{T}" />.</remarks>
    /// <exception cref="ArgumentOutOfRangeException">If the index is out-of-range.</exception>
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= Count)
            throw new ArgumentOutOfRangeException(nameof(index));

        // Each later item moves one step toward the head to close the gap. With length 4, head 2
        // and 4 items, removing position 1 copies slot 0 into slot 3 and slot 1 into slot 0.
        // Removing the newest item moves nothing.
        for (var i = index; i < _count - 1; i++)
        {
            var j = (_head + i) % _buffer.Length;
            _buffer[j] = _buffer[(j + 1) % _buffer.Length];
        }
        // Adding the length keeps the result non-negative, because C# % keeps the sign of a
        // negative left operand: a tail of 0 with length 4 becomes 3.
        _tail = (_tail - 1 + _buffer.Length) % _buffer.Length;
        // This slot now holds a duplicate of the newest item or the removed item itself; clearing
        // it drops that extra reference.
        _buffer[_tail] = default!;
        _count--;
    }

    /// <summary>
    /// Determines whether this collection contains a specific value.
    /// </summary>
    /// <param name="item">The object to locate in the collection.</param>
    /// <returns><see langword="true" /> if the item is found; otherwise, <see langword="false" />.</returns>
    public bool Contains(T item)
        => IndexOf(item) >= 0;

    /// <summary>
    /// Removes all items from this <see cref="RingBuffer{T}" /> and frees any resources they consume.
    /// </summary>
    public void Clear()
    {
        _head = 0;
        _tail = 0;
        _count = 0;
        Array.Clear(_buffer, 0, _buffer.Length);
    }

    /// <summary>
    /// Copies the entire buffer to a compatible one-dimensional <see cref="T:System.Array" />, starting at the specified
    /// index of the target array.
    /// </summary>
    /// <param name="array">The one-dimensional <see cref="T:System.Array" /> that is the destination of the elements copied from this buffer.
    /// The <see cref="T:System.Array" /> must have zero-based indexing.</param>
    /// <param name="arrayIndex">The zero-based index in <paramref name="array" /> at which copying begins.</param>
    public void CopyTo(T[] array, int arrayIndex)
    {
        var index = _head;
        for (var i = 0; i < _count; ++i)
        {
            array[arrayIndex++] = _buffer[index];
            index = (index + 1) % _buffer.Length;
        }
    }

    /// <summary>
    /// Copies the entire buffer to a compatible one-dimensional <see cref="T:System.Array" />, starting at the specified
    /// index of the target array.
    /// </summary>
    /// <param name="array">The one-dimensional <see cref="T:System.Array" /> that is the destination of the elements copied from this buffer.
    /// The <see cref="T:System.Array" /> must have zero-based indexing.</param>
    /// <param name="index">The zero-based index in <paramref name="array" /> at which copying begins.</param>
    /// <exception cref="ArgumentNullException"> The buffer is <see langword="null" />.</exception>
    /// <exception cref="ArgumentException">The buffer is multidimensional.-or-The number of elements in this buffer is
    /// greater than the available space from <paramref name="index" /> to the end of the destination array.</exception>
    /// <exception cref="System.InvalidCastException">The type of the source <see cref="RingBuffer{T}" /> cannot be cast
    /// automatically to the type of the destination buffer.</exception>
    void ICollection.CopyTo(Array array, int index)
        => CopyTo((T[])array, index);

    /// <summary>
    /// Determines the index of a specific item in this collection.
    /// </summary>
    /// <param name="item">The object to locate in the collection.</param>
    /// <returns>The index of the item or -1 if the item was not found.</returns>
    protected int IndexOf(T item)
    {
        // The default comparer uses IEquatable<T> when T implements it, so Equatable-derived items
        // match by value; null items are accepted.
        var comparer = EqualityComparer<T>.Default;
        var index = _head;
        for (var i = 0; i < _count; ++i)
        {
            // Returns i, the position from the oldest item, not the array slot held in index.
            if (comparer.Equals(item, _buffer[index]))
                return i;
            index = (index + 1) % _buffer.Length;
        }
        return -1;
    }
}
