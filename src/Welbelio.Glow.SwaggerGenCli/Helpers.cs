/*
 * Builds a lookup of a module's callable methods by reflection, and also offers null-tolerant
 * string interning and materialization of a query whose element type is known only at run time.
 * CollectModuleMethods walks each type and its base types and keys public instance methods that
 * carry action or interop attributes by HTTP method or "interop" plus the lowercased name. The
 * list overload merges the per-type results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.NET.StringTools;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.SwaggerGenCli;


internal static class Helpers
{
    /// <summary>
    /// Only non-empty input is passed to WeakIntern, so null and empty strings come back unchanged.
    /// </summary>
    public static string WeakInternSafe(string str)
    {
        if (!string.IsNullOrEmpty(str))
            return Strings.WeakIntern(str);
        return str;
    }

    public static string WeakInternSafe(Span<char> str)
        => Strings.WeakIntern(str);

    public static string WeakInternSafe(ReadOnlySpan<char> str)
        => Strings.WeakIntern(str);



    /// <summary>
    /// Zero is excluded because HasFlag(0) is true for any value, which would add a spurious key to
    /// every action method.
    /// </summary>
    private static readonly Methods[] SDKMethodsValues = Enum.GetValues<Methods>().Where(m => (ulong)(long)m != 0).ToArray();

    public static Dictionary<string, MethodInfo> CollectModuleMethods(List<Type> type)
    {
        Dictionary<string, MethodInfo> dict = new Dictionary<string, MethodInfo>();
        foreach (Type item in type)
            dict.AddFromSource(CollectModuleMethods(item));
        return dict;
    }

    public static Dictionary<string, MethodInfo> CollectModuleMethods(Type type)
    {
        HashSet<string> moduleMethodNames = new HashSet<string>();
        Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        BindingFlags bf = BindingFlags.Public | BindingFlags.Instance;

        // Walks up the base chain and stops before object. The first method seen for a key wins,
        // and later overloads or base-type methods with the same key are skipped.
        while (type != null && type != typeof(object))
        {
            foreach (MethodInfo method in type.GetMethods(bf))
            {
                if (method.IsConstructor)
                    continue;
                if (!method.IsPublic)
                    continue;
                if (!method.IsPublic)
                    continue;
                if (method.IsStatic)
                    continue;

                ActionAttribute? actionAttribute = method.GetCustomAttributes<ActionAttribute>(false)?.FirstOrDefault();
                ActionBodyAttribute? actionBodyAttribute = method.GetCustomAttributes<ActionBodyAttribute>(false)?.FirstOrDefault();
                if (actionAttribute != null || actionBodyAttribute != null)
                {
                    // The action attribute's flags take precedence over the body attribute's. For
                    // example, flags combining members A and B on a method named Find yield the
                    // keys "A:find" and "B:find".
                    Methods attrMethods = actionAttribute?.Method ?? actionBodyAttribute?.Method ?? 0;
                    foreach (Methods httpMethod in SDKMethodsValues)
                        if (attrMethods.HasFlag(httpMethod))
                        {
                            string methodName = WeakInternSafe($"{httpMethod}:{method.Name.ToLowerInvariant()}");
                            if (!moduleMethodNames.Contains(methodName))
                            {
                                moduleMethodNames.Add(methodName);
                                methods.Add(methodName, method);
                            }
                        }
                }

                InteropAttribute? interopAttribute = method.GetCustomAttributes<InteropAttribute>(false)?.FirstOrDefault();
                InteropBodyAttribute? interopBodyAttribute = method.GetCustomAttributes<InteropBodyAttribute>(false)?.FirstOrDefault();
                if (interopAttribute != null || interopBodyAttribute != null)
                {
                    string methodName = WeakInternSafe("interop:" + method.Name.ToLowerInvariant());
                    if (!moduleMethodNames.Contains(methodName))
                    {
                        moduleMethodNames.Add(methodName);
                        methods.Add(methodName, method);
                    }
                }
            }
            type = type.BaseType!;
        }

        return methods;
    }

    /// <summary>
    /// Obtains a typedQueryableEvaluator&lt;T&gt; for the query's element type from
    /// Extensions.GetInstance, whose ToList runs the query and returns the rows as an IList.
    /// </summary>
    public static IList EvaluateIQueryable(IQueryable queryable)
        => (Extensions.GetInstance(typeof(typedQueryableEvaluator<>).MakeGenericType(queryable.ElementType)) as typedQueryableEvaluator)!.evaluate(queryable);

    private abstract class typedQueryableEvaluator
    {
        public abstract IList evaluate(IQueryable queryable);
    }

    private sealed class typedQueryableEvaluator<T> : typedQueryableEvaluator
    {
        public override IList evaluate(IQueryable queryable)
            => (queryable as IQueryable<T>)!.ToList();
    }
}
