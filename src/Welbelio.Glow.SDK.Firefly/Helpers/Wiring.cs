/*
 * Fills an object's fields and properties by reflection with app feature flags, configuration
 * values and dependency-injected services. GetWiringEntries scans a type and its base classes
 * once, sorts each readable and writable member into one of three kinds, and caches the result per
 * type. SetupWiring walks those cached entries for a given instance, resolves each value from the
 * service provider and assigns it. Any failure is rethrown with the member's full name.
 * ValidateWiring runs the same path on a throwaway instance built in a child scope, so missing
 * required dependencies surface as exceptions.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK.Firefly.Helpers
{
    internal static class Wiring
    {
        /// <summary>
        /// Per-type cache of wiring entries, guarded by locking on the dictionary itself. A null
        /// value records that scanning the type threw, so later lookups return null and the wiring
        /// methods return without doing anything.
        /// </summary>
        private static readonly Dictionary<Type, _wiringCacheEntry[]> _cache_SetupWiring_Fields = new();

        /// <summary>
        /// instType, not inst.GetType(), selects the entries, so a caller can wire only the members
        /// known to a base type. Static members are assigned with a null target, so wiring one
        /// instance also sets them for every other instance.
        /// </summary>
        internal static void SetupWiring(object inst, Type instType, IServiceProvider serviceProvider)
        {
            if (inst == null) return;
            var instanceType = instType;
            var properties = GetWiringEntries(instanceType);
            if (properties == null) return;
            foreach (var entry in properties)
            {
                try
                {
                    var field_property = entry.Member;
                    var fp_type = entry.MemberType;
                    var required = entry.IsRequired;
                    var static_field = entry.IsStatic;

                    // Feature flags and services are injected only into members that are still
                    // null, so values set by a constructor are kept. Configuration members are
                    // re-read and overwritten on every call.
                    if (entry.Kind != Kinds.Configuration && field_property.GetValue(inst) != null) continue;

                    object obj = null;
                    if (entry.Kind == Kinds.AppFeatureFlag)
                    {
                        var appFeatureFlagManagementStack = serviceProvider.GetService<IAppFeatureFlagsService>();
                        if (appFeatureFlagManagementStack != null)
                        {
                            // When the feature flag service is not registered at all, the member
                            // is left untouched even if marked Required. The Required check only
                            // applies once the service exists and returns null.
                            obj = appFeatureFlagManagementStack.GetOrNull(fp_type);
                            if (obj == null && required)
                                throw new Exception($"AppFeatureFlag of type '{fp_type.FullName}' not enabled.");
                        }
                    }
                    else if (entry.Kind == Kinds.Configuration)
                    {
                        var configuration = serviceProvider.GetService<Microsoft.Extensions.Configuration.IConfiguration>();
                        if (configuration != null)
                        {
                            string sectionname = (string)entry.Key;
                            if (fp_type == typeof(string))
                            {
                                // String members read the raw value at the key. Other types go
                                // through configuration binding of the whole section; for example,
                                // a key "Smtp" binds "Smtp:Host" and "Smtp:Port" onto an options
                                // object.
                                obj = configuration[sectionname];
                            }
                            else
                            {
                                obj = configuration.GetSection(sectionname).Get(fp_type);
                            }
                            if (obj == null && required)
                                throw new Exception($"Required configuration of with key '{sectionname}' not found when wiring type '{instanceType}'.");
                        }
                    }
                    else if (entry.Kind == Kinds.ServiceDependency)
                    {
                        // Try to resolve keyed service first, if the key was specified
                        if (entry.Key != null && serviceProvider is Microsoft.Extensions.DependencyInjection.IKeyedServiceProvider keyedServiceProvider)
                        {
                            // The required variants throw when the service is missing. The catch
                            // below wraps that exception with the member name.
                            obj = required ? keyedServiceProvider.GetRequiredKeyedService(fp_type, entry.Key) : keyedServiceProvider.GetKeyedService(fp_type, entry.Key);
                        }
                        else
                        {
                            obj = required ? serviceProvider.GetRequiredService(fp_type) : serviceProvider.GetService(fp_type);
                        }
                    }

                    // A null result leaves the member as it was, which is how optional members
                    // that failed to resolve are skipped.
                    if (obj == null) continue;

                    field_property.SetValue(static_field ? null : inst, obj);
                }
                catch (Exception ex)
                {
                    // The message names the type and member, for example 'MyNs.Worker.Logger', and
                    // keeps the inner exception for the full cause.
                    throw new Exception($"Failed to instantiate component '{instanceType.FullName}.{entry.Member.Name}' ({ex.Message})", ex);
                }
            }
        }

        /// <summary>
        /// extra_options is passed to ActivatorUtilities as an additional constructor argument
        /// alongside services from the child scope. Exceptions from construction or from
        /// SetupWiring propagate to the caller, which is how validation fails.
        /// </summary>
        internal static async Task ValidateWiring(Type instType, IServiceProvider serviceProvider, object extra_options = null)
        {
            if (instType == null) return;
            var properties = GetWiringEntries(instType);
            if (properties == null) return;

            // After the bootstrap is complete, we can safely create the module in a disposable container for wiring validation
            // without causing any disposable dependencies to perform real work or conflict with http servers, etc...
            var _childScope = serviceProvider.CreateAsyncScope();
            try
            {
                object inst;
                if (extra_options != null)
                    inst = ActivatorUtilities.CreateInstance(_childScope.ServiceProvider, instType, extra_options);
                else
                    inst = ActivatorUtilities.CreateInstance(_childScope.ServiceProvider, instType);
                SetupWiring(inst, instType, _childScope.ServiceProvider);

                // IDisposable takes precedence over IAsyncDisposable. Errors during disposal are
                // swallowed so that only wiring failures are reported.
                if (inst is IDisposable newInstanceDisposable)
                {
                    try { newInstanceDisposable.Dispose(); } catch { }
                }
                else if (inst is IAsyncDisposable newInstanceAsyncDisposable)
                {
                    try
                    {
                        // DisposeAsync runs on a thread-pool task that is not awaited here;
                        // Thread.Yield only gives that task a chance to start before the scope is
                        // disposed.
                        var dispose = Task.Run(async () =>
                        {
                            try { await newInstanceAsyncDisposable.DisposeAsync(); } catch { }
                        });
                        Thread.Yield();
                    }
                    catch { }
                }
            }
            finally
            {
                // Disposing the scope in finally releases the scoped services created for the
                // probe instance even when wiring threw.
                await _childScope.DisposeAsync();
            }
        }

        private enum Kinds { AppFeatureFlag, Configuration, ServiceDependency, }

        /// <summary>
        /// Precomputed data for one injectable member, so the attribute lookups and type analysis
        /// happen once per type rather than on every wiring call.
        /// </summary>
        struct _wiringCacheEntry
        {
            public MemberInfo Member;
            public Type MemberType;
            /// <summary>
            /// Holds the configuration section name for Configuration entries and the optional
            /// service key for ServiceDependency entries.
            /// </summary>
            public object Key;
            public bool IsRequired;
            public bool IsStatic;
            public Kinds Kind;
        }

        /// <summary>
        /// Classification follows a fixed precedence. A member whose type derives from
        /// AppFeatureFlag is always a feature flag, whatever other attributes it has. Otherwise a
        /// ConfigurationAttribute wins over FromServices/Autowire. Members matching none of the
        /// three are ignored.
        /// </summary>
        private static _wiringCacheEntry[] GetWiringEntries(Type moduleType)
        {
            _wiringCacheEntry[] entries;
            lock (_cache_SetupWiring_Fields)
            if (!_cache_SetupWiring_Fields.TryGetValue(moduleType, out entries))
            {
                lock (_cache_SetupWiring_Fields)
                {
                    if (!_cache_SetupWiring_Fields.TryGetValue(moduleType, out entries))
                    {
                        try
                        {
                            var members = new List<MemberInfo>();
                            foreach (var member in GetFieldInfosIncludingBaseClasses(moduleType, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) members.Add(member);
                            foreach (var member in GetPropertyInfosIncludingBaseClasses(moduleType, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) members.Add(member);

                            var _entries = new List<_wiringCacheEntry>(members.Count);

                            foreach (MemberInfo mem in members)
                            {
                                if (mem == null) continue;
                                // Members that cannot be both read and written are skipped,
                                // because SetupWiring reads the current value before assigning
                                // one.
                                if (!mem.IsReadable()) continue;
                                if (!mem.IsWriteable()) continue;

                                var memberType = mem.GetMemberType();
                                if (memberType == null) continue;

                                if (typeof(AppFeatureFlag).IsAssignableFrom(memberType))
                                {
                                    _entries.Add(new()
                                    {
                                        Member = mem,
                                        MemberType = memberType,
                                        IsStatic = (mem as FieldInfo)?.IsStatic ?? (mem as PropertyInfo)?.IsStatic() ?? false,
                                        Kind = Kinds.AppFeatureFlag,
                                        IsRequired = mem.GetCustomAttribute<System.ComponentModel.DataAnnotations.RequiredAttribute>(false) != null,
                                    });
                                    continue;
                                }

                                var configAttribute = mem.GetCustomAttribute<ConfigurationAttribute>(false);
                                if (configAttribute != null)
                                {
                                    _entries.Add(new()
                                    {
                                        Member = mem,
                                        MemberType = memberType,
                                        IsStatic = (mem as FieldInfo)?.IsStatic ?? (mem as PropertyInfo)?.IsStatic() ?? false,
                                        Kind = Kinds.Configuration,
                                        Key = configAttribute.SectionName ?? mem.Name,
                                        IsRequired = mem.GetCustomAttribute<System.ComponentModel.DataAnnotations.RequiredAttribute>(false) != null,
                                    });
                                    continue;
                                }

                                var diAttribute = mem.GetCustomAttribute<FromServicesAttribute>(false);
                                var autoWireAttribute = mem.GetCustomAttribute<AutowireAttribute>(false);
                                if (diAttribute != null || autoWireAttribute != null)
                                {
                                    // FromServicesAttribute's values are preferred, falling back
                                    // to AutowireAttribute's, and a member is optional when
                                    // neither sets Required.
                                    var required = diAttribute?.Required ?? autoWireAttribute?.Required ?? false;
                                    var key = diAttribute?.Key ?? autoWireAttribute?.Key;

                                    // A plain ILogger member is resolved as ILogger<T> of the
                                    // scanned type, so a member in class Worker receives an
                                    // ILogger<Worker> whose category is that class.
                                    if (memberType == typeof(Microsoft.Extensions.Logging.ILogger)) memberType = typeof(Microsoft.Extensions.Logging.ILogger<>).MakeGenericType(moduleType);
                                    _entries.Add(new()
                                    {
                                        Member = mem,
                                        MemberType = memberType,
                                        Key = key,
                                        IsStatic = (mem as FieldInfo)?.IsStatic ?? (mem as PropertyInfo)?.IsStatic() ?? false,
                                        Kind = Kinds.ServiceDependency,
                                        IsRequired = required,
                                    });
                                    continue;
                                }
                            }
                            _cache_SetupWiring_Fields[moduleType] = entries = _entries.ToArray();
                        }
                        catch
                        {
                            // Caching null also makes every later call for this type skip wiring
                            // instead of rescanning it.
                            _cache_SetupWiring_Fields[moduleType] = null;
                        }
                    }
                }
            }
            return entries;
        }

        // Helper functions to get member Info including those declared in parent classes
        // (reflection only returns members in the given class unless you recursively
        // call GetBaseType().

        private class FieldInfoComparer : IEqualityComparer<FieldInfo>
        {
            /// <summary>
            /// Members are identified by declaring type and name. This lets the same inherited
            /// member, returned once for the derived type and again for its base, be kept only once
            /// in the set.
            /// </summary>
            public bool Equals(FieldInfo x, FieldInfo y)
            {
                return x.DeclaringType == y.DeclaringType && x.Name == y.Name;
            }
            public int GetHashCode(FieldInfo obj)
            {
                // The hash combines the name and declaring type with XOR, matching the two parts
                // compared in Equals.
                return obj.Name.GetHashCode() ^ obj.DeclaringType.GetHashCode();
            }
        }

        private class PropertyInfoComparer : IEqualityComparer<PropertyInfo>
        {
            public bool Equals(PropertyInfo x, PropertyInfo y)
            {
                return x.DeclaringType == y.DeclaringType && x.Name == y.Name;
            }
            public int GetHashCode(PropertyInfo obj)
            {
                return obj.Name.GetHashCode() ^ obj.DeclaringType.GetHashCode();
            }
        }

        /// <summary>
        /// A type whose direct base is object needs no walk. Otherwise each level's fields are
        /// merged, which also picks up private fields of base classes that GetFields on the derived
        /// type does not return.
        /// </summary>
        private static FieldInfo[] GetFieldInfosIncludingBaseClasses(Type type, BindingFlags bindingFlags)
        {
            FieldInfo[] fieldInfos = type.GetFields(bindingFlags);

            if (type.BaseType == typeof(object)) return fieldInfos;

            Type t = type;
            IEqualityComparer<FieldInfo> fieldInfoComparer = new FieldInfoComparer();
            HashSet<FieldInfo> fieldInfoSet = new HashSet<FieldInfo>(fieldInfos, fieldInfoComparer);
            while (t != typeof(object) && t != null)
            {
                fieldInfos = t.GetFields(bindingFlags);

                fieldInfoSet.UnionWith(fieldInfos);

                t = t.BaseType;
            }

            return fieldInfoSet.ToArray();
        }

        private static PropertyInfo[] GetPropertyInfosIncludingBaseClasses(Type type, BindingFlags bindingFlags)
        {
            // Properties that take index parameters, such as this[int], are dropped here because
            // they cannot be read or assigned without an index.
            PropertyInfo[] propertyInfos = type.GetProperties(bindingFlags).Where(p => { var indexParameters = p.GetIndexParameters(); return indexParameters == null || indexParameters.Length == 0; }).ToArray();

            if (type.BaseType == typeof(object)) return propertyInfos;

            Type t = type;
            IEqualityComparer<PropertyInfo> propertyInfoComparer = new PropertyInfoComparer();
            HashSet<PropertyInfo> propertyInfoSet = new HashSet<PropertyInfo>(propertyInfos, propertyInfoComparer);
            // Walks from the type itself up to, but not including, object, merging each level's
            // properties through the declaring-type-and-name comparer.
            while (t != typeof(object) && t != null)
            {
                propertyInfos = t.GetProperties(bindingFlags);

                propertyInfoSet.UnionWith(propertyInfos);

                t = t.BaseType;
            }

            return propertyInfoSet.ToArray();
        }
    }
}
