/*
 * Reflection helpers for the service host. They collect a type's writable members that carry
 * ConfigurationAttribute, build a dispatch table from "flag:name" or "interop:name" keys to tagged
 * public instance methods, and turn an untyped IQueryable into a list. Key strings pass through
 * the weak intern pool, so repeated names share one instance.
 */
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.Photons;

using ServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet {
    static class Helpers {
        /// <summary>
        /// Null or empty input is returned unchanged and never reaches the intern pool; any other
        /// string comes back as the pooled instance equal to it.
        /// </summary>
        public static string WeakInternSafe(string str) {
            if (!string.IsNullOrEmpty(str))
                return Microsoft.NET.StringTools.Strings.WeakIntern(str);
            return str;
        }
        public static string WeakInternSafe(Span<char> str)
            => Microsoft.NET.StringTools.Strings.WeakIntern(str);
        public static string WeakInternSafe(ReadOnlySpan<char> str)
            => Microsoft.NET.StringTools.Strings.WeakIntern(str);

        /// <summary>
        /// Returns null for a null type. A member is kept only when IsWriteable reports true and at
        /// least one ConfigurationAttribute, inherited ones included, is found. Members are sorted
        /// by the colon count of the first attribute's SectionName, or of the member name when that
        /// is null, so "Db" (0 colons) comes before "Db:Pool" (1).
        /// </summary>
        public static List<KeyValuePair<MemberInfo, (Type Type, ConfigurationAttribute[] Attated)>> GetConfigurationMembers(Type? type) {
            if (type != null) {
                return type
                    .GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(_m => _m.IsWriteable())
                    .Select(m => new KeyValuePair<MemberInfo, (Type Type, ConfigurationAttribute[] Attated)>(m, (m.GetMemberType(), m.GetCustomAttributes(typeof(ConfigurationAttribute), true).As<ConfigurationAttribute>().ToArray())))
                    .Where(kv => kv.Value.Attated != null && kv.Value.Attated.Length > 0)
                    .OrderBy(kv => (kv.Value.Attated?.FirstOrDefault()?.SectionName ?? kv.Key.Name).Count(c => c == ':'))
                    .ToListOrNull();
            }
            return null;
        }

        public static Dictionary<string, MethodInfo> CollectModuleMethods(List<Type> type) {
            Dictionary<string, MethodInfo> result = new();
            foreach (Type t in type)
                result.AddFromSource(CollectModuleMethods(t));
            return result;
        }
        /// <summary>
        /// The zero value is left out because HasFlag with a zero argument is true for every value,
        /// which would register each tagged method under it.
        /// </summary>
        internal static readonly Methods[] SDKMethodsValues = Enum.GetValues<Methods>().Where(m => ((long)m) != 0).ToArray();
        /// <summary>
        /// Walks from the given type up through its base types and stops at object. GetMethods with
        /// these flags already returns inherited public methods, so the same method is met again at
        /// each level. The hs set keeps the first key seen, so Dictionary.Add, which throws on a
        /// duplicate, is never reached twice for one key; overloads sharing a name also collapse to
        /// the first found.
        /// </summary>
        public static Dictionary<string, MethodInfo> CollectModuleMethods(Type type) {
            HashSet<string> hs = new();
            Dictionary<string, MethodInfo> methods = new();
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            while (type != null && type != typeof(object)) {
                foreach (var method in type.GetMethods(flags)) {
                    if (!(method.IsConstructor || !method.IsPublic || !method.IsPublic || method.IsStatic)) {
                        var actionMethod = method.GetCustomAttributes<ActionAttribute>(false)?.FirstOrDefault();
                        var actionBodyMethod = method.GetCustomAttributes<ActionBodyAttribute>(false)?.FirstOrDefault();
                        if (actionMethod != null || actionBodyMethod != null) {
                            // Each flag set in this value gives its own key: a method GetItem
                            // whose value combines two flags is registered twice, once as
                            // "<flag>:getitem" for each flag.
                            Methods methodMethods = actionMethod?.Method ?? actionBodyMethod?.Method ?? 0;
                            foreach (var sdkMethod in SDKMethodsValues) {
                                if (methodMethods.HasFlag(sdkMethod)) {
                                    string fnName = WeakInternSafe($"{sdkMethod}:{method.Name.ToLowerInvariant()}");
                                    if (!hs.Contains(fnName)) {
                                        hs.Add(fnName);
                                        methods.Add(fnName, method);
                                    }
                                }
                            }
                        }
                        var interopMethod = method.GetCustomAttributes<InteropAttribute>(false)?.FirstOrDefault();
                        var interopBodyMethod = method.GetCustomAttributes<InteropBodyAttribute>(false)?.FirstOrDefault();
                        if (interopMethod != null || interopBodyMethod != null) {
                            string fnName = WeakInternSafe("interop:" + method.Name.ToLowerInvariant());
                            if (!hs.Contains(fnName)) {
                                hs.Add(fnName);
                                methods.Add(fnName, method);
                            }
                        }
                    }
                }
                type = type.BaseType;
            }
            return methods;
        }

        /// <summary>
        /// The element type is known only at run time, so a closed typedQueryableEvaluator&lt;T&gt;
        /// is built for it. Its evaluate casts back to IQueryable&lt;T&gt;, runs ToList and returns
        /// the List&lt;T&gt; as an IList.
        /// </summary>
        public static IList EvaluateIQueryable(IQueryable queryable)
            => (typeof(typedQueryableEvaluator<>).MakeGenericType(queryable.ElementType).GetInstance() as typedQueryableEvaluator).evaluate(queryable);
        private abstract class typedQueryableEvaluator {
            public abstract IList evaluate(IQueryable queryable);
        }
        private sealed class typedQueryableEvaluator<T> : typedQueryableEvaluator {
            public override IList evaluate(IQueryable queryable)
                => ((IQueryable<T>)queryable).ToList();
        }
    }
}
