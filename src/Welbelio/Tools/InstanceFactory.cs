/*
 * Builds and caches delegates that construct objects of a Type known only at run time, so
 * reflection and expression compilation happen once per target type rather than on every creation.
 * The non-generic class serves parameterless construction and forwards argument-taking requests
 * through its GetInstance overloads to the generic factory class whose type parameters match the
 * arguments. Every cache is filled with a double-checked lock: a lock-free lookup first, then a
 * second lookup inside a lock on that same cache before anything is built. Nothing in these
 * classes removes a cached delegate.
 */
#nullable enable
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Welbelio.Tools
{
	[EditorBrowsable(EditorBrowsableState.Never)] public static class InstanceFactory {

		/// <summary>
		/// Maps each target type to its parameterless creator. It holds both compiled constructor
		/// calls and Activator fallbacks, so a type that failed once is not probed again.
		/// </summary>
		static readonly DictionaryTS<Type, Func<object>> _parameterlessCache = new(true);

		/// <summary>
		/// Thin wrapper over the new() constraint, usable where a method group producing a T is
		/// needed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] public static T InstanceCreator<T>()
			where T : new() => new T();
		/// <summary>
		/// Creates exactly a T through its parameterless constructor, then casts it to Tout. The
		/// cast throws InvalidCastException whenever the created object is not a Tout.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] public static Tout InstanceCreator<T, Tout>()
			where T : new()
			where Tout : T => (Tout)new T();

		/// <summary>
		/// Returns a cached Func&lt;object&gt; for the type and creates it on first request. The
		/// delegate calls a public or non-public parameterless constructor, or falls back to
		/// Activator.CreateInstance when no usable compiled call could be made.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] public static Func<object> InstanceCreator(Type type)
		{
			// The unlocked read is the fast path once the type is cached; the lock is taken only
			// on a miss.
			if (!_parameterlessCache.TryGetValue(type, out var func)) {
				lock (_parameterlessCache) {
					// Checked again under the lock because another thread may have stored the
					// delegate between the first lookup and acquiring the lock. Without this check
					// both threads would compile.
					if (!_parameterlessCache.TryGetValue(type, out func)) {
						try {
							// Empty type and modifier arrays ask for an instance constructor with
							// no parameters. NonPublic lets private and protected constructors be
							// found too.
							var ctor = type.GetConstructor(
								BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Public,
								null,
								CallingConventions.HasThis,
								[],
								[]
								);

							// No parameterless constructor exists. The Activator delegate is still
							// cached and returned, so a struct yields its boxed default and a
							// class without one fails only when the delegate is invoked.
							if (ctor == null) {
								return func = _parameterlessCache[type] = () => Activator.CreateInstance(type);
							}

							// Compiles a direct call to the constructor, which avoids the
							// reflection cost of Activator on each later invocation.
							func = Expression.Lambda<Func<object>>(Expression.New(ctor), []).Compile();

							_parameterlessCache[type] = func;
						}
						catch {
							// Any exception from the lookup or the compile also caches the
							// Activator fallback, so the failing path is not retried on later
							// calls.
							return func = _parameterlessCache[type] = () => Activator.CreateInstance(type);
						}
					}
				}
			}
			return func;
		}

		/// <summary>
		/// Resolves the cached creator for the type and invokes it immediately.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance(Type type) => InstanceCreator(type).Invoke();
		/// <summary>
		/// Each overload forwards to the generic factory closed over the argument types. The
		/// constructor is therefore chosen by the static TArg types, not by the runtime values. For
		/// example, GetInstance&lt;object&gt;(t, "x") looks for a constructor taking object. A null
		/// type is passed on unchanged through the null-forgiving operator.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance<TArg>(Type? type, TArg? argument) => InstanceFactory<TArg>.CreateInstanceOf(type!, argument);
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance<TArg1, TArg2>(Type? type, TArg1? argument1, TArg2? argument2) => InstanceFactory<TArg1, TArg2>.CreateInstanceOf(type!, argument1, argument2);
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance<TArg1, TArg2, TArg3>(Type? type, TArg1? argument1, TArg2? argument2, TArg3? argument3) => InstanceFactory<TArg1, TArg2, TArg3>.CreateInstanceOf(type!, argument1, argument2, argument3);
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance<TArg1, TArg2, TArg3, TArg4>(Type? type, TArg1? argument1, TArg2? argument2, TArg3? argument3, TArg4? argument4) => InstanceFactory<TArg1, TArg2, TArg3, TArg4>.CreateInstanceOf(type!, argument1, argument2, argument3, argument4);
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance<TArg1, TArg2, TArg3, TArg4, TArg5>(Type? type, TArg1? argument1, TArg2? argument2, TArg3? argument3, TArg4? argument4, TArg5? argument5) => InstanceFactory<TArg1, TArg2, TArg3, TArg4, TArg5>.CreateInstanceOf(type!, argument1, argument2, argument3, argument4, argument5);
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Type? type, TArg1? argument1, TArg2? argument2, TArg3? argument3, TArg4? argument4, TArg5? argument5, TArg6? argument6) => InstanceFactory<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>.CreateInstanceOf(type!, argument1, argument2, argument3, argument4, argument5, argument6);
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Type? type, TArg1? argument1, TArg2? argument2, TArg3? argument3, TArg4? argument4, TArg5? argument5, TArg6? argument6, TArg7? argument7) => InstanceFactory<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>.CreateInstanceOf(type!, argument1, argument2, argument3, argument4, argument5, argument6, argument7);
		[EditorBrowsable(EditorBrowsableState.Never)] public static object? GetInstance<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Type? type, TArg1? argument1, TArg2? argument2, TArg3? argument3, TArg4? argument4, TArg5? argument5, TArg6? argument6, TArg7? argument7, TArg8? argument8) => InstanceFactory<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>.CreateInstanceOf(type!, argument1, argument2, argument3, argument4, argument5, argument6, argument7, argument8);
	}

	/// <summary>
	/// Builds creators for constructors taking one argument. Each closed generic type has its own
	/// static cache, so InstanceFactory&lt;int&gt; and InstanceFactory&lt;long&gt; keep separate
	/// entries for the same target type.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)] public static class InstanceFactory<TArg1>
	{
		/// <summary>
		/// Maps each target type to a compiled delegate calling its TArg1 constructor. Only this
		/// closed generic class reads or writes it.
		/// </summary>
		static readonly DictionaryTS<Type, Func<TArg1, object>> _cache = new(true);

		/// <summary>
		/// Looks up or builds the creator, then passes the argument straight to the constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] public static object CreateInstanceOf(Type type, TArg1 arg1) => InstanceCreator(type).Invoke(arg1);

		[EditorBrowsable(EditorBrowsableState.Never)] public static Func<TArg1, object> InstanceCreator(Type type) {
			// Same double-checked pattern as the parameterless cache: a lock-free lookup, then a
			// recheck under a lock on this cache so only one thread compiles for a type.
			if (!_cache.TryGetValue(type, out var func))
				lock (_cache)
					if (!_cache.TryGetValue(type, out func))
					{
						var constructorTypes = new[] { typeof(TArg1) };

						// Looks up an instance constructor, public or non-public, for the TArg1
						// signature. The result is null when the type has none.
						var ctor = type.GetConstructor(
								BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Public,
								null,
								CallingConventions.HasThis,
								constructorTypes,
								[]
							);

						// The parameter expressions are both the constructor arguments and the
						// lambda's parameter list. They must be the same instances, or compiling
						// fails because the body refers to an undefined parameter.
						var i = new[] { Expression.Parameter(typeof(TArg1), "param1") };
						// Take over the full length keeps every parameter, so the constructor
						// receives all of them in declaration order.
						var p = i
							.Take(constructorTypes.Length)
							.ToArray();

						// Convert to object boxes the instance when the type is a struct, so the
						// delegate type stays Func<TArg1, object>. A null ctor makes
						// Expression.New throw, and because nothing is caught here, nothing is
						// cached and the next call tries again.
						var func2 = func = Expression
							.Lambda<Func<TArg1, object>>(Expression.Convert(Expression.New(ctor!, p), typeof(object)), i)
							.Compile();

						// Stored only after a successful compile, so a failed build leaves no
						// entry behind.
						_cache[type] = func2;
					}
		 // Either the delegate found in the cache or the one just compiled.
		 return func;
	}
	}

	/// <summary>
	/// Two-argument counterpart. Its cache is keyed by target type within each TArg1, TArg2
	/// pairing.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)] public static class InstanceFactory<TArg1, TArg2> {
		static readonly DictionaryTS<Type, Func<TArg1, TArg2, object>> _cache = new(true);

		/// <summary>
		/// The null-forgiving operators let null arguments flow to the constructor unchanged;
		/// nothing here checks them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] public static object CreateInstanceOf(Type type, TArg1? arg1, TArg2? arg2) => InstanceCreator(type).Invoke(arg1!, arg2!);

		[EditorBrowsable(EditorBrowsableState.Never)] public static Func<TArg1, TArg2, object> InstanceCreator(Type type) {
			if (!_cache.TryGetValue(type, out var func))
				lock (_cache)
					if (!_cache.TryGetValue(type, out func))
					{
						// The order of these types must match the constructor's parameter order. A
						// constructor (string, int) is found only through InstanceFactory<string,
						// int>, not InstanceFactory<int, string>.
						var constructorTypes = new[] { typeof(TArg1), typeof(TArg2) };

						var ctor = type.GetConstructor(
								BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Public,
								null,
								CallingConventions.HasThis,
								constructorTypes,
								[]
							);

						var i = new[] { Expression.Parameter(typeof(TArg1), "param1"), Expression.Parameter(typeof(TArg2), "param2") };
						var p = i
							.Take(constructorTypes.Length)
							.ToArray();

						// Assigns the compiled delegate to both the cache and func in one step, so
						// the value returned is the one stored.
						_cache[type] = func = Expression
							.Lambda<Func<TArg1, TArg2, object>>(Expression.Convert(Expression.New(ctor!, p), typeof(object)), i)
							.Compile();
					}
				return func;
	}
	}

	/// <summary>
	/// Three-argument counterpart, built the same way: exact argument-type lookup, a shared
	/// parameter array, a boxing convert and a locked cache insert.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)] public static class InstanceFactory<TArg1, TArg2, TArg3> {
		static readonly DictionaryTS<Type, Func<TArg1, TArg2, TArg3, object>> _cache = new(true);

		[EditorBrowsable(EditorBrowsableState.Never)] public static object CreateInstanceOf(Type type, TArg1? arg1, TArg2? arg2, TArg3? arg3) => InstanceCreator(type).Invoke(arg1!, arg2!, arg3!);

		[EditorBrowsable(EditorBrowsableState.Never)] public static Func<TArg1, TArg2, TArg3, object> InstanceCreator(Type type) {
			if (!_cache.TryGetValue(type, out var func))
				lock (_cache)
					if (!_cache.TryGetValue(type, out func))
					{
						// A mismatch between these types and any constructor of the target leaves
						// ctor null. The ArgumentNullException from Expression.New then reaches
						// the caller.
						var constructorTypes = new[] { typeof(TArg1), typeof(TArg2), typeof(TArg3) };

						var ctor = type.GetConstructor(
								BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Public,
								null,
								CallingConventions.HasThis,
								constructorTypes,
								[]
							);

						var i = new[] { Expression.Parameter(typeof(TArg1), "param1"), Expression.Parameter(typeof(TArg2), "param2"), Expression.Parameter(typeof(TArg3), "param3") };
						var p = i
							.Take(constructorTypes.Length)
							.ToArray();

						_cache[type] = func = Expression
							.Lambda<Func<TArg1, TArg2, TArg3, object>>(Expression.Convert(Expression.New(ctor!, p), typeof(object)), i)
							.Compile();
					}
				return func;
	}
	}

	/// <summary>
	/// Four-argument counterpart with its own per-closed-type cache.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)] public static class InstanceFactory<TArg1, TArg2, TArg3, TArg4>
	{
		static readonly DictionaryTS<Type, Func<TArg1, TArg2, TArg3, TArg4, object>> _cache = new(true);

		[EditorBrowsable(EditorBrowsableState.Never)] public static object CreateInstanceOf(Type type, TArg1? arg1, TArg2? arg2, TArg3? arg3, TArg4? arg4) => InstanceCreator(type).Invoke(arg1!, arg2!, arg3!, arg4!);

		[EditorBrowsable(EditorBrowsableState.Never)] public static Func<TArg1, TArg2, TArg3, TArg4, object> InstanceCreator(Type type) {
			if (!_cache.TryGetValue(type, out var func))
				lock (_cache)
					if (!_cache.TryGetValue(type, out func))
					{
						var constructorTypes = new[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4) };

						var ctor = type.GetConstructor(
								BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Public,
								null,
								CallingConventions.HasThis,
								constructorTypes,
								[]
							);

						// Parameter names are only labels in the expression tree; matching is by
						// position and type.
						var i = new[] { Expression.Parameter(typeof(TArg1), "param1"), Expression.Parameter(typeof(TArg2), "param2"), Expression.Parameter(typeof(TArg3), "param3"), Expression.Parameter(typeof(TArg4), "param4") };
						var p = i
							.Take(constructorTypes.Length)
							.ToArray();

						_cache[type] = func = Expression
							.Lambda<Func<TArg1, TArg2, TArg3, TArg4, object>>(Expression.Convert(Expression.New(ctor!, p), typeof(object)), i)
							.Compile();
					}
				return func;
		}
	}

	/// <summary>
	/// Five-argument counterpart, following the same lookup, compile and cache steps.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)] public static class InstanceFactory<TArg1, TArg2, TArg3, TArg4, TArg5> {
		static readonly DictionaryTS<Type, Func<TArg1, TArg2, TArg3, TArg4, TArg5, object>> _cache = new(true);

		[EditorBrowsable(EditorBrowsableState.Never)] public static object CreateInstanceOf(Type type, TArg1? arg1, TArg2? arg2, TArg3? arg3, TArg4? arg4, TArg5? arg5) => InstanceCreator(type).Invoke(arg1!, arg2!, arg3!, arg4!, arg5!);

		[EditorBrowsable(EditorBrowsableState.Never)] public static Func<TArg1, TArg2, TArg3, TArg4, TArg5, object> InstanceCreator(Type type) {
			if (!_cache.TryGetValue(type, out var func))
				lock (_cache)
					if (!_cache.TryGetValue(type, out func))
					{
						var constructorTypes = new[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5) };

						var ctor = type.GetConstructor(
								BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Public,
								null,
								CallingConventions.HasThis,
								constructorTypes,
								[]
							);

						var i = new[] { Expression.Parameter(typeof(TArg1), "param1"), Expression.Parameter(typeof(TArg2), "param2"), Expression.Parameter(typeof(TArg3), "param3"), Expression.Parameter(typeof(TArg4), "param4"), Expression.Parameter(typeof(TArg5), "param5") };
						var p = i
							.Take(constructorTypes.Length)
							.ToArray();

						_cache[type] = func = Expression
							.Lambda<Func<TArg1, TArg2, TArg3, TArg4, TArg5, object>>(Expression.Convert(Expression.New(ctor!, p), typeof(object)), i)
							.Compile();
					}
				return func;
		}
	}

	/// <summary>
	/// Six-argument counterpart; a failure to find or compile the constructor propagates and leaves
	/// the cache unchanged.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)] public static class InstanceFactory<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> {
		static readonly DictionaryTS<Type, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, object>> _cache = new(true);

		[EditorBrowsable(EditorBrowsableState.Never)] public static object CreateInstanceOf(Type type, TArg1? arg1, TArg2? arg2, TArg3? arg3, TArg4? arg4, TArg5? arg5, TArg6? arg6) => InstanceCreator(type).Invoke(arg1!, arg2!, arg3!, arg4!, arg5!, arg6!);

		[EditorBrowsable(EditorBrowsableState.Never)] public static Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, object> InstanceCreator(Type type) {
			if (!_cache.TryGetValue(type, out var func))
				lock (_cache)
					if (!_cache.TryGetValue(type, out func))
					{
						var constructorTypes = new[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6) };

						var ctor = type.GetConstructor(
								BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Public,
								null,
								CallingConventions.HasThis,
								constructorTypes,
								[]
							);

						var i = new[] { Expression.Parameter(typeof(TArg1), "param1"), Expression.Parameter(typeof(TArg2), "param2"), Expression.Parameter(typeof(TArg3), "param3"), Expression.Parameter(typeof(TArg4), "param4"), Expression.Parameter(typeof(TArg5), "param5"), Expression.Parameter(typeof(TArg6), "param6") };
						var p = i
							.Take(constructorTypes.Length)
							.ToArray();

						_cache[type] = func = Expression
							.Lambda<Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, object>>(Expression.Convert(Expression.New(ctor!, p), typeof(object)), i)
							.Compile();
					}
				return func;
		}
	}

	/// <summary>
	/// Seven-argument counterpart. Each distinct set of seven argument types creates its own static
	/// cache.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)] public static class InstanceFactory<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> {
		static readonly DictionaryTS<Type, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, object>> _cache = new(true);

		[EditorBrowsable(EditorBrowsableState.Never)] public static object CreateInstanceOf(Type type, TArg1? arg1, TArg2? arg2, TArg3? arg3, TArg4? arg4, TArg5? arg5, TArg6? arg6, TArg7? arg7) => InstanceCreator(type).Invoke(arg1!, arg2!, arg3!, arg4!, arg5!, arg6!, arg7!);

		[EditorBrowsable(EditorBrowsableState.Never)] public static Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, object> InstanceCreator(Type type) {
			if (!_cache.TryGetValue(type, out var func))
				lock (_cache)
					if (!_cache.TryGetValue(type, out func))
					{
						var constructorTypes = new[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7) };

						var ctor = type.GetConstructor(
								BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic | BindingFlags.Public,
								null,
								CallingConventions.HasThis,
								constructorTypes,
								[]
							);

						var i = new[] { Expression.Parameter(typeof(TArg1), "param1"), Expression.Parameter(typeof(TArg2), "param2"), Expression.Parameter(typeof(TArg3), "param3"), Expression.Parameter(typeof(TArg4), "param4"), Expression.Parameter(typeof(TArg5), "param5"), Expression.Parameter(typeof(TArg6), "param6"), Expression.Parameter(typeof(TArg7), "param7") };
						var p = i
							.Take(constructorTypes.Length)
							.ToArray();

						// Boxes struct results so the single delegate type works for value and
						// reference targets alike.
						_cache[type] = func = Expression
							.Lambda<Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, object>>(Expression.Convert(Expression.New(ctor!, p), typeof(object)), i)
							.Compile();
					}
				return func;
		}
	}
}
