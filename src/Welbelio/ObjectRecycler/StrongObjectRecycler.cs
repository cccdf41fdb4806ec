using System;
using System.ComponentModel;
using Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;

namespace Welbelio;

/// <summary>
/// Pool of reusable objects held by strong references. GetRawObject hands out a pooled (or new)
/// object and Recycle gives it back; GetObject wraps the pair in a lease whose Dispose recycles.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class StrongObjectRecycler<T> where T : class
{
	public abstract T GetRawObject();

	public abstract bool TryGetRawObject(out T? obj);

	public abstract bool Recycle(T? obj);

	/// <summary>An object from the pool that goes back when the lease is disposed.</summary>
	public Lease GetObject() => new(this, GetRawObject());

	[EditorBrowsable(EditorBrowsableState.Never)]
	public readonly struct Lease : IDisposable
	{
		private readonly StrongObjectRecycler<T> owner;
		public readonly T Object;

		internal Lease(StrongObjectRecycler<T> owner, T obj)
		{
			this.owner = owner;
			Object = obj;
		}

		public void Dispose() => owner?.Recycle(Object);
	}
}

/// <summary>
/// Picks the pool implementation that matches the given delegates and whether T is disposable.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class StrongObjectRecycler
{
	/// <summary>Pool of objects made with new T(), run through resetter (if any) when recycled.</summary>
	public static StrongObjectRecycler<T> Create<T>(Action<T>? resetter, int maxItems = 24, int allocateInitialRecycled = 0) where T : class, new()
	{
		bool disposable = typeof(IDisposable).IsAssignableFrom(typeof(T));
		StrongObjectRecycler<T> r = (disposable, resetter is null) switch
		{
			(false, true) => new Constructor0_Disposable0_Resetter0<T>(maxItems),
			(false, false) => new Constructor0_Disposable0_Resetter1<T>(resetter!, maxItems),
			(true, true) => new Constructor0_Disposable1_Resetter0<T>(maxItems),
			(true, false) => new Constructor0_Disposable1_Resetter1<T>(resetter!, maxItems),
		};
		return preallocate(r, () => new T(), allocateInitialRecycled);
	}

	/// <summary>Pool of objects made by constructor, run through resetter (if any) when recycled.</summary>
	public static StrongObjectRecycler<T> Create<T>(Func<T> constructor, Action<T>? resetter, int maxItems = 24, int allocateInitialRecycled = 0) where T : class
	{
		bool disposable = typeof(IDisposable).IsAssignableFrom(typeof(T));
		StrongObjectRecycler<T> r = (disposable, resetter is null) switch
		{
			(false, true) => new Constructor1_Disposable0_Resetter0<T>(constructor, maxItems),
			(false, false) => new Constructor1_Disposable0_Resetter1<T>(constructor, resetter!, maxItems),
			(true, true) => new Constructor1_Disposable1_Resetter0<T>(constructor, maxItems),
			(true, false) => new Constructor1_Disposable1_Resetter1<T>(constructor, resetter!, maxItems),
		};
		return preallocate(r, constructor, allocateInitialRecycled);
	}

	private static StrongObjectRecycler<T> preallocate<T>(StrongObjectRecycler<T> r, Func<T> constructor, int count) where T : class
	{
		for (int i = 0; i < count; i++)
			if (!r.Recycle(constructor()))
				break;
		return r;
	}
}
