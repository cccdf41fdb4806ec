// Shape tests on types used by model binding and interop return handling: nullable, list, set,
// collection, dictionary, enumerable, queryable and async-enumerable, each giving the element
// (or key and value) type, plus the "concrete" tests for the plain BCL implementations.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

internal static class TypeShapeExtensions
{
    public static bool IsNullable(this Type type) => Nullable.GetUnderlyingType(type) != null;

    /// <summary>
    /// The T of Nullable&lt;T&gt;; for any other type the type itself (as the action loader reads it:
    /// IsPrimitive/IsEnum on the result), unless returnSelfIfNotNullable is false, then null.
    /// </summary>
    public static Type? TryGetUnderlyingTypeNullableType(this Type type, bool returnSelfIfNotNullable = true)
        => Nullable.GetUnderlyingType(type) ?? (returnSelfIfNotNullable ? type : null);

    private static Type? findGenericInterface(Type type, Type genericDefinition)
    {
        if (type.IsGenericType && type.GetGenericTypeDefinition() == genericDefinition)
            return type;
        return type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericDefinition);
    }

    private static bool elementOf(Type type, Type genericDefinition, out Type? innerType)
    {
        innerType = findGenericInterface(type, genericDefinition)?.GenericTypeArguments[0];
        return innerType != null;
    }

    public static bool IsList(this Type type, out Type? innerType) => elementOf(type, typeof(IList<>), out innerType);

    public static bool IsSet(this Type type, out Type? innerType) => elementOf(type, typeof(ISet<>), out innerType);

    public static bool IsCollection(this Type type, out Type? innerType) => elementOf(type, typeof(ICollection<>), out innerType);

    public static bool IsIEnumerable(this Type type, out Type? innerType) => elementOf(type, typeof(IEnumerable<>), out innerType);

    public static bool IsIQueryable(this Type type, out Type? innerType) => elementOf(type, typeof(IQueryable<>), out innerType);

    public static bool IsIAsyncEnumerable(this Type type, out Type? innerType) => elementOf(type, typeof(IAsyncEnumerable<>), out innerType);

    /// <summary>
    /// IEnumerable&lt;T&gt; other than string (a sequence of chars is not bound as a list).
    /// </summary>
    public static bool IsStrongIEnumerable(this Type type, out Type? innerType)
    {
        innerType = null;
        return type != typeof(string) && elementOf(type, typeof(IEnumerable<>), out innerType);
    }

    public static bool IsDictionary(this Type type, out Type? keyType, out Type? valueType)
    {
        var dict = findGenericInterface(type, typeof(IDictionary<,>)) ?? findGenericInterface(type, typeof(IReadOnlyDictionary<,>));
        keyType = dict?.GenericTypeArguments[0];
        valueType = dict?.GenericTypeArguments[1];
        return dict != null;
    }

    private static bool isGenericOf(Type type, params Type[] definitions)
        => type.IsGenericType && definitions.Contains(type.GetGenericTypeDefinition());

    public static bool IsConcreteList(this Type type) => type.IsArray || isGenericOf(type, typeof(List<>));

    public static bool IsConcreteSet(this Type type) => isGenericOf(type, typeof(HashSet<>), typeof(SortedSet<>));

    public static bool IsConcreteCollection(this Type type) => type.IsArray || isGenericOf(type, typeof(List<>), typeof(Collection<>), typeof(HashSet<>));

    public static bool IsConcreteDictionary(this Type type) => isGenericOf(type, typeof(Dictionary<,>), typeof(SortedDictionary<,>));

    /// <summary>
    /// A new instance made with the type's parameterless constructor, public or not.
    /// </summary>
    public static object? GetInstance(this Type type) => Activator.CreateInstance(type, nonPublic: true);

    /// <summary>
    /// Task&lt;T&gt; or ValueTask&lt;T&gt; (an awaitable with a result).
    /// </summary>
    public static bool IsTaskGeneric(this Type type)
        => type.IsGenericType && (typeof(System.Threading.Tasks.Task).IsAssignableFrom(type) || type.GetGenericTypeDefinition() == typeof(System.Threading.Tasks.ValueTask<>));
}

internal static class MethodsExtensions
{
    /// <summary>
    /// A request of the push hub (a push client connecting, disconnecting, registering or
    /// calling).
    /// </summary>
    public static bool IsPushHub(this Methods method)
        => (method & (Methods.PUSH_EVENT_CONNECT | Methods.PUSH_EVENT_DISCONNECT | Methods.PUSH_EVENT_REGISTER | Methods.PUSH_CALL)) != 0;

    /// <summary>
    /// The method's name followed by a colon, the prefix of full action names ("GET:").
    /// </summary>
    public static string ToStringFastWithColon(this Methods method) => methodPrefixes.GetOrAdd(method, static m => m + ":");

    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Methods, string> methodPrefixes = new();
}
