#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack
{
    using System;
    using MessagePack;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        internal partial class Welbelio
        {
            internal partial class Glow
            {
                internal partial class SDK
                {
                    internal partial class HologramDescriptors
                    {
                        internal partial class Prism
                        {
                            internal sealed partial class SchemaFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema>
                            {
                                /// <summary>
                                /// Writes DefaultService in Serialize and reads it back in
                                /// Deserialize. On reading, equal DefaultService strings from many
                                /// records can end up as one shared string instance instead of one
                                /// allocation each. The field is readonly and lives as long as this
                                /// formatter instance.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __DefaultServiceCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Does the same for ReverseProxyJson: the same interning instance
                                /// handles both directions, so a JSON payload that repeats across
                                /// schemas need not be held in memory once per copy.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __ReverseProxyJsonCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// Writes a Schema as a six-entry map in a fixed member order. The
                                /// reader matches keys by content, not by position, so this order
                                /// only shapes the bytes and does not constrain readers.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // A null Schema becomes a single nil with no map at all.
                                    // Deserialize turns that back into null through TryReadNil, so
                                    // null round-trips.
                                    if (value == null) { writer.WriteNil(); return; }

                                    // The resolver is read once and reused for every member lookup
                                    // below. GetFormatterWithVerify fails loudly when the resolver
                                    // has no formatter for a type, rather than handing back null
                                    // and failing later mid-write.
                                    var formatterResolver = options.Resolver;
                                    // The count 6 must equal the number of key/value pairs written
                                    // below. If a member is added or removed without changing it,
                                    // a reader would take the next value as a key or stop before
                                    // the last entries, and everything that follows in the stream
                                    // would be misread.
                                    writer.WriteMapHeader(6);
                                    // Each key is copied as ready-encoded bytes, header included,
                                    // so no string encoding happens per call. A key and its value
                                    // must always be written as an adjacent pair.
                                    writer.WriteRaw(GetSpan_Services());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor>>().Serialize(ref writer, value.Services, options);
                                    writer.WriteRaw(GetSpan_UrlRewriteRules());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Serialize(ref writer, value.UrlRewriteRules, options);
                                    writer.WriteRaw(GetSpan_Flags());
                                    // The flags enum goes through the resolver like the
                                    // collections do, so its wire form is whatever formatter that
                                    // resolver returns for Schema.eFlags.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema.eFlags>().Serialize(ref writer, value.Flags, options);
                                    writer.WriteRaw(GetSpan_DefaultService());
                                    // DefaultService is not looked up in the resolver: it always
                                    // uses the interning field. The string-interning behaviour
                                    // therefore does not depend on which resolver the caller
                                    // passes.
                                    __DefaultServiceCustomFormatter__.Serialize(ref writer, value.DefaultService, options);
                                    writer.WriteRaw(GetSpan_ReverseProxyJson());
                                    __ReverseProxyJsonCustomFormatter__.Serialize(ref writer, value.ReverseProxyJson, options);
                                    writer.WriteRaw(GetSpan_DeploymentVersionOverride());
                                    // A nullable ulong keeps "no override" distinct from an
                                    // override of zero when the value is read back.
                                    formatterResolver.GetFormatterWithVerify<global::System.Nullable<ulong>>().Serialize(ref writer, value.DeploymentVersionOverride, options);
                                }

                                /// <summary>
                                /// The span has 26 bytes: one leading byte and then the 25 key
                                /// bytes. Deserialize matches this member in its length-25 case by
                                /// comparing against Slice(1), which drops that leading byte.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_DeploymentVersionOverride() => new byte[]{185, 68, 101, 112, 108, 111, 121, 109, 101, 110, 116, 86, 101, 114, 115, 105, 111, 110, 79, 118, 101, 114, 114, 105, 100, 101 };

                                /// <summary>
                                /// Rebuilds a Schema from a map written by Serialize or by any
                                /// writer that uses the same key strings. Keys may arrive in any
                                /// order, and keys it does not know are tolerated.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // A nil returns null before the depth step, so no depth
                                    // bookkeeping is needed on this path.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // DepthStep raises reader.Depth and throws once the limit in
                                    // options.Security is exceeded. This bounds recursion through
                                    // nested descriptor data, and it must be matched by the
                                    // decrement just before the return.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    // Only the map form is accepted. Data in array form fails here
                                    // instead of being read with members assigned to the wrong
                                    // fields.
                                    var length = reader.ReadMapHeader();
                                    // Any member whose key is absent from the input keeps whatever
                                    // value the parameterless constructor gave it.
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema();

                                    // Each pass must consume exactly one key and one value. Either
                                    // a matched case reads the value and continues, or control
                                    // falls through to Skip. If a key appears twice, the later
                                    // value overwrites the earlier one.
                                    for (int i = 0; i < length; i++)
                                    {
                                        // The key is taken as its raw UTF-8 bytes, without
                                        // allocating a string, so all matching below is done on
                                        // bytes.
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Switching on byte length first narrows each key to at
                                        // most one candidate member here, because every Schema key
                                        // length is distinct.
                                        switch (stringKey.Length)
                                        {
                                            case 6:
                                                // A key of eight bytes or fewer fits entirely in the
                                                // ulong that GetKey returns, so this single integer
                                                // comparison checks the whole key. A different key
                                                // of the same length leaves the switch and is
                                                // skipped.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 126887853311589UL) break;
                                                ____result.Flags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema.eFlags>().Deserialize(ref reader, options);
                                                // The continue bypasses the Skip after the switch.
                                                // Without it, the value just read would be followed
                                                // by skipping the next key, which would shift the
                                                // reader onto a value where a key is expected.
                                                continue;
                                            case 8:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 8315161591619413331UL) break;
                                                ____result.Services = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor>>().Deserialize(ref reader, options);
                                                continue;
                                            case 14:
                                                // Keys longer than eight bytes are compared byte by
                                                // byte against the pre-encoded key span, minus its
                                                // leading byte, which ReadStringSpan has already
                                                // consumed from the input.
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_DefaultService().Slice(1))) break;
                                                ____result.DefaultService = __DefaultServiceCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 15:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_UrlRewriteRules().Slice(1))) break;
                                                ____result.UrlRewriteRules = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Deserialize(ref reader, options);
                                                continue;
                                            case 16:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ReverseProxyJson().Slice(1))) break;
                                                ____result.ReverseProxyJson = __ReverseProxyJsonCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 25:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_DeploymentVersionOverride().Slice(1))) break;
                                                ____result.DeploymentVersionOverride = formatterResolver.GetFormatterWithVerify<global::System.Nullable<ulong>>().Deserialize(ref reader, options);
                                                continue;
                                        }

                                        // Reached for an unknown key or a same-length mismatch.
                                        // The value is skipped whole, including any nested
                                        // structure, so the next pass starts on a key and data
                                        // with extra members still reads.
                                        reader.Skip();
                                    }

                                    // Undoes the DepthStep from the top of the method, so sibling
                                    // objects read after this one are not charged for its nesting.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Handles ServiceDescriptor with the same map-and-key-matching scheme
                            /// as SchemaFormatter, but over 17 members. Three of its string members
                            /// are interned and the rest of its members go through the resolver.
                            /// </summary>
                            internal sealed class ServiceDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor>
                            {
                                /// <summary>
                                /// Name, RateLimit_DefaultPolicy and
                                /// StaticFiles_RateLimit_DefaultPolicy each get an interning
                                /// formatter. The other string members, ReactorAssemblyDirectory
                                /// and CORS_DefaultScheme, use the resolver's plain string
                                /// formatter and are not interned.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __NameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __RateLimit_DefaultPolicyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __StaticFiles_RateLimit_DefaultPolicyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// Writes every member on every call, including null or empty
                                /// collections, so a reader always sees all 17 keys from this
                                /// writer.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null) { writer.WriteNil(); return; }

                                    var formatterResolver = options.Resolver;
                                    // 17 matches the 17 WriteRaw/value pairs that follow. Both
                                    // must change together, or every later entry in the stream is
                                    // misaligned.
                                    writer.WriteMapHeader(17);
                                    // Flags comes first here, whereas Schema starts with Services.
                                    // Because the reader matches keys by content, the order of
                                    // these pairs can be rearranged freely as long as each key
                                    // stays next to its own value.
                                    writer.WriteRaw(GetSpan_Flags());
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlags>().Serialize(ref writer, value.Flags, options);
                                    writer.WriteRaw(GetSpan_Name());
                                    __NameCustomFormatter__.Serialize(ref writer, value.Name, options);
                                    writer.WriteRaw(GetSpan_DynamicRoutingRules());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Serialize(ref writer, value.DynamicRoutingRules, options);
                                    writer.WriteRaw(GetSpan_ServiceTags());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, uint>>().Serialize(ref writer, value.ServiceTags, options);
                                    writer.WriteRaw(GetSpan_Files());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo>>().Serialize(ref writer, value.Files, options);
                                    writer.WriteRaw(GetSpan_RestRoutes());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>>().Serialize(ref writer, value.RestRoutes, options);
                                    writer.WriteRaw(GetSpan_Modules());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor>>().Serialize(ref writer, value.Modules, options);
                                    writer.WriteRaw(GetSpan_ReactorAssemblyDirectory());
                                    // ReactorAssemblyDirectory goes through the resolver's string
                                    // formatter, so repeated values are not shared the way Name
                                    // is.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ReactorAssemblyDirectory, options);
                                    writer.WriteRaw(GetSpan_CORS_Schemes());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor>>().Serialize(ref writer, value.CORS_Schemes, options);
                                    writer.WriteRaw(GetSpan_CORS_DefaultScheme());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CORS_DefaultScheme, options);
                                    writer.WriteRaw(GetSpan_RateLimit_Policies());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor>>().Serialize(ref writer, value.RateLimit_Policies, options);
                                    writer.WriteRaw(GetSpan_RateLimit_DefaultPolicy());
                                    // Both rate-limit default-policy strings use their own
                                    // interning instances, which are separate from each other and
                                    // from Name.
                                    __RateLimit_DefaultPolicyCustomFormatter__.Serialize(ref writer, value.RateLimit_DefaultPolicy, options);
                                    writer.WriteRaw(GetSpan_StaticFiles_RateLimit_DefaultPolicy());
                                    __StaticFiles_RateLimit_DefaultPolicyCustomFormatter__.Serialize(ref writer, value.StaticFiles_RateLimit_DefaultPolicy, options);
                                    writer.WriteRaw(GetSpan_StaticFileContentTypes());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Serialize(ref writer, value.StaticFileContentTypes, options);
                                    writer.WriteRaw(GetSpan_ResourceNotFoundFallbackPolicy());
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResourceNotFoundFallbackPolicy>().Serialize(ref writer, value.ResourceNotFoundFallbackPolicy, options);
                                    writer.WriteRaw(GetSpan_ModuleVersionAppFeatureFlags());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Serialize(ref writer, value.ModuleVersionAppFeatureFlags, options);
                                    writer.WriteRaw(GetSpan_LoggingFilters());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter>>().Serialize(ref writer, value.LoggingFilters, options);
                                }

                                /// <summary>
                                /// Seven bytes: one leading byte, then the six key bytes that
                                /// Deserialize matches in its length-6 case through GetKey.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_Flags() => new byte[]{166, 101, 70, 108, 97, 103, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Name() => new byte[]{164, 78, 97, 109, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_DynamicRoutingRules() => new byte[]{179, 68, 121, 110, 97, 109, 105, 99, 82, 111, 117, 116, 105, 110, 103, 82, 117, 108, 101, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_ServiceTags() => new byte[]{171, 83, 101, 114, 118, 105, 99, 101, 84, 97, 103, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Files() => new byte[]{165, 70, 105, 108, 101, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_RestRoutes() => new byte[]{170, 82, 101, 115, 116, 82, 111, 117, 116, 101, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Modules() => new byte[]{167, 77, 111, 100, 117, 108, 101, 115 };
                                /// <summary>
                                /// The span has 25 bytes, so the key is 24 bytes long and is
                                /// matched in the length-24 case after Slice(1).
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_ReactorAssemblyDirectory() => new byte[]{184, 82, 101, 97, 99, 116, 111, 114, 65, 115, 115, 101, 109, 98, 108, 121, 68, 105, 114, 101, 99, 116, 111, 114, 121 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_CORS_Schemes() => new byte[]{172, 67, 79, 82, 83, 95, 83, 99, 104, 101, 109, 101, 115 };
                                /// <summary>
                                /// The span has 19 bytes, the same as the RateLimit_Policies span
                                /// below it. Both keys are therefore 18 bytes long and share one
                                /// switch case in Deserialize.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_CORS_DefaultScheme() => new byte[]{178, 67, 79, 82, 83, 95, 68, 101, 102, 97, 117, 108, 116, 83, 99, 104, 101, 109, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_RateLimit_Policies() => new byte[]{178, 82, 97, 116, 101, 76, 105, 109, 105, 116, 95, 80, 111, 108, 105, 99, 105, 101, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_RateLimit_DefaultPolicy() => new byte[]{183, 82, 97, 116, 101, 76, 105, 109, 105, 116, 95, 68, 101, 102, 97, 117, 108, 116, 80, 111, 108, 105, 99, 121 };
                                /// <summary>
                                /// The span has 37 bytes but the key has 35, so two bytes come
                                /// before the key text here rather than one. That is why
                                /// Deserialize compares this key against Slice(2).
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_StaticFiles_RateLimit_DefaultPolicy() => new byte[]{217, 35, 83, 116, 97, 116, 105, 99, 70, 105, 108, 101, 115, 95, 82, 97, 116, 101, 76, 105, 109, 105, 116, 95, 68, 101, 102, 97, 117, 108, 116, 80, 111, 108, 105, 99, 121 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_StaticFileContentTypes() => new byte[]{182, 83, 116, 97, 116, 105, 99, 70, 105, 108, 101, 67, 111, 110, 116, 101, 110, 116, 84, 121, 112, 101, 115 };
                                /// <summary>
                                /// The span has 31 bytes: the key is 30 bytes long and is matched
                                /// in the length-30 case.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_ResourceNotFoundFallbackPolicy() => new byte[]{190, 82, 101, 115, 111, 117, 114, 99, 101, 78, 111, 116, 70, 111, 117, 110, 100, 70, 97, 108, 108, 98, 97, 99, 107, 80, 111, 108, 105, 99, 121 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_ModuleVersionAppFeatureFlags() => new byte[]{188, 77, 111, 100, 117, 108, 101, 86, 101, 114, 115, 105, 111, 110, 65, 112, 112, 70, 101, 97, 116, 117, 114, 101, 70, 108, 97, 103, 115 };
                                /// <summary>
                                /// The span has 15 bytes, for a key of 14 bytes. In this formatter,
                                /// length 14 belongs only to LoggingFilters.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_LoggingFilters() => new byte[]{174, 76, 111, 103, 103, 105, 110, 103, 70, 105, 108, 116, 101, 114, 115 };

                                /// <summary>
                                /// Reads a ServiceDescriptor map entry by entry. Unknown keys are
                                /// skipped, and absent keys leave the constructor defaults in
                                /// place.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor();

                                    for (int i = 0; i < length; i++)
                                    {
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // The key lengths here are 4, 5, 6, 7, 10, 11, 12, 14, 18,
                                        // 19, 22, 23, 24, 28, 30 and 35. Only 18 has two members,
                                        // so only that case has to tell two keys apart.
                                        switch (stringKey.Length)
                                        {
                                            case 4:
                                                // Name is four bytes, so the packed ulong from
                                                // GetKey covers the whole key and one comparison
                                                // decides the match.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1701667150UL) break;
                                                ____result.Name = __NameCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 5:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 495622842694UL) break;
                                                ____result.Files = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo>>().Deserialize(ref reader, options);
                                                continue;
                                            case 6:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 126887853311589UL) break;
                                                ____result.Flags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlags>().Deserialize(ref reader, options);
                                                continue;
                                            case 7:
                                                // Modules is seven bytes, still within a single
                                                // ulong, so no byte comparison is needed.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 32481138822115149UL) break;
                                                ____result.Modules = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor>>().Deserialize(ref reader, options);
                                                continue;
                                            case 10:
                                                // RestRoutes is ten bytes, too long for one packed
                                                // ulong. It is compared in full against the span
                                                // after that span's one leading byte.
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_RestRoutes().Slice(1))) break;
                                                ____result.RestRoutes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>>().Deserialize(ref reader, options);
                                                continue;
                                            case 11:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ServiceTags().Slice(1))) break;
                                                ____result.ServiceTags = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, uint>>().Deserialize(ref reader, options);
                                                continue;
                                            case 12:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_CORS_Schemes().Slice(1))) break;
                                                ____result.CORS_Schemes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor>>().Deserialize(ref reader, options);
                                                continue;
                                            case 14:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_LoggingFilters().Slice(1))) break;
                                                ____result.LoggingFilters = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter>>().Deserialize(ref reader, options);
                                                continue;
                                            case 18:
                                                // GetKey returns the first eight bytes packed into a
                                                // ulong and advances stringKey past them. For an
                                                // 18-byte key this leaves 10 bytes, which the checks
                                                // below compare against a 19-byte span sliced by 9:
                                                // one leading byte plus the eight already consumed,
                                                // also leaving 10. The ulong tells the two
                                                // candidates apart, and the byte check confirms the
                                                // rest.
                                                var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                                if (key == 7378378740726910787UL && global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_CORS_DefaultScheme().Slice(9)))
                                                {
                                                    ____result.CORS_DefaultScheme = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                // Tested only when the CORS_DefaultScheme check
                                                // failed. Both conditions must hold, so an 18-byte
                                                // key whose first eight bytes match but whose tail
                                                // differs is still rejected.
                                                if (key == 7596843923284451666UL && global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_RateLimit_Policies().Slice(9)))
                                                {
                                                    ____result.RateLimit_Policies = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor>>().Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                // Neither 18-byte key matched, so the entry falls to
                                                // Skip like any unknown key.
                                                break;
                                            case 19:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_DynamicRoutingRules().Slice(1))) break;
                                                ____result.DynamicRoutingRules = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Deserialize(ref reader, options);
                                                continue;
                                            case 22:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_StaticFileContentTypes().Slice(1))) break;
                                                ____result.StaticFileContentTypes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Deserialize(ref reader, options);
                                                continue;
                                            case 23:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_RateLimit_DefaultPolicy().Slice(1))) break;
                                                ____result.RateLimit_DefaultPolicy = __RateLimit_DefaultPolicyCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 24:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ReactorAssemblyDirectory().Slice(1))) break;
                                                ____result.ReactorAssemblyDirectory = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                continue;
                                            case 28:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ModuleVersionAppFeatureFlags().Slice(1))) break;
                                                ____result.ModuleVersionAppFeatureFlags = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>().Deserialize(ref reader, options);
                                                continue;
                                            case 30:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ResourceNotFoundFallbackPolicy().Slice(1))) break;
                                                ____result.ResourceNotFoundFallbackPolicy = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResourceNotFoundFallbackPolicy>().Deserialize(ref reader, options);
                                                continue;
                                            case 35:
                                                // The two-byte slice matches the two leading bytes
                                                // in the 37-byte span, leaving the 35 key bytes for
                                                // this case.
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_StaticFiles_RateLimit_DefaultPolicy().Slice(2))) break;
                                                ____result.StaticFiles_RateLimit_DefaultPolicy = __StaticFiles_RateLimit_DefaultPolicyCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                        }

                                        // Skipping the whole value keeps the key/value pairing
                                        // intact for the next pass, whatever the type or depth of
                                        // the unmatched value.
                                        reader.Skip();
                                    }

                                    // Pairs with the DepthStep above, so reader.Depth is back to
                                    // its entry value when this formatter returns normally.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// The nesting follows the type path of
                            /// Prism.ActionParameterDescriptor. This keeps the formatter for its
                            /// nested flags enum apart from formatters for same-named members of
                            /// other types.
                            /// </summary>
                            internal class ActionParameterDescriptor
                            {
                                /// <summary>
                                /// Writes ActionParameterFlags as a bare integer instead of a name,
                                /// so only the numeric value reaches the wire.
                                /// </summary>
                                internal sealed class ActionParameterFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlags>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlags value, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        // Casting to int writes the numeric value, so renaming
                                        // enum members keeps stored data readable, but renumbering
                                        // them changes what old data means.
                                        writer.Write((int)value);
                                    }

                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        // The integer is cast straight back to the enum with no
                                        // check against defined members, so any bit combination,
                                        // including undefined ones, comes back unchanged. A stored
                                        // number outside the Int32 range makes ReadInt32 throw
                                        // rather than truncate.
                                        return (global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlags)reader.ReadInt32();
                                    }
                                }
                            }

                            /// <summary>
                            /// The nesting follows the type path of Prism.RestRoute and holds the
                            /// formatter for its ActionFlags enum.
                            /// </summary>
                            internal class RestRoute
                            {
                                /// <summary>
                                /// Handles RestRoute.ActionFlags as a 64-bit integer, unlike the
                                /// two 32-bit enum formatters in this class.
                                /// </summary>
                                internal sealed class ActionFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute.ActionFlags>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute.ActionFlags value, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        // Writing through long lets every value of the enum be
                                        // stored without loss. The write must stay paired with
                                        // ReadInt64 in Deserialize.
                                        writer.Write((long)value);
                                    }

                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute.ActionFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        // Reads the 64-bit value back and casts it with no check
                                        // against defined flags, so unknown bits survive a
                                        // read-then-write cycle.
                                        return (global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute.ActionFlags)reader.ReadInt64();
                                    }
                                }
                            }

                            /// <summary>
                            /// The nesting follows the type path of Prism.Schema and holds the
                            /// formatter for Schema.eFlags.
                            /// </summary>
                            internal class Schema
                            {
                                /// <summary>
                                /// Handles Schema.eFlags as an Int32, the same way
                                /// ActionParameterFlagsFormatter handles its enum.
                                /// </summary>
                                internal sealed class eFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema.eFlags>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema.eFlags value, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        // Only the numeric value is written, so the meaning of
                                        // stored flags depends on the enum's numbering staying the
                                        // same.
                                        writer.Write((int)value);
                                    }

                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema.eFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        // An integer that fits in Int32 is accepted and cast
                                        // whether or not it names defined flags, while a larger
                                        // stored value makes ReadInt32 throw.
                                        return (global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema.eFlags)reader.ReadInt32();
                                    }
                                }
                            }
                        }

                        internal sealed partial class FileInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo>
                        {
                            /// <summary>
                            /// The Filename span and the FileSize span below it both hold nine
                            /// bytes: one leading byte and eight key bytes. The two keys have equal
                            /// length, share their first four bytes and differ from the fifth on.
                            /// </summary>
                            private static global::System.ReadOnlySpan<byte> GetSpan_Filename() => new byte[]{168, 70, 105, 108, 101, 110, 97, 109, 101 };
                            private static global::System.ReadOnlySpan<byte> GetSpan_FileSize() => new byte[]{168, 70, 105, 108, 101, 83, 105, 122, 101 };
                            /// <summary>
                            /// Five bytes: one leading byte and a four-byte key.
                            /// </summary>
                            private static global::System.ReadOnlySpan<byte> GetSpan_Hash() => new byte[]{164, 72, 97, 115, 104 };
                            /// <summary>
                            /// Holds the same bytes as ServiceDescriptorFormatter.GetSpan_Flags.
                            /// Each copy is private to its own formatter class, so each class keeps
                            /// its own.
                            /// </summary>
                            private static global::System.ReadOnlySpan<byte> GetSpan_Flags() => new byte[]{166, 101, 70, 108, 97, 103, 115 };
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 414
#pragma warning restore 612
#pragma warning restore 618
