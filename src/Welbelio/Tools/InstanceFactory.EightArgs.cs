/*
 * Creates objects through a constructor that takes exactly the eight generic argument types,
 * compiling a delegate for that constructor once per target type and reusing it afterwards.
 * InstanceCreator returns the cached delegate or builds it under a lock, and CreateInstanceOf
 * simply invokes it.
 */
namespace Welbelio.Tools;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class InstanceFactory<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>
{
	/// <summary>
	/// Static fields exist once per closed generic type, so each combination of the eight argument
	/// types has its own cache keyed by target type.
	/// </summary>
	private static readonly DictionaryTS<Type, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, object>> _cache = new(true);

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static object CreateInstanceOf(Type type, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6, TArg7 arg7, TArg8 arg8) => InstanceCreator(type).Invoke(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, object> InstanceCreator(Type type)
	{
		if (!_cache.TryGetValue(type, out var instanceFactory))
		{
			// The first lookup skips the lock on the common path, and the second lookup inside the
			// lock keeps two threads from compiling and storing the same delegate.
			lock (_cache)
			{
				if (!_cache.TryGetValue(type, out instanceFactory))
				{
					var types = new[] { typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8) };
					// If no instance constructor matches these eight types exactly, ctor is null,
					// Expression.New throws and nothing is cached.
					var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.CreateInstance, null, CallingConventions.HasThis, types, Array.Empty<ParameterModifier>())!;
					var param = new[]
					{
						Expression.Parameter(typeof(TArg1), "param1"),
						Expression.Parameter(typeof(TArg2), "param2"),
						Expression.Parameter(typeof(TArg3), "param3"),
						Expression.Parameter(typeof(TArg4), "param4"),
						Expression.Parameter(typeof(TArg5), "param5"),
						Expression.Parameter(typeof(TArg6), "param6"),
						Expression.Parameter(typeof(TArg7), "param7"),
						Expression.Parameter(typeof(TArg8), "param8")
					};
					var args = param.Take(types.Length).ToArray();
					var instanceFactoryExpression = Expression.Lambda<Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, object>>(Expression.New(ctor, args), param);
					instanceFactory = instanceFactoryExpression.Compile();
					_cache[type] = instanceFactory;
				}
			}
		}
		return instanceFactory;
	}
}
