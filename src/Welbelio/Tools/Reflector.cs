/*
 * Builds a reflection snapshot of a type once and serves it from a lock-guarded cache on every
 * later call. GetTypeInfo collects instance and static methods, instance and static fields, simple
 * properties, instance constructors and custom attributes. The helper methods walk the base-class
 * chain up to object, and the nested comparers merge entries that different levels report for the
 * same member. The results are stored as arrays and as name-keyed or type-keyed frozen lookups in
 * a VFTypeInfo. Each lookup keeps only the first entry per key. The cache is the only shared
 * state, and entries are added only while its lock is held.
 */
namespace Welbelio.Tools;

using System.ComponentModel;
using System.Collections.Frozen;
using System.Reflection;

/// <summary>
/// Reflector class
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class Reflector
{
    #region class VFTypeInfo
    /// <summary>
    /// VFTypeInfo class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class VFTypeInfo
    {
        /// <summary>
        /// Gets the attributes
        /// </summary>
        public required Attribute[] Attributes { get; init; }

        /// <summary>
        /// Gets the attribute lookup
        /// </summary>
        public required FrozenDictionary<Type, Attribute> AttributeLookup { get; init; }

        /// <summary>
        /// Gets the members
        /// </summary>
        public required MemberInfo[] Members { get; init; }

        /// <summary>
        /// Gets the member lookup
        /// </summary>
        public required FrozenDictionary<string, MemberInfo> MemberLookup { get; init; }

        /// <summary>
        /// Gets the fields
        /// </summary>
        public required FieldInfo[] Fields { get; init; }

        /// <summary>
        /// Gets the static fields
        /// </summary>
        public required FieldInfo[] FieldsStatic { get; init; }

        /// <summary>
        /// Gets the properties
        /// </summary>
        public required PropertyInfo[] Properties { get; init; }

        /// <summary>
        /// Gets the methods
        /// </summary>
        public required MethodInfo[] Methods { get; init; }

        /// <summary>
        /// Gets the method lookup
        /// </summary>
        public required FrozenDictionary<string, MethodInfo> MethodLookup { get; init; }

        /// <summary>
        /// Gets the static methods
        /// </summary>
        public required MethodInfo[] MethodsStatic { get; init; }

        /// <summary>
        /// Gets the static method lookup
        /// </summary>
        public required FrozenDictionary<string, MethodInfo> MethodStaticLookup { get; init; }

        /// <summary>
        /// Gets the c-tors
        /// </summary>
        public required ConstructorInfo[] Constructors { get; init; }
    }
    #endregion

    #region class FieldInfoComparer
    /// <summary>
    /// FieldInfoComparer class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    sealed class FieldInfoComparer : IEqualityComparer<FieldInfo>
    {
        /// <summary>
        /// Two fields count as equal when they have the same declaring type and name, so the same
        /// inherited field seen from several hierarchy levels is kept once. Both arguments must be
        /// non-null, otherwise a NullReferenceException is thrown.
        /// </summary>
        public bool Equals(FieldInfo? x, FieldInfo? y)
        {
            return (x!.DeclaringType == y!.DeclaringType) && (x!.Name == y!.Name);
        }

        public int GetHashCode(FieldInfo obj)
        {
            // The hash uses the same two inputs as Equals, so equal fields always hash alike.
            return obj.Name.GetHashCode() ^ obj.DeclaringType!.GetHashCode();
        }
    }
    #endregion

    #region class PropertyInfoComparer
    /// <summary>
    /// PropertyInfoComparer class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    sealed class PropertyInfoComparer : IEqualityComparer<PropertyInfo>
    {
        /// <summary>
        /// Same rule as for fields: a property inherited by several levels collapses to one entry
        /// because its declaring type and name match. Null arguments throw.
        /// </summary>
        public bool Equals(PropertyInfo? x, PropertyInfo? y)
        {
            return (x!.DeclaringType == y!.DeclaringType) && (x!.Name == y!.Name);
        }

        /// <summary>
        /// The hash is built from the same inputs as Equals, which keeps it consistent with
        /// equality.
        /// </summary>
        public int GetHashCode(PropertyInfo obj)
        {
            return obj.Name.GetHashCode() ^ obj.DeclaringType!.GetHashCode();
        }
    }
    #endregion

    #region class MethodInfoComparer
    /// <summary>
    /// MethodInfoComparer class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    sealed class MethodInfoComparer : IEqualityComparer<MethodInfo>
    {
        /// <summary>
        /// Declaring type, name and parameter types are compared, so overloads declared in the same
        /// type stay distinct in the sets built with this comparer.
        /// </summary>
        public bool Equals(MethodInfo? x, MethodInfo? y)
        {
            // Parameter types are compared in order, so M(int, string) and M(string, int) stay
            // distinct. The return type is not compared.
            return (x!.DeclaringType == y!.DeclaringType) && (x!.Name == y!.Name)
                && x.GetParameters().Select(p => p.ParameterType).SequenceEqual(y.GetParameters().Select(p => p.ParameterType));
        }

        /// <summary>
        /// Parameters are left out of the hash, so overloads share a hash value and only Equals
        /// tells them apart. This stays consistent because equal methods always share name and
        /// declaring type.
        /// </summary>
        public int GetHashCode(MethodInfo obj)
        {
            return obj.Name.GetHashCode() ^ obj.DeclaringType!.GetHashCode();
        }
    }
    #endregion

    /// <summary>
    /// Gets the type metadata
    /// </summary>
    /// <param name="type">Type to return metadata</param>
    /// <returns>Metadata</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static VFTypeInfo GetTypeInfo(Type type)
    {
        // The fast path reads the cache without taking the lock, and a hit returns the already
        // built instance.
        if (!cache.TryGetValue(type, out VFTypeInfo? mdTypeInfo))
        {
            lock (cache)
            {
                // The check is repeated under the lock because two threads can both miss above.
                // Without it the second thread would build the type again and try to add a
                // duplicate key.
                if (!cache.TryGetValue(type, out mdTypeInfo))
                {
                    // BindingFlags.FlattenHierarchy affects only static members. Private members
                    // declared on base classes are reached by the helper's own walk up the chain,
                    // not by these flags.
                    var methodInfos = GetMethodInfosIncludingBaseClasses(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                    var methodInfosStatic = GetMethodInfosIncludingBaseClasses(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                    var fieldInfos = GetFieldInfosIncludingBaseClasses(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                    var fieldInfosStatic = GetFieldInfosIncludingBaseClasses(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                    var propertyInfos = GetPropertyInfosIncludingBaseClasses(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                    // GetConstructors returns only constructors declared on the type itself, never
                    // base-class ones.
                    var constructorInfos = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    // Passing true asks for inherited attributes as well. OfType filters the
                    // object array down to Attribute instances.
                    var customAttributes = type.GetCustomAttributes(true).OfType<Attribute>().ToArray();
                    // Fields are placed before properties, so in memberLookup a field wins over a
                    // property with the same name.
                    var members = fieldInfos.As<MemberInfo>().Union(propertyInfos.As<MemberInfo>()).ToArray();

                    var memberLookup = new Dictionary<string, MemberInfo>();

                    foreach (var memberInfo in members)
                    {
                        // Only the first member per name is kept. A later member with the same
                        // name, such as a hidden base field, can be found only through Members.
                        if (!memberLookup.ContainsKey(memberInfo.Name))
                        {
                            memberLookup.Add(memberInfo.Name, memberInfo);
                        }
                    }

                    var methodLookup = new Dictionary<string, MethodInfo>();
                    foreach (var methodInfo in methodInfos)
                    {
                        // TryAdd keeps the first method per name. For example, with Foo() and
                        // Foo(int) the lookup holds just one of them, and the other appears only
                        // in Methods.
                        methodLookup.TryAdd(methodInfo.Name, methodInfo);
                }

                // Static methods get their own lookup with the same first-wins rule, so a static
                // and an instance method may share a name.
                var methodStaticLookup = new Dictionary<string, MethodInfo>();
                foreach (var methodInfo in methodInfosStatic)
                {
                    methodStaticLookup.TryAdd(methodInfo.Name, methodInfo);
                }

                    var attributeLookup = new Dictionary<Type, Attribute>();
                    foreach (var attribute in customAttributes)
                    {
                        try
                        {
                            // Add throws when a second attribute of the same type appears, for
                            // example with repeated attributes. The empty catch skips it, so the
                            // first instance per attribute type is the one kept.
                            attributeLookup.Add(attribute.GetType(), attribute);
                        }
                        catch { }
                    }

                    // The arrays are assigned directly to the info object. Only the dictionaries
                    // are turned into frozen lookups.
                    mdTypeInfo = new VFTypeInfo
                    {
                        Members = members,
                        Methods = methodInfos,
                        MethodsStatic = methodInfosStatic,
                        Fields = fieldInfos,
                        FieldsStatic = fieldInfosStatic,
                        Properties = propertyInfos,
                        Constructors = constructorInfos,
                        Attributes = customAttributes,
                        AttributeLookup = attributeLookup.ToFrozenEx(),
                        MemberLookup = memberLookup.ToFrozenEx(),
                        MethodLookup = methodLookup.ToFrozenEx(),
                        MethodStaticLookup = methodStaticLookup.ToFrozenEx()
                    };
                    // The entry is added only after the info object is fully built. A reader on
                    // the lock-free path therefore sees either no entry or a complete one.
                    cache.Add(type, mdTypeInfo);
                }
            }
        }

        return mdTypeInfo;
    }

    /// <summary>
    /// Returns an array with all fields
    /// </summary>
    /// <param name="type">Type to search fields for</param>
    /// <param name="bindingFlags">Binding flags</param>
    /// <returns>FieldInfo [] array of fields</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    static FieldInfo[] GetFieldInfosIncludingBaseClasses(Type type, BindingFlags bindingFlags)
    {
        // These fields are what the type itself reports for the flags. A derived type does not
        // report private fields of its bases, which is why the walk below is needed.
        FieldInfo[] fieldInfos = type.GetFields(bindingFlags);

        // Shortcut: when the direct base is object, the single call above already covers the
        // hierarchy and no merging set is needed.
        if (type.BaseType == typeof(object))
        {
            return fieldInfos;
        }

        Type tc = type;
        var FieldInfoComparer = new FieldInfoComparer();
        HashSet<FieldInfo> baseFrieldInfos = new(fieldInfos, FieldInfoComparer);

        // The walk starts at the type itself and stops before object, or at null for types without
        // a base. Each level's fields are merged into the set.
        while (tc != typeof(object) && tc != null)
        {
            fieldInfos = tc.GetFields(bindingFlags);

            // The comparer drops fields already seen at a lower level, so inherited public or
            // protected fields appear once.
            baseFrieldInfos.UnionWith(fieldInfos);

            tc = tc.BaseType!;
        }

        return baseFrieldInfos.ToArray();
    }

    /// <summary>
    /// Returns an array with all properties
    /// </summary>
    /// <param name="type">Type to search properties for</param>
    /// <param name="bindingFlags">Binding flags</param>
    /// <returns>PropertyInfo [] array of properties</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    static PropertyInfo[] GetPropertyInfosIncludingBaseClasses(Type type, BindingFlags bindingFlags)
    {
        // Properties with index parameters, such as indexers, are filtered out. This happens here
        // and again at every level of the walk.
        PropertyInfo[] propertyInfos = type.GetProperties(bindingFlags).Where(p => { var ps = p.GetIndexParameters(); return ps is null || ps.Length == 0; }).ToArray();

        // Same shortcut as for fields: a type deriving directly from object needs no walk.
        if (type.BaseType == typeof(object))
        {
            return propertyInfos;
        }

        Type tc = type;
        var PropertyInfoComparer = new PropertyInfoComparer();
        HashSet<PropertyInfo> basePropertyInfos = new(propertyInfos, PropertyInfoComparer);

        while (tc != typeof(object) && tc != null)
        {
            propertyInfos = tc.GetProperties(bindingFlags).Where(p => { var ps = p.GetIndexParameters(); return ps is null || ps.Length == 0; }).ToArray();

            // Merged under PropertyInfoComparer, so a property seen from several levels is kept
            // once per declaring type and name.
            basePropertyInfos.UnionWith(propertyInfos);

            tc = tc.BaseType!;
        }

        return basePropertyInfos.ToArray();
    }

    /// <summary>
    /// Returns an array with all methods
    /// </summary>
    /// <param name="type">Type to search methods for</param>
    /// <param name="bindingFlags">Binding flags</param>
    /// <returns>MethodInfo [] array of methods</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    static MethodInfo[] GetMethodInfosIncludingBaseClasses(Type type, BindingFlags bindingFlags)
    {
        // Unlike properties, no filter is applied, so every method matching the flags is included,
        // property accessors among them.
        MethodInfo[] methodInfos = type.GetMethods(bindingFlags);

        // A type whose base is object returns the single GetMethods result unmerged.
        if (type.BaseType == typeof(object))
        {
            return methodInfos;
        }

        Type tc = type;
        var MethodInfoComparer = new MethodInfoComparer();
        HashSet<MethodInfo> baseMethodInfos = new(methodInfos, MethodInfoComparer);

        // Same walk for methods; overloads from one declaring type stay distinct under the comparer.
        while (tc != typeof(object) && tc != null)
        {
            methodInfos = tc.GetMethods(bindingFlags);

            baseMethodInfos.UnionWith(methodInfos);

            tc = tc.BaseType!;
        }

        return baseMethodInfos.ToArray();
    }

    /// <summary>
    /// Type cache
    /// </summary>
    static readonly DictionaryTS<Type, VFTypeInfo> cache = new(true);
}
