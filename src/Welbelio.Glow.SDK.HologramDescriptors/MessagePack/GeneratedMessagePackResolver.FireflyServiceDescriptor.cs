#pragma warning disable 219
#pragma warning disable 162

namespace MessagePack
{
    using System;
    using System.Buffers;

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
                        internal partial class Firefly
                        {
                            internal sealed partial class SchemaFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.Schema>
                            {

                                /// <summary>
                                /// Rebuilds a Schema from a map, setting only the properties whose
                                /// keys appear. A property whose key is absent keeps whatever the
                                /// parameterless constructor gave it, so partial payloads still
                                /// load.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.Schema Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // A nil in place of the map means the Schema itself was
                                    // written as null. This returns before DepthStep, so no depth
                                    // decrement is owed on this path.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises the reader's nesting depth and fails once it passes
                                    // the limit held in options.Security, which bounds how deep
                                    // nested formatters can recurse. The decrement just before the
                                    // return undoes it.
                                    options.Security.DepthStep(ref reader);
                                    // Nested values are read with formatters from this resolver,
                                    // so whatever resolver the caller put in options decides how
                                    // Services and AppFeatureFlags are decoded.
                                    var formatterResolver = options.Resolver;
                                    // The header gives the number of key/value pairs. The loop
                                    // must consume exactly one key and one value per pair;
                                    // otherwise the reader would stop mid-map or run into whatever
                                    // follows it.
                                    var __ReadCount__ = reader.ReadMapHeader();

                                    // The result is created before any key is read, so a map with
                                    // zero entries yields an empty Schema rather than null.
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.Schema();

                                    // Each iteration handles one pair. Every branch either reads
                                    // the value and continues, or falls through to Skip, so each
                                    // value is consumed exactly once.
                                    for (int __i__ = 0; __i__ < __ReadCount__; ++__i__)
                                    {
                                        // The key is taken as raw UTF-8 bytes rather than a
                                        // string, so matching it below needs no string allocation.
                                        ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Dispatching on length first means a key is only ever
                                        // compared against known keys of the same size. A key of
                                        // any length without a case goes straight to Skip.
                                        switch (stringKey.Length)
                                        {
                                            case 8:
                                                // GetKey packs the key's bytes into one ulong, so an
                                                // eight-byte key is identified with a single integer
                                                // comparison against a constant.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 8315161591619413331UL)
                                                {
                                                    // Assignment overwrites, so if a map repeats this
                                                    // key the last occurrence wins.
                                                    ____result.Services = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor>>(formatterResolver).Deserialize(ref reader, options);
                                                    // The value has already been consumed by the
                                                    // formatter, so continue bypasses the trailing Skip,
                                                    // which would otherwise eat the next key.
                                                    continue;
                                                }
                                                // A key of the right length but different content
                                                // breaks out of the switch to Skip.
                                                break;
                                            case 11:
                                                // For this length the key is compared byte for byte
                                                // with the stored encoded key. Slice(1) drops that
                                                // span's first byte, the string header, because
                                                // stringKey holds only the key's content.
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AppSettings().Slice(1)))
                                                {
                                                    ____result.AppSettings = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 15:
                                                // Same content comparison as the 11-byte case.
                                                // Changing the bytes returned by
                                                // GetSpan_AppFeatureFlags changes both what is
                                                // written and what is matched here.
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AppFeatureFlags().Slice(1)))
                                                {
                                                    // The flags arrive as a dictionary keyed by string,
                                                    // decoded by the resolver's dictionary formatter.
                                                    ____result.AppFeatureFlags = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                        }

                                        // Reached for keys of unknown length and for keys whose
                                        // length matched but whose content did not. The key is
                                        // already consumed, so Skip discards just its value,
                                        // including any nested map or array, which keeps the loop
                                        // aligned on the next key.
                                        reader.Skip();
                                    }

                                    // Pairs with DepthStep so that a parent formatter reading
                                    // sibling values afterwards sees the depth it had before this
                                    // call.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Writes a ServiceDescriptor as a 22-entry map and reads it back from
                            /// a map in any key order. Name and AssemblyFileName go through
                            /// interning formatters held by this instance; the other properties use
                            /// resolver formatters or direct primitive reads and writes.
                            /// </summary>
                            internal sealed class ServiceDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor>
                            {
                                /// <summary>
                                /// Each GetSpan_ method returns one complete encoded key, header
                                /// byte included, so Serialize can copy it verbatim with WriteRaw
                                /// instead of encoding the name on every call. A constant byte
                                /// array returned as ReadOnlySpan&lt;byte&gt; is read straight from
                                /// the assembly's static data, so no array is allocated per call.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_Flags()  => new byte[] { 166, 101, 70, 108, 97, 103, 115 };

                                /// <summary>
                                /// Keys that Deserialize matches with GetKey are checked against
                                /// integer constants rather than these spans. Changing a span's
                                /// bytes therefore also means changing the matching length case and
                                /// constants in Deserialize.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_Name()  => new byte[] { 164, 78, 97, 109, 101 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_HasDefaultModule()  => new byte[] { 176, 72, 97, 115, 68, 101, 102, 97, 117, 108, 116, 77, 111, 100, 117, 108, 101 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_AssemblyFileName()  => new byte[] { 176, 65, 115, 115, 101, 109, 98, 108, 121, 70, 105, 108, 101, 78, 97, 109, 101 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_Modules()  => new byte[] { 167, 77, 111, 100, 117, 108, 101, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_Git()  => new byte[] { 163, 71, 105, 116 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_ServiceGroups()  => new byte[] { 173, 83, 101, 114, 118, 105, 99, 101, 71, 114, 111, 117, 112, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_AppSettings()  => new byte[] { 171, 65, 112, 112, 83, 101, 116, 116, 105, 110, 103, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_Configurations()  => new byte[] { 174, 67, 111, 110, 102, 105, 103, 117, 114, 97, 116, 105, 111, 110, 115 };

                                /// <summary>
                                /// Besides being written, this span's content after Slice(1) is the
                                /// pattern that Deserialize compares 23-byte keys against.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_ConfigurationBlueprints()  => new byte[] { 183, 67, 111, 110, 102, 105, 103, 117, 114, 97, 116, 105, 111, 110, 66, 108, 117, 101, 112, 114, 105, 110, 116, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_Secrets()  => new byte[] { 167, 83, 101, 99, 114, 101, 116, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_ServiceHost()  => new byte[] { 171, 83, 101, 114, 118, 105, 99, 101, 72, 111, 115, 116 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_Containerization()  => new byte[] { 176, 67, 111, 110, 116, 97, 105, 110, 101, 114, 105, 122, 97, 116, 105, 111, 110 };

                                /// <summary>
                                /// Also the comparison pattern for 20-byte keys in Deserialize,
                                /// with its header byte sliced off.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_EnvironmentVariables()  => new byte[] { 180, 69, 110, 118, 105, 114, 111, 110, 109, 101, 110, 116, 86, 97, 114, 105, 97, 98, 108, 101, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_ContainerOptions()  => new byte[] { 176, 67, 111, 110, 116, 97, 105, 110, 101, 114, 79, 112, 116, 105, 111, 110, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_DockerOptions()  => new byte[] { 173, 68, 111, 99, 107, 101, 114, 79, 112, 116, 105, 111, 110, 115 };

                                /// <summary>
                                /// Also the comparison pattern for 17-byte keys in Deserialize.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_KubernetesOptions()  => new byte[] { 177, 75, 117, 98, 101, 114, 110, 101, 116, 101, 115, 79, 112, 116, 105, 111, 110, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_FailurePolicy()  => new byte[] { 173, 70, 97, 105, 108, 117, 114, 101, 80, 111, 108, 105, 99, 121 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_ShutdownPolicy()  => new byte[] { 174, 83, 104, 117, 116, 100, 111, 119, 110, 80, 111, 108, 105, 99, 121 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_UpgradePolicy()  => new byte[] { 173, 85, 112, 103, 114, 97, 100, 101, 80, 111, 108, 105, 99, 121 };

                                /// <summary>
                                /// Used for the 15-byte content comparison in Deserialize as well
                                /// as for writing.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_AppFeatureFlags()  => new byte[] { 175, 65, 112, 112, 70, 101, 97, 116, 117, 114, 101, 70, 108, 97, 103, 115 };

                                /// <summary>
                                /// Last of the 22 key spans; the count of spans written in
                                /// Serialize has to agree with the map header.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_DataSeed()  => new byte[] { 168, 68, 97, 116, 97, 83, 101, 101, 100 };


                                /// <summary>
                                /// Name is written and read through this interning formatter, so
                                /// equal names read from many descriptors can share one string
                                /// instance. It is held per formatter instance rather than taken
                                /// from the resolver.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __NameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// AssemblyFileName gets the same interning treatment, through a
                                /// separate instance.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __AssemblyFileNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// Writes every property, including nulls and defaults, so the
                                /// output has exactly 22 pairs in this fixed order. Readers do not
                                /// depend on that order, because Deserialize dispatches on key
                                /// content.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // A null descriptor becomes a single nil, which Deserialize
                                    // turns back into null before touching the depth counter.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // Nested descriptors, collections and enums are written by
                                    // formatters from this resolver, so options decide their
                                    // encoding.
                                    var formatterResolver = options.Resolver;
                                    // The count must equal the number of key/value pairs written
                                    // below. Adding or removing a property without updating it
                                    // yields a map that a reader misparses, taking a value as the
                                    // next key or stopping before the last pairs.
                                    writer.WriteMapHeader(22);
                                    // WriteRaw copies the bytes unchanged, so each key span must
                                    // already be a valid encoded MessagePack string.
                                    writer.WriteRaw(GetSpan_Flags());
                                    // The flags enum goes through the resolver's formatter for
                                    // ServiceDescriptor.eFlags rather than a direct integer write.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.eFlags>(formatterResolver).Serialize(ref writer, value.Flags, options);
                                    writer.WriteRaw(GetSpan_Name());
                                    // Uses the same interning formatter instance that Deserialize
                                    // reads Name with.
                                    __NameCustomFormatter__.Serialize(ref writer, value.Name, options);
                                    writer.WriteRaw(GetSpan_HasDefaultModule());
                                    // The boolean is written directly with writer.Write, matching
                                    // the ReadBoolean that reads it back.
                                    writer.Write(value.HasDefaultModule);
                                    writer.WriteRaw(GetSpan_AssemblyFileName());
                                    __AssemblyFileNameCustomFormatter__.Serialize(ref writer, value.AssemblyFileName, options);
                                    writer.WriteRaw(GetSpan_Modules());
                                    // Modules is a dictionary of ModuleDescriptor keyed by string.
                                    // Its formatter comes from the resolver, so every
                                    // ModuleDescriptor nests as the value under this one key.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor>>(formatterResolver).Serialize(ref writer, value.Modules, options);
                                    writer.WriteRaw(GetSpan_Git());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.GitInfo>(formatterResolver).Serialize(ref writer, value.Git, options);
                                    writer.WriteRaw(GetSpan_ServiceGroups());
                                    // ServiceGroups is a plain list of strings.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>(formatterResolver).Serialize(ref writer, value.ServiceGroups, options);
                                    writer.WriteRaw(GetSpan_AppSettings());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref writer, value.AppSettings, options);
                                    writer.WriteRaw(GetSpan_Configurations());
                                    // Configurations and ConfigurationBlueprints share one
                                    // dictionary type and are written by the same resolver
                                    // formatter.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>>(formatterResolver).Serialize(ref writer, value.Configurations, options);
                                    writer.WriteRaw(GetSpan_ConfigurationBlueprints());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>>(formatterResolver).Serialize(ref writer, value.ConfigurationBlueprints, options);
                                    writer.WriteRaw(GetSpan_Secrets());
                                    // Secrets and EnvironmentVariables are both string-to-string
                                    // dictionaries.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>(formatterResolver).Serialize(ref writer, value.Secrets, options);
                                    writer.WriteRaw(GetSpan_ServiceHost());
                                    // ServiceHost and Containerization are typed values handed to
                                    // their resolver formatters.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts>(formatterResolver).Serialize(ref writer, value.ServiceHost, options);
                                    writer.WriteRaw(GetSpan_Containerization());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ContainerizationMethods>(formatterResolver).Serialize(ref writer, value.Containerization, options);
                                    writer.WriteRaw(GetSpan_EnvironmentVariables());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>(formatterResolver).Serialize(ref writer, value.EnvironmentVariables, options);
                                    writer.WriteRaw(GetSpan_ContainerOptions());
                                    // The three options descriptors are nested types of
                                    // ServiceDescriptor, each serialized by its own resolver
                                    // formatter.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptor>(formatterResolver).Serialize(ref writer, value.ContainerOptions, options);
                                    writer.WriteRaw(GetSpan_DockerOptions());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptor>(formatterResolver).Serialize(ref writer, value.DockerOptions, options);
                                    writer.WriteRaw(GetSpan_KubernetesOptions());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptor>(formatterResolver).Serialize(ref writer, value.KubernetesOptions, options);
                                    writer.WriteRaw(GetSpan_FailurePolicy());
                                    // FailurePolicy, ShutdownPolicy and UpgradePolicy each go to
                                    // the resolver formatter for their own policy type.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy>(formatterResolver).Serialize(ref writer, value.FailurePolicy, options);
                                    writer.WriteRaw(GetSpan_ShutdownPolicy());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicy>(formatterResolver).Serialize(ref writer, value.ShutdownPolicy, options);
                                    writer.WriteRaw(GetSpan_UpgradePolicy());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicy>(formatterResolver).Serialize(ref writer, value.UpgradePolicy, options);
                                    writer.WriteRaw(GetSpan_AppFeatureFlags());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor>>(formatterResolver).Serialize(ref writer, value.AppFeatureFlags, options);
                                    writer.WriteRaw(GetSpan_DataSeed());
                                    // DataSeed is the last of the 22 pairs. It is a byte array
                                    // written directly with writer.Write, which Deserialize reads
                                    // back with ReadBytes.
                                    writer.Write(value.DataSeed);
                                }

                                /// <summary>
                                /// Rebuilds a descriptor from a map in any key order. Unknown keys
                                /// are skipped, and properties whose keys are absent keep their
                                /// constructor defaults, so payloads with fewer or extra entries
                                /// still load.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // Returning here, before DepthStep, is why the decrement at
                                    // the end is only needed on the map path.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises the nesting depth against the limit in
                                    // options.Security; nested descriptors read below step it
                                    // again through their own formatters.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    // The loop runs once per pair, so a map with 0 entries returns
                                    // a fresh descriptor with every property at its default.
                                    var __ReadCount__ = reader.ReadMapHeader();

                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor();

                                    for (int __i__ = 0; __i__ < __ReadCount__; ++__i__)
                                    {
                                        // The key's raw UTF-8 bytes; each GetKey call below
                                        // consumes bytes from this span, so later calls see only
                                        // what remains.
                                        ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Keys are grouped by byte length: 3, 4, 6, 7, 8, 11, 13,
                                        // 14, 15, 16, 17, 20 and 23. A key whose length has no
                                        // case, for example a 5-byte key, leaves the switch and
                                        // its value is skipped.
                                        switch (stringKey.Length)
                                        {
                                            case 3:
                                                // For keys of up to eight bytes, one GetKey call
                                                // packs the whole key into one ulong, so a single
                                                // integer comparison identifies it.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7629127UL)
                                                {
                                                    ____result.Git = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.GitInfo>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 4:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 1701667150UL)
                                                {
                                                    // Name is read back through the interning formatter
                                                    // it was written with.
                                                    ____result.Name = __NameCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 6:
                                                // The 6-byte case holds only the flags key; its
                                                // value is decoded by the resolver's eFlags
                                                // formatter.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 126887853311589UL)
                                                {
                                                    ____result.Flags = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.eFlags>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 7:
                                                {
                                                    // Two keys share this length, so the packed key is
                                                    // computed once and compared against each constant
                                                    // in turn.
                                                    ulong key_7 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                                    if (key_7 == 32481138822115149UL)
                                                    {
                                                        ____result.Modules = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor>>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    if (key_7 == 32497601381360979UL)
                                                    {
                                                        ____result.Secrets = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                }
                                                // Neither constant matched, so the switch exits and
                                                // the value is skipped.
                                                break;
                                            case 8:
                                                // ReadBytes returns a nullable sequence because the
                                                // entry may be nil. GetArrayFromNullableSequence
                                                // turns that into the byte array type the property
                                                // holds.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7234299785232277828UL)
                                                {
                                                    { var nullable = reader.ReadBytes(); ____result.DataSeed = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(nullable); }
                                                    continue;
                                                }
                                                break;
                                            case 11:
                                                {
                                                    // Keys longer than eight bytes need two GetKey
                                                    // calls, the first covering eight bytes and the
                                                    // second the remaining three. The first chunk is
                                                    // kept in key_11 so each candidate can test it
                                                    // without rereading.
                                                    ulong key_11 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                                    // The && runs the tail GetKey only when the first
                                                    // chunk matches. Because the candidates' first
                                                    // chunks differ, at most one tail read happens
                                                    // across both checks, and the span is never advanced
                                                    // twice.
                                                    if (key_11 == 5216685047988512083UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7631727UL)
                                                    {
                                                        ____result.ServiceHost = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    if (key_11 == 7598826449821265985UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7563118UL)
                                                    {
                                                        ____result.AppSettings = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                }
                                                // A first chunk matching neither candidate, or a
                                                // tail that fails, leaves the value for Skip.
                                                break;
                                            case 13:
                                                {
                                                    // Four keys share this length, and each test
                                                    // compares the first eight bytes before reading the
                                                    // five-byte tail.
                                                    ulong key_13 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                                    if (key_13 == 5144627453950584147UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495807983474UL)
                                                    {
                                                        ____result.ServiceGroups = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    // UpgradePolicy and FailurePolicy test the same tail
                                                    // constant, 521358896239, so only their first-chunk
                                                    // constants tell them apart. Editing either key
                                                    // means checking both constants.
                                                    if (key_13 == 5793146865375998037UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 521358896239UL)
                                                    {
                                                        ____result.UpgradePolicy = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicy>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    if (key_13 == 5793162344337596742UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 521358896239UL)
                                                    {
                                                        ____result.FailurePolicy = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    // DockerOptions is the last 13-byte candidate; a key
                                                    // that fails all four tests breaks out to Skip.
                                                    if (key_13 == 8092812835327012676UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495774034292UL)
                                                    {
                                                        ____result.DockerOptions = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptor>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                }
                                                break;
                                            case 14:
                                                {
                                                    // Two 14-byte keys, told apart by their first chunk
                                                    // and then confirmed by their six-byte tail.
                                                    ulong key_14 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                                    if (key_14 == 7959953343641905235UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 133467877437264UL)
                                                    {
                                                        ____result.ShutdownPolicy = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicy>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    if (key_14 == 8247611994986671939UL && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 126918152778849UL)
                                                    {
                                                        ____result.Configurations = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                }
                                                break;
                                            case 15:
                                                // The 15-byte key is compared by content against the
                                                // stored AppFeatureFlags span with its header byte
                                                // sliced off, the same check SchemaFormatter uses
                                                // for its own copy of this property.
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AppFeatureFlags().Slice(1)))
                                                {
                                                    ____result.AppFeatureFlags = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 16:
                                                {
                                                    // Three 16-byte keys. The first eight bytes select a
                                                    // branch with if and else if, and each branch reads
                                                    // the remaining eight bytes at most once.
                                                    ulong key_16 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                                    if (key_16 == 7308895112555032387UL)
                                                    {
                                                        // Containerization and ContainerOptions share the
                                                        // same first chunk, so the tail is read once into
                                                        // tail_16 and compared against both constants.
                                                        ulong tail_16 = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                                        if (tail_16 == 7957695015159490930UL)
                                                        {
                                                            ____result.Containerization = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ContainerizationMethods>(formatterResolver).Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        if (tail_16 == 8317708060515651442UL)
                                                        {
                                                            ____result.ContainerOptions = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptor>(formatterResolver).Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                    }
                                                    else if (key_16 == 8458154160304644424UL)
                                                    {
                                                        // The other two branches each have a single
                                                        // candidate, so the tail GetKey is compared inline.
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7308345369539998828UL)
                                                        {
                                                            // HasDefaultModule is read straight from the reader
                                                            // as a boolean, mirroring the direct write in
                                                            // Serialize.
                                                            ____result.HasDefaultModule = reader.ReadBoolean();
                                                            continue;
                                                        }
                                                    }
                                                    else if (key_16 == 8749476398067053377UL)
                                                    {
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7308604759629130054UL)
                                                        {
                                                            // AssemblyFileName is read through its own interning
                                                            // formatter.
                                                            ____result.AssemblyFileName = __AssemblyFileNameCustomFormatter__.Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                    }
                                                }
                                                // A first chunk matching none of the three branches,
                                                // or a tail matching no candidate, exits here and
                                                // the value is skipped.
                                                break;
                                            case 17:
                                                // The 17-, 20- and 23-byte cases each have a single
                                                // candidate and compare the whole key by content
                                                // against the stored span minus its header byte, so
                                                // these spans serve both as written keys and as
                                                // match patterns.
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_KubernetesOptions().Slice(1)))
                                                {
                                                    ____result.KubernetesOptions = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptor>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 20:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_EnvironmentVariables().Slice(1)))
                                                {
                                                    ____result.EnvironmentVariables = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, string>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 23:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ConfigurationBlueprints().Slice(1)))
                                                {
                                                    ____result.ConfigurationBlueprints = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                        }

                                        // Unknown or unmatched keys land here. Skip consumes the
                                        // whole value, nested maps and arrays included, so the
                                        // next iteration starts on a key.
                                        reader.Skip();
                                    }

                                    // Undoes DepthStep so the caller continues at its own depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            internal sealed partial class ServiceFailurePolicyFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy>
                            {
                                /// <summary>
                                /// Encoded keys for the seven ServiceFailurePolicy properties, each
                                /// copied verbatim by Serialize.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_RestartDelay()  => new byte[] { 172, 82, 101, 115, 116, 97, 114, 116, 68, 101, 108, 97, 121 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_MaxRestarts()  => new byte[] { 171, 77, 97, 120, 82, 101, 115, 116, 97, 114, 116, 115 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_MaxMemoryUsage()  => new byte[] { 174, 77, 97, 120, 77, 101, 109, 111, 114, 121, 85, 115, 97, 103, 101 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_MaxMemoryUsageSize()  => new byte[] { 178, 77, 97, 120, 77, 101, 109, 111, 114, 121, 85, 115, 97, 103, 101, 83, 105, 122, 101 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_MaxMemoryDuration()  => new byte[] { 177, 77, 97, 120, 77, 101, 109, 111, 114, 121, 68, 117, 114, 97, 116, 105, 111, 110 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_MaxCpuUsage()  => new byte[] { 171, 77, 97, 120, 67, 112, 117, 85, 115, 97, 103, 101 };

                                private static global::System.ReadOnlySpan<byte> GetSpan_MaxCpuDuration()  => new byte[] { 174, 77, 97, 120, 67, 112, 117, 68, 117, 114, 97, 116, 105, 111, 110 };


                                /// <summary>
                                /// Writes a 7-entry map. Most values are primitives written with
                                /// the writer.Write overload chosen by the property's type;
                                /// MaxMemoryUsageSize is the one value that goes through a resolver
                                /// formatter.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // A null policy is written as a single nil rather than an
                                    // empty map.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // Only the MaxMemoryUsageSize string below uses
                                    // formatterResolver.
                                    var formatterResolver = options.Resolver;
                                    // Must equal the seven pairs written below; a new property
                                    // needs its key span, a write here and a larger count.
                                    writer.WriteMapHeader(7);
                                    writer.WriteRaw(GetSpan_RestartDelay());
                                    // The overload is picked from RestartDelay's declared type, so
                                    // changing that type changes the encoding any reader of this
                                    // map receives.
                                    writer.Write(value.RestartDelay);
                                    writer.WriteRaw(GetSpan_MaxRestarts());
                                    writer.Write(value.MaxRestarts);
                                    writer.WriteRaw(GetSpan_MaxMemoryUsage());
                                    writer.Write(value.MaxMemoryUsage);
                                    writer.WriteRaw(GetSpan_MaxMemoryUsageSize());
                                    // The string formatter from the resolver writes
                                    // MaxMemoryUsageSize.
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref writer, value.MaxMemoryUsageSize, options);
                                    writer.WriteRaw(GetSpan_MaxMemoryDuration());
                                    writer.Write(value.MaxMemoryDuration);
                                    writer.WriteRaw(GetSpan_MaxCpuUsage());
                                    writer.Write(value.MaxCpuUsage);
                                    writer.WriteRaw(GetSpan_MaxCpuDuration());
                                    // Last of the seven pairs; nothing follows the map.
                                    writer.Write(value.MaxCpuDuration);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
