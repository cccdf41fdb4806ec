/*
 * Supplies MessagePack formatters for the hologram and descriptor model. GetFormatter<T> reads a
 * per-type static cache, and the cache's initializer asks a helper that looks the type up in a
 * dictionary of integer keys and then builds the matching formatter in a switch. Types that are
 * not in the table get a null formatter. The nested classes that mirror the model's namespace path
 * hold the formatters built here: HeaderFlags is written as an int, EmbeddedFileInfo as a
 * three-element positional array and PackedHologramHeader as a seven-entry keyed map. The
 * dictionary and the switch must stay in step, because each integer key has to select a formatter
 * for the very type mapped to it.
 */
using System;
using MessagePack;

namespace MessagePack
{
    using System;
    using System.Buffers;
    using MessagePack;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// Single shared resolver; it holds no instance state, since every cache below is static,
        /// so one object serves every caller.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        /// <summary>
        /// No access modifier means private, so Instance is the only way to obtain this resolver.
        /// </summary>
        GeneratedMessagePackResolver()
        {
        }

        /// <summary>
        /// The first call for a given T runs that T's cache initializer, and later calls only read
        /// a static field. A null result tells the caller, such as a composite resolver, that this
        /// resolver has no formatter for T.
        /// </summary>
        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// A generic static class gives each closed T its own Formatter slot. The runtime runs the
        /// static constructor once per T and serializes that run across threads, so no locking is
        /// needed here.
        /// </summary>
        private static class FormatterCache<T>
        {
            /// <summary>
            /// Stays null for any T that has no entry in the lookup table.
            /// </summary>
            internal static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> Formatter;

            /// <summary>
            /// Runs on the first access to Formatter for this T, before the value is returned.
            /// </summary>
            static FormatterCache()
            {
                // The helper takes a System.Type and returns object because it can't switch on a
                // generic T; the result is cast back below.
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                // When the type is unknown, the assignment is skipped and Formatter keeps its
                // default of null.
                if (f != null)
                {
                    // The cast holds only if the switch case for T's key builds a formatter for
                    // exactly T. A mismatched pair would throw InvalidCastException inside the
                    // type initializer, and the caller would see it wrapped in
                    // TypeInitializationException.
                    Formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        /// <summary>
        /// Lookup happens in two steps: an exact Type is mapped to a small integer, then that
        /// integer selects the constructor call in the switch.
        /// </summary>
        private static class GeneratedMessagePackResolverGetFormatterHelper
        {
            /// <summary>
            /// Filled once by the static constructor and afterwards only read through TryGetValue,
            /// so concurrent readers never meet a writer.
            /// </summary>
            static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup;

            static GeneratedMessagePackResolverGetFormatterHelper()
            {
                // Capacity 83 matches the entry count (keys 0 through 82), so filling the table
                // causes no resize. A duplicate Type here would make the collection initializer
                // throw ArgumentException and fail the whole type initializer. Each closed generic
                // is its own key: Dictionary<string, string> is covered, but Dictionary<string,
                // int> is not and would get null.
                lookup = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(83)
                {
                    { typeof(global::System.Nullable<global::Welbelio.Glow.SDK.HttpStatusCode>), 0 },
                    { typeof(global::System.Nullable<global::Welbelio.Glow.SDK.Methods>), 1 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo>), 2 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo>), 3 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor>), 4 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor>), 5 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor>), 6 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>), 7 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor>), 8 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, string>), 9 },
                    { typeof(global::System.Collections.Generic.Dictionary<string, uint>), 10 },
                    { typeof(global::System.Collections.Generic.HashSet<string>), 11 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV>), 12 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter>), 13 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo>), 14 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor>), 15 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor>), 16 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor>), 17 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor>), 18 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor>), 19 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor>), 20 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor>), 21 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>), 22 },
                    { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor>), 23 },
                    { typeof(global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.HeaderFlags), 24 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor.RateLimitPolicyTypes), 25 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlags), 26 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlags), 27 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.eFlags), 28 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlags), 29 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.eFlags), 30 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute.ActionFlags), 31 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema.eFlags), 32 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlags), 33 },
                    { typeof(global::Microsoft.Extensions.Logging.LogLevel), 34 },
                    { typeof(global::Welbelio.Glow.SDK.AppFeatureFlagKinds), 35 },
                    { typeof(global::Welbelio.Glow.SDK.GlowAppScope), 36 },
                    { typeof(global::Welbelio.Glow.SDK.HttpStatusCode), 37 },
                    { typeof(global::Welbelio.Glow.SDK.Methods), 38 },
                    { typeof(global::Welbelio.Glow.SDK.ModelBindingSources), 39 },
                    { typeof(global::Welbelio.Glow.SDK.QuantumSpaceTypes), 40 },
                    { typeof(global::Welbelio.Glow.SDK.RateLimitEnforcementModes), 41 },
                    { typeof(global::Welbelio.Glow.SDK.RateLimitPartitionKeySources), 42 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.HologramFlags), 43 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethods), 44 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ContainerizationMethods), 45 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds), 46 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts), 47 },
                    { typeof(global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo), 48 },
                    { typeof(global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader), 49 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV), 50 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptor), 51 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptor), 52 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptor), 53 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo), 54 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor), 55 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor), 56 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter), 57 },
                    { typeof(global::Welbelio.Glow.SDK.Hologram), 58 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo), 59 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.GitInfo), 60 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor), 61 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor), 62 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor), 63 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor), 64 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry), 65 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor), 66 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor), 67 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.Schema), 68 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor), 69 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy), 70 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicy), 71 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicy), 72 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor), 73 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionSecurityDescriptor), 74 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.DocumentationDescriptor), 75 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor), 76 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResourceNotFoundFallbackPolicy), 77 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCachingPolicy), 78 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy), 79 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute), 80 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema), 81 },
                    { typeof(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor), 82 },
                };
            }

            /// <summary>
            /// Builds a new formatter on every call. Because FormatterCache calls it at most once
            /// per T, each type ends up with one formatter instance held in a static field.
            /// </summary>
            internal static object GetFormatter(Type t)
            {
                int key;
                // An unknown type returns null instead of throwing, which leaves the decision to
                // whichever resolver comes next.
                if (!lookup.TryGetValue(t, out key)) return null;

                // Every key in lookup has a matching case, so the default branch is reached only
                // for a key that has no case.
                switch (key)
                {
                    // NullableFormatter writes nil when there is no value. Otherwise it serializes
                    // the inner value with the formatter that options.Resolver gives for
                    // HttpStatusCode, which is case 37 when this resolver is part of that chain.
                    case 0: return new global::MessagePack.Formatters.NullableFormatter<global::Welbelio.Glow.SDK.HttpStatusCode>();
                    case 1: return new global::MessagePack.Formatters.NullableFormatter<global::Welbelio.Glow.SDK.Methods>();
                    // Cases 2 to 23 use MessagePack's built-in collection formatters, which fetch
                    // element formatters from options.Resolver while serializing. For example, the
                    // values in case 2's dictionary are handled by case 48's
                    // EmbeddedFileInfoFormatter.
                    case 2: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo>();
                    case 3: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo>();
                    case 4: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor>();
                    case 5: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor>();
                    case 6: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor>();
                    case 7: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>();
                    case 8: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor>();
                    case 9: return new global::MessagePack.Formatters.DictionaryFormatter<string, string>();
                    case 10: return new global::MessagePack.Formatters.DictionaryFormatter<string, uint>();
                    // Covers only HashSet<string>; a set of any other element type is not in the
                    // table.
                    case 11: return new global::MessagePack.Formatters.HashSetFormatter<string>();
                    case 12: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV>();
                    case 13: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter>();
                    case 14: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo>();
                    case 15: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor>();
                    case 16: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor>();
                    case 17: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor>();
                    case 18: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor>();
                    case 19: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor>();
                    case 20: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor>();
                    case 21: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor>();
                    case 22: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>();
                    case 23: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor>();
                    // Names from here on start with an unqualified Welbelio. Inside this resolver,
                    // C# binds that name to the nested Welbelio class before it looks at the
                    // global namespace, so these cases build the nested formatters rather than
                    // types in the model's own namespaces.
                    case 24: return new Welbelio.Glow.SDK.Hologram.PackedHologramHeader.HeaderFlagsFormatter();
                    case 25: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor.RateLimitPolicyTypesFormatter();
                    case 26: return new Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlagsFormatter();
                    case 27: return new Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlagsFormatter();
                    case 28: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.eFlagsFormatter();
                    case 29: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlagsFormatter();
                    case 30: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.eFlagsFormatter();
                    case 31: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute.ActionFlagsFormatter();
                    case 32: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema.eFlagsFormatter();
                    case 33: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlagsFormatter();
                    // LogLevel comes from Microsoft.Extensions.Logging, yet it is keyed and built
                    // here the same way as the model's own enums.
                    case 34: return new Microsoft.Extensions.Logging.LogLevelFormatter();
                    case 35: return new Welbelio.Glow.SDK.AppFeatureFlagKindsFormatter();
                    case 36: return new Welbelio.Glow.SDK.GlowAppScopeFormatter();
                    case 37: return new Welbelio.Glow.SDK.HttpStatusCodeFormatter();
                    case 38: return new Welbelio.Glow.SDK.MethodsFormatter();
                    case 39: return new Welbelio.Glow.SDK.ModelBindingSourcesFormatter();
                    case 40: return new Welbelio.Glow.SDK.QuantumSpaceTypesFormatter();
                    case 41: return new Welbelio.Glow.SDK.RateLimitEnforcementModesFormatter();
                    case 42: return new Welbelio.Glow.SDK.RateLimitPartitionKeySourcesFormatter();
                    case 43: return new Welbelio.Glow.SDK.HologramDescriptors.HologramFlagsFormatter();
                    case 44: return new Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethodsFormatter();
                    case 45: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ContainerizationMethodsFormatter();
                    case 46: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuildsFormatter();
                    case 47: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHostsFormatter();
                    case 48: return new Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfoFormatter();
                    // Builds the nested formatter whose Serialize, further down, writes the
                    // seven-entry header map.
                    case 49: return new Welbelio.Glow.SDK.Hologram.PackedHologramHeaderFormatter();
                    case 50: return new Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKVFormatter();
                    case 51: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptorFormatter();
                    case 52: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptorFormatter();
                    case 53: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptorFormatter();
                    case 54: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfoFormatter();
                    case 55: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_DescriptorFormatter();
                    case 56: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_DescriptorFormatter();
                    case 57: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilterFormatter();
                    case 58: return new Welbelio.Glow.SDK.HologramFormatter();
                    case 59: return new Welbelio.Glow.SDK.HologramDescriptors.FileInfoFormatter();
                    case 60: return new Welbelio.Glow.SDK.HologramDescriptors.GitInfoFormatter();
                    case 61: return new Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptorFormatter();
                    case 62: return new Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptorFormatter();
                    case 63: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptorFormatter();
                    case 64: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptorFormatter();
                    case 65: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntryFormatter();
                    case 66: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptorFormatter();
                    case 67: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptorFormatter();
                    case 68: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.SchemaFormatter();
                    case 69: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptorFormatter();
                    case 70: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicyFormatter();
                    case 71: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicyFormatter();
                    case 72: return new Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicyFormatter();
                    case 73: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptorFormatter();
                    case 74: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionSecurityDescriptorFormatter();
                    case 75: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.DocumentationDescriptorFormatter();
                    case 76: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptorFormatter();
                    case 77: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ResourceNotFoundFallbackPolicyFormatter();
                    case 78: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCachingPolicyFormatter();
                    case 79: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicyFormatter();
                    case 80: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRouteFormatter();
                    case 81: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.SchemaFormatter();
                    case 82: return new Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptorFormatter();
                    // Only reachable for a key that is present in lookup but has no case above.
                    default: return null;
                }
            }
        }

        internal partial class Welbelio
        {
            internal partial class Glow
            {
                internal partial class SDK
                {
                    internal partial class Hologram
                    {
                        /// <summary>
                        /// Carries no data of its own; it nests the formatters for
                        /// PackedHologramHeader's member types under the same path as the model
                        /// type.
                        /// </summary>
                        internal class PackedHologramHeader
                        {
                            /// <summary>
                            /// Serializes the HeaderFlags enum as its integer value instead of its
                            /// name.
                            /// </summary>
                            internal sealed class HeaderFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.HeaderFlags>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.HeaderFlags value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // Combined bits go out as one integer. For example, a value
                                    // with bits 1 and 4 set is written as 5.
                                    writer.Write((int)value);
                                }

                                public global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.HeaderFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // The integer is cast back without checking it against the
                                    // defined members, so unknown bits survive a round trip. A
                                    // token that is not an integer, or one that doesn't fit in 32
                                    // bits, makes ReadInt32 throw.
                                    return (global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.HeaderFlags)reader.ReadInt32();
                                }
                            }

                            /// <summary>
                            /// Writes EmbeddedFileInfo as a positional array, not a keyed map, so
                            /// only the order of elements identifies each field.
                            /// </summary>
                            internal sealed class EmbeddedFileInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // The header count must equal the number of values written
                                    // after it. Positions 0, 1 and 2 must also match the indexes
                                    // in Deserialize's switch, or the values would land in the
                                    // wrong fields.
                                    writer.WriteArrayHeader(3);
                                    // Values are written in the fixed order Offset, Size,
                                    // OriginalSize.
                                    writer.Write(value.Offset);
                                    writer.Write(value.Size);
                                    writer.Write(value.OriginalSize);
                                }

                                public global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // A nil can't become this value type, so it throws instead of
                                    // quietly returning a zeroed entry.
                                    if (reader.TryReadNil())
                                    {
                                        throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                                    }

                                    // DepthStep raises reader.Depth and throws once the security
                                    // options' depth limit is passed; the decrement before
                                    // returning balances it.
                                    options.Security.DepthStep(ref reader);
                                    // The length is taken from the data, not assumed to be 3, so
                                    // arrays that are shorter or longer than what Serialize writes
                                    // still load.
                                    var length = reader.ReadArrayHeader();
                                    // These defaults stand in for any missing position. For
                                    // example, the array [100, 50] gives Offset 100, Size 50 and
                                    // OriginalSize 0.
                                    var __Offset__ = default(long);
                                    var __Size__ = default(long);
                                    var __OriginalSize__ = default(long);

                                    // Reads exactly length elements, so the reader ends just past
                                    // the array whatever its size.
                                    for (int i = 0; i < length; i++)
                                    {
                                        // The element's position, not any name, decides which
                                        // field it fills.
                                        switch (i)
                                        {
                                            case 0:
                                                __Offset__ = reader.ReadInt64();
                                                break;
                                            case 1:
                                                __Size__ = reader.ReadInt64();
                                                break;
                                            case 2:
                                                __OriginalSize__ = reader.ReadInt64();
                                                break;
                                            default:
                                                // Elements past index 2 are consumed and dropped. A
                                                // five-element array fills the three fields and
                                                // skips the last two, which keeps the reader aligned
                                                // for whatever follows.
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // The fields are assigned to a zeroed value after the loop, so
                                    // every element has been read before the result is assembled.
                                    var ____result = default(global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo);
                                    ____result.Offset = __Offset__;
                                    ____result.Size = __Size__;
                                    ____result.OriginalSize = __OriginalSize__;
                                    // Undoes the DepthStep made above, so the depth seen by the
                                    // caller is unchanged.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        internal sealed partial class PackedHologramHeaderFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader>
                        {
                            /// <summary>
                            /// Each GetSpan method returns bytes that WriteRaw copies as-is into
                            /// the output as one map key. Each array must therefore be a complete
                            /// MessagePack key by itself, and editing one changes the key that
                            /// readers look for.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_PackedFormatVersion() => new byte[] { 179, 80, 97, 99, 107, 101, 100, 70, 111, 114, 109, 97, 116, 86, 101, 114, 115, 105, 111, 110 };
                            private static System.ReadOnlySpan<byte> GetSpan_PayloadSize() => new byte[] { 171, 80, 97, 121, 108, 111, 97, 100, 83, 105, 122, 101 };
                            private static System.ReadOnlySpan<byte> GetSpan_HologramSizeUnPacked() => new byte[] { 180, 72, 111, 108, 111, 103, 114, 97, 109, 83, 105, 122, 101, 85, 110, 80, 97, 99, 107, 101, 100 };
                            private static System.ReadOnlySpan<byte> GetSpan_Flags() => new byte[] { 165, 70, 108, 97, 103, 115 };
                            private static System.ReadOnlySpan<byte> GetSpan_DeploymentId() => new byte[] { 172, 68, 101, 112, 108, 111, 121, 109, 101, 110, 116, 73, 100 };
                            private static System.ReadOnlySpan<byte> GetSpan_DeploymentVersion() => new byte[] { 177, 68, 101, 112, 108, 111, 121, 109, 101, 110, 116, 86, 101, 114, 115, 105, 111, 110 };
                            /// <summary>
                            /// The same raw-key pattern as above, one method per entry of the
                            /// seven-entry map.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_EmbeddedFiles() => new byte[] { 173, 69, 109, 98, 101, 100, 100, 101, 100, 70, 105, 108, 101, 115 };

                            /// <summary>
                            /// Writes the header as a map whose keys are the raw byte spans above,
                            /// each followed by its value.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null header becomes a single nil token and no map is written.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver from options, not this class directly, supplies the
                                // formatters for Flags and EmbeddedFiles, so a caller's resolver
                                // chain decides which formatters are used.
                                IFormatterResolver formatterResolver = options.Resolver;
                                // The count 7 must equal the key/value pairs written below. If a
                                // pair is added without raising it, a reader would take the extra
                                // pair as the next value in the stream.
                                writer.WriteMapHeader(7);
                                // Scalar members go straight to writer.Write overloads; only Flags
                                // and EmbeddedFiles go through formatters.
                                writer.WriteRaw(GetSpan_PackedFormatVersion()); writer.Write(value.PackedFormatVersion);
                                writer.WriteRaw(GetSpan_PayloadSize()); writer.Write(value.PayloadSize);
                                writer.WriteRaw(GetSpan_HologramSizeUnPacked()); writer.Write(value.HologramSizeUnPacked);
                                // GetFormatterWithVerify throws when the resolver has no
                                // formatter, so a missing registration fails here instead of
                                // surfacing as null. With this resolver in the chain, Flags gets
                                // HeaderFlagsFormatter from case 24 and is written as an int.
                                writer.WriteRaw(GetSpan_Flags()); formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.HeaderFlags>().Serialize(ref writer, value.Flags, options);
                                writer.WriteRaw(GetSpan_DeploymentId()); writer.Write(value.DeploymentId);
                                writer.WriteRaw(GetSpan_DeploymentVersion()); writer.Write(value.DeploymentVersion);
                                // The dictionary is written by case 2's DictionaryFormatter, with
                                // string keys and each value written by EmbeddedFileInfoFormatter
                                // as a three-element array.
                                writer.WriteRaw(GetSpan_EmbeddedFiles()); formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo>>().Serialize(ref writer, value.EmbeddedFiles, options);
                            }
                        }
                    }
                }
            }
        }
    }
}
