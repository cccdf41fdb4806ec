using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio;

/// <summary>
/// Weak reference that compares equal to another one holding the same (Equals) target, with a
/// hash code fixed while the target was alive, so it can sit in hash sets and dictionaries and
/// still be removed after its target is collected.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class WeakReferenceEx<T> : IEquatable<WeakReferenceEx<T>> where T : class
{
	private WeakReference<T>? reference;

	/// <summary>Hash code of the target, taken when this reference was made (or by a comparer while the target lived).</summary>
	internal int HashCode;

	public WeakReferenceEx(T? target)
	{
		if (target is not null)
		{
			reference = new WeakReference<T>(target);
			HashCode = target.GetHashCode();
		}
	}

	public bool IsAlive => reference is not null && reference.TryGetTarget(out _);

	/// <summary>The target, or null once it was collected. Setting it points this reference at a new target.</summary>
	public T? Target
	{
		get => reference is not null && reference.TryGetTarget(out var t) ? t : null;
		set
		{
			reference = value is null ? null : new WeakReference<T>(value);
			HashCode = value?.GetHashCode() ?? 0;
		}
	}

	public bool TryGetTarget(out T target)
	{
		if (reference is not null && reference.TryGetTarget(out target!))
			return true;
		target = null!;
		return false;
	}

	public bool Equals(WeakReferenceEx<T>? other)
	{
		if (other is null) return false;
		if (ReferenceEquals(this, other)) return true;
		if (HashCode != other.HashCode) return false;
		var a = Target;
		var b = other.Target;
		// Two dead references are equal only when they are the same object (checked above).
		return a is not null && b is not null && (ReferenceEquals(a, b) || a.Equals(b));
	}

	public override bool Equals(object? obj) => obj is WeakReferenceEx<T> other && Equals(other);

	public override int GetHashCode() => HashCode;

	public override string ToString() => Target?.ToString() ?? "(collected)";
}

/// <summary>
/// Comparer for dictionaries keyed by object that hold WeakReferenceEx&lt;T&gt; keys and are
/// looked up with plain T keys (and the other way round).
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class WeakReferenceExComparer<T> : IEqualityComparer<object> where T : class
{
	public static readonly WeakReferenceExComparer<T> Default = new(EqualityComparer<T>.Default);

	private readonly IEqualityComparer<T> comparer;

	public WeakReferenceExComparer(IEqualityComparer<T> comparer)
	{
		this.comparer = comparer ?? EqualityComparer<T>.Default;
	}

	private static T? unwrap(object? o, out bool wasDead)
	{
		wasDead = false;
		if (o is WeakReferenceEx<T> w)
		{
			var t = w.Target;
			wasDead = t is null;
			return t;
		}
		return o as T;
	}

	public new bool Equals(object? x, object? y)
	{
		if (ReferenceEquals(x, y)) return true;
		if (x is null || y is null) return false;
		var a = unwrap(x, out var aDead);
		var b = unwrap(y, out var bDead);
		if (aDead || bDead) return false;
		return comparer.Equals(a!, b!);
	}

	public int GetHashCode(object obj)
	{
		if (obj is WeakReferenceEx<T> w)
		{
			var t = w.Target;
			if (t is null)
				return w.HashCode;
			// Remembered so the entry can still be found (and removed) once the target is gone.
			return w.HashCode = comparer.GetHashCode(t);
		}
		return obj is T k ? comparer.GetHashCode(k) : obj.GetHashCode();
	}
}
