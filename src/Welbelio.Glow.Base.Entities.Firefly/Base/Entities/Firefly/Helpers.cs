/*
 * Uses reflection to discover which API types a module declares and which of their public methods
 * are callable. Each callable method is mapped to a lowercase routing key. CollectAPIs reads the
 * API attributes on the module type. CollectAPIMethods then walks each API type's class chain and
 * all of its interfaces. It registers methods marked with an action attribute under one key per
 * HTTP-style method flag, and methods marked with an interop attribute under an "interop:" key.
 * The first method found for a key wins.
 */
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.Base.Entities.Firefly;

/// <summary>
/// Static helper class for Firefly operations
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class Helpers
{

    /// <summary>
    /// Collect the APIs available in the given module type
    /// </summary>
    /// <param name="moduleType">The module type</param>
    /// <returns>The API types</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static List<Type> CollectAPIs(Type moduleType)
    {
        List<Type> ret = new List<Type>();

        // Only attributes declared directly on the module type are read, not inherited ones.
        var apis = moduleType.GetCustomAttributes(false)?.OfType<IAPIAttribute>()?.ToList();
        if (apis is not null)
        {
            foreach (var api in apis)
            {
                var t = api?.API;

                // APIs defined in the module's own assembly are skipped, as are empty entries and
                // object.
                if (t is null || t == typeof(object) || t.Assembly == moduleType.Assembly)
                {
                    continue;
                }

                ret.Add(t);
            }
        }

        return ret;
    }

    /// <summary>
    /// Collect the API methods available in the given API type(s)
    /// </summary>
    /// <param name="type">The API types</param>
    /// <returns>The API methods</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static Dictionary<string, MethodInfo> CollectAPIMethods(List<Type> type)
    {
        Dictionary<string, MethodInfo> ret = new Dictionary<string, MethodInfo>();

        foreach (var t in type)
        {
            // Each API type is collected on its own and then merged into one map.
            ret.AddFromSource(CollectAPIMethods(t));
        }

        return ret;
    }

    /// <summary>
    /// Collect the API methods available in the given API type
    /// </summary>
    /// <param name="type">The API type</param>
    /// <returns>The API methods</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static Dictionary<string, MethodInfo> CollectAPIMethods(Type type)
    {
        Dictionary<string, MethodInfo> ret = new Dictionary<string, MethodInfo>();

        HashSet<string> names = new HashSet<string>();
        HashSet<string> processedTypes = new HashSet<string>();

        Stack<Type> types = new Stack<Type>();

        Type? _type = type;

        // The class chain is processed first, from the most derived type upward. Because the first
        // registration of a key wins, a derived type's method takes precedence over a base or
        // interface method with the same key.
        while (_type is not null && _type != typeof(object))
        {
            processTypeMethods(_type, ret, names);

            var iins = _type.GetInterfaces();

            if (iins is not null)
            {
                foreach (var _iin in iins)
                {
                    types.Push(_iin);
                }
            }

            _type = _type.BaseType;
        }

        // Interfaces are processed after the classes, depth-first through a stack. They are
        // deduplicated by assembly-qualified name so that an interface reachable by several paths
        // is read only once.
        while (types.Count > 0)
        {
            var _type2 = types.Pop();

            if (processedTypes.Contains(_type2.AssemblyQualifiedName_Portable())) continue;

            processedTypes.Add(_type2.AssemblyQualifiedName_Portable());

            processTypeMethods(_type2, ret, names);

            var iins = _type2?.GetInterfaces();

            if (iins is not null)
            {
                foreach (var _iin in iins)
                {
                    if (_iin is not null && !processedTypes.Contains(_iin.AssemblyQualifiedName_Portable()))
                    {
                        types.Push(_iin);
                    }
                }
            }
        }


        // The shared names set lets a key registered by an earlier type block later duplicates,
        // which keeps res.Add from throwing on a repeated key.
        void processTypeMethods(Type curType, Dictionary<string, MethodInfo> res, HashSet<string> names)
        {
            var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

            var lmethods = curType.GetMethods(flags);

            foreach (var method in lmethods)
            {
                if (names.Contains(method.Name)) continue;

                var actionAttr = method.GetCustomAttribute<ActionAttribute>();

                if (actionAttr is not null)
                {
                    Methods methods = actionAttr.Method;

                    // One key is registered for every defined flag present on the attribute. For
                    // example, a method Fetch whose attribute combines two flags A and B gets the
                    // keys "A:fetch" and "B:fetch".
                    foreach (var m in SDKMethodsValues)
                    {
                        if (methods.HasFlag(m))
                        {
                            string methodName = $"{m}:{method.Name.ToLower()}";

                            if (!names.Contains(methodName))
                            {
                                names.Add(methodName);
                                res.Add(methodName, method);
                            }
                        }
                    }
                }

                var interopAttributes = method.GetCustomAttribute<InteropAttribute>();

                if (interopAttributes is not null)
                {
                    string methodName = "interop:" + method.Name.ToLower();

                    if (!names.Contains(methodName))
                    {
                        names.Add(methodName);
                        res.Add(methodName, method);
                    }
                }



            }

        }

        return ret;
    }

    /// <summary>
    /// Zero is excluded because HasFlag(0) is always true, so keeping it would add a spurious key
    /// for every action method.
    /// </summary>
    private static readonly Methods[] SDKMethodsValues = Enum.GetValues<Methods>().Where(m => m != 0).ToArray();

}
