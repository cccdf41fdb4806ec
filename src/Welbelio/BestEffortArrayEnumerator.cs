/*
 * Enumerates an array from front to back as an IEnumerator<T>, keeping only a position that starts
 * before the first item; MoveNext turns any exception, such as one from a null array, into false,
 * which ends the enumeration.
 */
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
namespace Welbelio;
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class BestEffortArrayEnumerator<T> : IEnumerator<T>
{
    private readonly T[] items;
    private int index = -1;
    public BestEffortArrayEnumerator(T[] items)
    {
        this.items = items;
    }
    public bool MoveNext()
    {
        try
        {
            index++;
            return index < items.Length;
        }
        catch
        {
            return false;
        }
    }
    public void Reset()
    {
        index = -1;
    }
    public T Current
    {
        get { return items[index]; }
    }
    object IEnumerator.Current
    {
        get { return Current; }
    }
    public void Dispose()
    {
    }
}
