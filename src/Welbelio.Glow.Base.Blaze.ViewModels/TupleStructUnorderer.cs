using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

/// <summary>
/// A pair used as a key whose order does not count: (a, b) equals (b, a) and both have the same
/// hash code, e.g. a link between two entities looked up from either side.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct TupleStructUnorderer<T1, T2> : IEquatable<TupleStructUnorderer<T1, T2>>
{
    public readonly T1 Item1;
    public readonly T2 Item2;

    public TupleStructUnorderer(T1 item1, T2 item2)
    {
        Item1 = item1;
        Item2 = item2;
    }

    public bool Equals(TupleStructUnorderer<T1, T2> other)
    {
        return (EqualityComparer<T1>.Default.Equals(Item1, other.Item1) && EqualityComparer<T2>.Default.Equals(Item2, other.Item2))
            || (Equals(Item1, other.Item2) && Equals(Item2, other.Item1));
    }

    public override bool Equals(object? obj) => obj is TupleStructUnorderer<T1, T2> other && Equals(other);

    /// <summary>
    /// Combined with XOR, which gives the same result in either order.
    /// </summary>
    public override int GetHashCode() => (Item1?.GetHashCode() ?? 0) ^ (Item2?.GetHashCode() ?? 0);

    public static bool operator ==(TupleStructUnorderer<T1, T2> left, TupleStructUnorderer<T1, T2> right) => left.Equals(right);

    public static bool operator !=(TupleStructUnorderer<T1, T2> left, TupleStructUnorderer<T1, T2> right) => !left.Equals(right);
}
