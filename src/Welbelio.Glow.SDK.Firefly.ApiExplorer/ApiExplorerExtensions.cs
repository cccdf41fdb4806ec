/*
 * Reports whether a type is the generic Task<T> or ValueTask<T>, memoising each answer per type in
 * its own concurrent dictionary so repeated reflection checks on the same type are lookups.
 */
using System.Collections.Concurrent;

namespace Welbelio.Glow.SDK.Firefly.ApiExplorer
{
    static class ApiExplorerExtensions
    {
        private static readonly ConcurrentDictionary<Type, bool> cache_IsTask = new ConcurrentDictionary<Type, bool>();
        public static bool IsTaskGeneric(this Type type)
        {
            if (cache_IsTask.TryGetValue(type, out var res))
            {
                return res;
            }
            // The IsGenericType test must come first, because GetGenericTypeDefinition throws for
            // non-generic types; for example, Task<int> gives true, while Task and List<int> give
            // false.
            if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Task<>))
            {
                return cache_IsTask[type] = false;
            }
            return cache_IsTask[type] = true;
        }
        private static readonly ConcurrentDictionary<Type, bool> cache_IsValueTask = new ConcurrentDictionary<Type, bool>();
        public static bool IsValueTaskGeneric(this Type type)
        {
            if (cache_IsValueTask.TryGetValue(type, out var res))
            {
                return res;
            }
            // Same pattern as IsTaskGeneric: ValueTask<string> gives true, non-generic ValueTask
            // gives false.
            if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(ValueTask<>))
            {
                return cache_IsValueTask[type] = false;
            }
            return cache_IsValueTask[type] = true;
        }
    }
}
