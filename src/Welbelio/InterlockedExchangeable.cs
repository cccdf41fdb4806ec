/*
 * Holds a value of type T behind a one-int spin lock so that reads, swaps, compare-and-swaps and
 * delegate updates happen one thread at a time. Each public operation spins on CompareExchange of
 * locked from 0 to 1, calling Yield between tries, then touches internalValue and stores 0 back to
 * release. Because it is a struct, each copy carries its own lock word, so it only guards the
 * value when used in place, such as through a field.
 */
using System.ComponentModel;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public struct InterlockedExchangeable<T>
{
    int locked;
    T internalValue;

    public T Value { get { GetValue(out var val); return val; } }

    public InterlockedExchangeable(T initalValue)
    {
        locked = 0;
        internalValue = initalValue;
    }

    public T Exchange(T value)
    {
        Exchange(ref value, out var result);
        return result;
    }

    public void Exchange(ref T value)
    {
        Exchange(ref value, out var result);
    }

    public void Exchange(ref T value, out T oldValue)
    {
        while (true)
        {
            if (Interlocked.CompareExchange(ref locked, 1, 0) == 0) { break; }
            InterlockedExchangeable<T>.Yield();
        }

        oldValue = internalValue;
        internalValue = value;

        Interlocked.Exchange(ref locked, 0);
    }

    /// <summary>
    /// Returns the previous value, not whether the swap happened; compare it with comperand to
    /// tell. With 5 stored, CompareExchange(7, 5) stores 7 and returns 5.
    /// </summary>
    public T CompareExchange(T value, T comperand)
    {
        CompareExchange(ref value, ref comperand, out var result);
        return result;
    }

    public T CompareExchange(ref T value, ref T comperand)
    {
        CompareExchange(ref value, ref comperand, out var result);
        return result;
    }

    public bool CompareExchange(ref T value, ref T comperand, out T oldValue)
    {
        while (true)
        {
            if (Interlocked.CompareExchange(ref locked, 1, 0) == 0) { break; }
            InterlockedExchangeable<T>.Yield();
        }
        
        var retVal = false;
        try
        {
            // Uses static object.Equals, so two nulls match and otherwise the stored value's
            // Equals decides.
            if (Equals(internalValue, comperand))
            {
                oldValue = internalValue;
                internalValue = value;
                retVal = true;
            }
            else
                oldValue = internalValue;
        }
        finally
        {
            Interlocked.Exchange(ref locked, 0);
        }
        return retVal;
    }

    public void GetValue(out T value)
    {
        while (true)
        {
            if (Interlocked.CompareExchange(ref locked, 1, 0) == 0) { break; }
            InterlockedExchangeable<T>.Yield();
        }
        
        value = internalValue;
        
        Interlocked.Exchange(ref locked, 0);
    }

    /// <summary>
    /// The delegate runs while the lock is held, so calling back into this same instance from it
    /// would spin forever.
    /// </summary>
    public void InterlockedOperation(Func<T, T> operation)
    {
        while (true)
        {
            if (Interlocked.CompareExchange(ref locked, 1, 0) == 0) { break; }
            InterlockedExchangeable<T>.Yield();
        }
        
        try
        {
            internalValue = operation(internalValue);
        }
        finally
        {
            Interlocked.Exchange(ref locked, 0);
        }
    }

    public static void Yield()
    {
        Thread.Yield();
        Thread.SpinWait(3);
    }
}
