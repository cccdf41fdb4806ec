/*
 * Converts the hologram descriptor types to and from MessagePack maps whose keys are property-name
 * strings, with one formatter class per type. Object formatters write nil for a null value.
 * Otherwise they write a map header with a fixed pair count, then each key's prebuilt bytes
 * followed by its value. Reading walks the map pairs, narrows the target property by key length
 * and then by key bytes, and skips any pair it does not recognise. String properties use each
 * formatter's own interning formatters. Nested objects, lists and enums go to whatever formatter
 * the resolver in the options supplies, and enum formatters write a plain integer and cast it back
 * on read.
 */
using MessagePack;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text.Json.Serialization;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 219
#pragma warning disable 168

#pragma warning disable SA1129 // Do not use default value type constructor
#pragma warning disable SA1200 // Using directives should be placed correctly
#pragma warning disable SA1403 // File may only contain a single namespace
#pragma warning disable SA1649 // File name should match first type name

namespace MessagePack
{
    using System;
    using global::MessagePack;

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
                        // custom types
                        /// <summary>
                        /// Custom <see cref="global::MessagePack.Formatters.IMessagePackFormatter{T}"/> for <see cref="global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo"/>.
                        /// </summary>
                        internal sealed partial class FileInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo>
                        {
                            /// <summary>
                            /// Each string property has its own interning formatter. On read it
                            /// hands back interned instances, so equal values repeated across many
                            /// FileInfo objects can share one string instance.
                            /// </summary>
                            readonly global::MessagePack.Formatters.StringInterningFormatter __FilenameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            readonly global::MessagePack.Formatters.StringInterningFormatter __HashCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            readonly global::MessagePack.Formatters.StringInterningFormatter __CacheControlCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                            /// <summary>
                            /// Writes the FileInfo as a six-pair map: each key as raw prebuilt
                            /// bytes, then the value through its own formatter. Deserialize matches
                            /// values by key, so the order of pairs here is not something it
                            /// depends on.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null FileInfo becomes a single nil, which Deserialize turns
                                // back into null through TryReadNil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver is read once and reused for the enum and the list,
                                // which have no dedicated field formatter in this class.
                                IFormatterResolver formatterResolver = options.Resolver;
                                // This count must equal the number of key/value pairs written
                                // below. Adding or removing a property without updating it
                                // produces a map that readers misparse from that point on.
                                writer.WriteMapHeader(6);
                                // WriteRaw copies the span verbatim, so the span must already be a
                                // complete encoded key.
                                writer.WriteRaw(GetSpan_Filename());
                                __FilenameCustomFormatter__.Serialize(ref writer, value.Filename, options);
                                writer.WriteRaw(GetSpan_FileSize());
                                // FileSize is written directly as an integer and read back with
                                // ReadInt64; the writer picks the shortest integer encoding that
                                // holds the value.
                                writer.Write(value.FileSize);
                                writer.WriteRaw(GetSpan_Hash());
                                __HashCustomFormatter__.Serialize(ref writer, value.Hash, options);
                                writer.WriteRaw(GetSpan_Flags());
                                // GetFormatterWithVerify throws if the resolver cannot supply a
                                // formatter for this enum type, so the options passed in must
                                // carry a resolver that knows it.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlags>().Serialize(ref writer, value.Flags, options);
                                writer.WriteRaw(GetSpan_CacheControl());
                                __CacheControlCustomFormatter__.Serialize(ref writer, value.CacheControl, options);
                                writer.WriteRaw(GetSpan_Headers());
                                // Each HeaderKV element of the list is written by whatever
                                // formatter the resolver returns for HeaderKV.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV>>().Serialize(ref writer, value.Headers, options);
                            }

                            /// <summary>
                            /// Builds a FileInfo from a map by reading each key and dispatching on
                            /// it. Properties whose key is absent keep the values the parameterless
                            /// constructor gave them, and if a key appears twice, the later value
                            /// overwrites the earlier one.
                            /// </summary>
                            public global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil where the map should be means the writer had a null
                                // FileInfo.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep raises reader.Depth and throws once it passes the
                                // depth limit in the security options. This bounds how deeply
                                // nested objects can recurse through these formatters.
                                options.Security.DepthStep(ref reader);
                                IFormatterResolver formatterResolver = options.Resolver;
                                // ReadMapHeader throws if the next value is not a map, so a
                                // FileInfo encoded as an array is rejected.
                                var length = reader.ReadMapHeader();
                                // The object is created before any key is read, so a zero-length
                                // map yields a FileInfo that holds only constructor defaults.
                                var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo();

                                // Each pass consumes exactly one key and one value, which leaves
                                // the reader on the next key. Every branch below either
                                // deserializes the value or calls Skip, and none exits the loop
                                // early.
                                for (int i = 0; i < length; i++)
                                {
                                    // ReadStringSpan returns the key's raw bytes without building
                                    // a string, so all matching below is done on bytes.
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    // Switching on byte length first means that only keys with a
                                    // length this type uses reach a comparison. For example, a
                                    // five-byte key falls to default and is skipped without any
                                    // further test.
                                    switch (stringKey.Length)
                                    {
                                        default:
                                            // Skip consumes the whole value, including any nested
                                            // map or array, so unknown keys of any shape are
                                            // tolerated.
                                            reader.Skip();
                                            continue;
                                        case 4:
                                            // Only one property has a four-byte key. GetKey folds
                                            // the key bytes into a ulong, and one inequality test
                                            // rejects any other four-byte key.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1752392008UL)
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            ____result.Hash = __HashCustomFormatter__.Deserialize(ref reader, options);
                                            continue;
                                        case 6:
                                            // This six-byte test uses the same constant that
                                            // HologramServiceDescriptorFormatter uses for its
                                            // Flags property, so both types read that key the same
                                            // way.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 126887853311589UL)
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            // Flags is read through the resolver, matching the
                                            // lookup Serialize uses for the write.
                                            ____result.Flags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlags>().Deserialize(ref reader, options);
                                            continue;
                                        case 7:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 32495402123093320UL)
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            // Headers receives a new list built by the resolver's
                                            // list formatter, replacing whatever Headers held
                                            // after construction.
                                            ____result.Headers = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV>>().Deserialize(ref reader, options);
                                            continue;
                                        case 8:
                                            // Two properties share the eight-byte length, so the
                                            // packed key is computed once and switched on rather
                                            // than being tested twice.
                                            var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            switch (key)
                                            {
                                                case 7308604897068083526UL:
                                                    ____result.Filename = __FilenameCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                case 7312272751894227270UL:
                                                    // ReadInt64 accepts any MessagePack integer that
                                                    // fits in a long, so a size written with a shorter
                                                    // integer encoding still reads back.
                                                    ____result.FileSize = reader.ReadInt64();
                                                    continue;
                                                default:
                                                    // An eight-byte key that matches neither constant is
                                                    // skipped like any other unknown key.
                                                    reader.Skip();
                                                    continue;
                                            }

                                        case 12:
                                            // For this twelve-byte key the bytes are compared
                                            // directly with the prebuilt key. Slice(1) drops the
                                            // span's first byte so the comparison covers only the
                                            // bytes that ReadStringSpan yields.
                                            if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_CacheControl().Slice(1)))
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            ____result.CacheControl = __CacheControlCustomFormatter__.Deserialize(ref reader, options);
                                            continue;
                                    }
                                }

                                // This undoes the DepthStep made on entry, so objects read after
                                // this one start again at the caller's depth.
                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// Each span is both the raw key that Serialize writes and, without its
                            /// first byte, the comparand in Deserialize. Changing one alters both
                            /// the written key and the accepted key, so data written before the
                            /// change would no longer match.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_CacheControl() { return new byte[] { 172, 67, 97, 99, 104, 101, 67, 111, 110, 116, 114, 111, 108 }; }
                            /// <summary>
                            /// The array length is one more than the key length. Each GetSpan
                            /// method in these formatters follows that same layout.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_Headers() { return new byte[] { 167, 72, 101, 97, 100, 101, 114, 115 }; }
                        }

                        /// <summary>
                        /// Custom <see cref="global::MessagePack.Formatters.IMessagePackFormatter{T}"/> for <see cref="global::Welbelio.Glow.SDK.HologramDescriptors.GitInfo"/>.
                        /// </summary>
                        internal sealed class GitInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.GitInfo>
                        {
                            /// <summary>
                            /// All four GitInfo properties are strings with their own interning
                            /// formatters, so neither method of this formatter looks anything up in
                            /// the resolver.
                            /// </summary>
                            readonly global::MessagePack.Formatters.StringInterningFormatter __RepositoryNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            readonly global::MessagePack.Formatters.StringInterningFormatter __OriginCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            readonly global::MessagePack.Formatters.StringInterningFormatter __BranchCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            readonly global::MessagePack.Formatters.StringInterningFormatter __CommitIdCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                            /// <summary>
                            /// Writes a four-pair map. A null GitInfo becomes nil, as in the other
                            /// object formatters.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.GitInfo value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // This count must stay equal to the four pairs written below.
                                writer.WriteMapHeader(4);
                                writer.WriteRaw(GetSpan_RepositoryName());
                                __RepositoryNameCustomFormatter__.Serialize(ref writer, value.RepositoryName, options);
                                writer.WriteRaw(GetSpan_Origin());
                                __OriginCustomFormatter__.Serialize(ref writer, value.Origin, options);
                                writer.WriteRaw(GetSpan_Branch());
                                __BranchCustomFormatter__.Serialize(ref writer, value.Branch, options);
                                writer.WriteRaw(GetSpan_CommitId());
                                __CommitIdCustomFormatter__.Serialize(ref writer, value.CommitId, options);
                            }

                            /// <summary>
                            /// Uses the same map walk as FileInfoFormatter. Properties missing from
                            /// the input keep their constructor values, unknown keys are skipped,
                            /// and a repeated key overwrites the earlier value.
                            /// </summary>
                            public global::Welbelio.Glow.SDK.HologramDescriptors.GitInfo Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the nesting depth, checked against the security limit.
                                // The matching decrement comes just before the return.
                                options.Security.DepthStep(ref reader);
                                var length = reader.ReadMapHeader();
                                var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.GitInfo();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    switch (stringKey.Length)
                                    {
                                        default:
                                            reader.Skip();
                                            continue;
                                        // This fourteen-byte key is compared byte for byte against
                                        // the span with its first byte dropped.
                                        case 14:
                                            if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_RepositoryName().Slice(1)))
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            ____result.RepositoryName = __RepositoryNameCustomFormatter__.Deserialize(ref reader, options);
                                            continue;
                                        case 6:
                                            // Two properties have six-byte keys, so the packed key
                                            // is switched on to choose between Origin and Branch.
                                            var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            switch (key)
                                            {
                                                case 121398985585231UL:
                                                    ____result.Origin = __OriginCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                case 114776262931010UL:
                                                    ____result.Branch = __BranchCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                // A six-byte key that matches neither constant is
                                                // skipped.
                                                default:
                                                    reader.Skip();
                                                    continue;
                                            }

                                        case 8:
                                            // Only one eight-byte key is read here, so any other
                                            // key of that length is skipped.
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 7226435073248948035UL)
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            ____result.CommitId = __CommitIdCustomFormatter__.Deserialize(ref reader, options);
                                            continue;
                                    }
                                }

                                // Restores the depth raised on entry.
                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// These spans are written whole by Serialize. Only the RepositoryName
                            /// span is also used in Deserialize, for its direct byte comparison;
                            /// the shorter keys are matched by packed value.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_RepositoryName() { return new byte[] { 174, 82, 101, 112, 111, 115, 105, 116, 111, 114, 121, 78, 97, 109, 101 }; }
                            private static System.ReadOnlySpan<byte> GetSpan_Origin() { return new byte[] { 166, 79, 114, 105, 103, 105, 110 }; }
                            private static System.ReadOnlySpan<byte> GetSpan_Branch() { return new byte[] { 166, 66, 114, 97, 110, 99, 104 }; }
                            private static System.ReadOnlySpan<byte> GetSpan_CommitId() { return new byte[] { 168, 67, 111, 109, 109, 105, 116, 73, 100 }; }
                        }

                        /// <summary>
                        /// Custom <see cref="global::MessagePack.Formatters.IMessagePackFormatter{T}"/> for <see cref="global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor"/>.
                        /// </summary>
                        internal sealed class HologramServiceDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor>
                        {
                            /// <summary>
                            /// Interning formatters for the two string properties. Flags and Builds
                            /// go through the resolver instead.
                            /// </summary>
                            readonly global::MessagePack.Formatters.StringInterningFormatter __NameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            readonly global::MessagePack.Formatters.StringInterningFormatter __AssemblyFileNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                            /// <summary>
                            /// Writes Flags, Name, AssemblyFileName and Builds as a four-pair map.
                            /// Builds elements are written by whatever formatter the resolver
                            /// supplies for ServiceBuildDescriptor.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                IFormatterResolver formatterResolver = options.Resolver;
                                // This count must stay equal to the four pairs written below.
                                writer.WriteMapHeader(4);
                                writer.WriteRaw(GetSpan_Flags());
                                // The enum is written by the resolver's formatter for
                                // HologramServiceDescriptor.eFlags. The eFlagsFormatter below
                                // writes such a value as an int.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlags>().Serialize(ref writer, value.Flags, options);
                                writer.WriteRaw(GetSpan_Name());
                                __NameCustomFormatter__.Serialize(ref writer, value.Name, options);
                                writer.WriteRaw(GetSpan_AssemblyFileName());
                                __AssemblyFileNameCustomFormatter__.Serialize(ref writer, value.AssemblyFileName, options);
                                writer.WriteRaw(GetSpan_Builds());
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor>>().Serialize(ref writer, value.Builds, options);
                            }

                            /// <summary>
                            /// Reads a descriptor map. Absent keys leave constructor values,
                            /// unknown keys are skipped, and a repeated key overwrites the earlier
                            /// value.
                            /// </summary>
                            public global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Depth rises here and falls before the return, so each nested
                                // build and file object adds its own step against the limit.
                                options.Security.DepthStep(ref reader);
                                IFormatterResolver formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    switch (stringKey.Length)
                                    {
                                        default:
                                            reader.Skip();
                                            continue;
                                        // Flags and Builds both have six-byte keys and are told
                                        // apart by their packed values.
                                        case 6:
                                            var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            switch (key)
                                            {
                                                case 126887853311589UL:
                                                    ____result.Flags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlags>().Deserialize(ref reader, options);
                                                    continue;
                                                case 126875152774466UL:
                                                    // Builds is read by the resolver's list formatter.
                                                    // That formatter reads each element with the
                                                    // resolver's ServiceBuildDescriptor formatter, so
                                                    // each element object takes its own depth step.
                                                    ____result.Builds = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor>>().Deserialize(ref reader, options);
                                                    continue;
                                                default:
                                                    reader.Skip();
                                                    continue;
                                            }

                                        // Name is the only four-byte key this type reads.
                                        case 4:
                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 1701667150UL)
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            ____result.Name = __NameCustomFormatter__.Deserialize(ref reader, options);
                                            continue;
                                        // The sixteen-byte key is compared directly against the
                                        // span with its first byte dropped, so any other
                                        // sixteen-byte key is skipped.
                                        case 16:
                                            if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AssemblyFileName().Slice(1)))
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            ____result.AssemblyFileName = __AssemblyFileNameCustomFormatter__.Deserialize(ref reader, options);
                                            continue;
                                    }
                                }

                                // Restores the depth raised on entry.
                                reader.Depth--;
                                return ____result;
                            }

                            private static System.ReadOnlySpan<byte> GetSpan_Name() { return new byte[] { 164, 78, 97, 109, 101 }; }
                            /// <summary>
                            /// Serialize writes this span as the Flags key, while Deserialize
                            /// matches Flags by a packed six-byte value rather than by this span.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_Flags() { return new byte[] { 166, 101, 70, 108, 97, 103, 115 }; }
                            /// <summary>
                            /// The only span in this formatter that Deserialize also reads, for the
                            /// sixteen-byte comparison.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_AssemblyFileName() { return new byte[] { 176, 65, 115, 115, 101, 109, 98, 108, 121, 70, 105, 108, 101, 78, 97, 109, 101 }; }
                            private static System.ReadOnlySpan<byte> GetSpan_Builds() { return new byte[] { 166, 66, 117, 105, 108, 100, 115 }; }
                        }

                        /// <summary>
                        /// Custom <see cref="global::MessagePack.Formatters.IMessagePackFormatter{T}"/> for <see cref="global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor"/>.
                        /// </summary>
                        internal sealed class ServiceBuildDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor>
                        {
                            /// <summary>
                            /// Interning formatters for the two path strings. Build and Files are
                            /// handed to the resolver.
                            /// </summary>
                            readonly global::MessagePack.Formatters.StringInterningFormatter __AssemblyRootPathCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            readonly global::MessagePack.Formatters.StringInterningFormatter __RelativeAssemblyRootPathCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                            /// <summary>
                            /// Writes Build, Files, AssemblyRootPath and RelativeAssemblyRootPath
                            /// as a four-pair map, or nil for a null descriptor.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                IFormatterResolver formatterResolver = options.Resolver;
                                // This count must stay equal to the four pairs written below.
                                writer.WriteMapHeader(4);
                                writer.WriteRaw(GetSpan_Build());
                                // Build goes to the resolver's formatter for
                                // Firefly.ServiceBuilds. GetFormatterWithVerify throws if the
                                // resolver has none.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds>().Serialize(ref writer, value.Build, options);
                                writer.WriteRaw(GetSpan_Files());
                                // Files is a list of FileInfo, so each element is written by
                                // whatever formatter the resolver supplies for FileInfo.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo>>().Serialize(ref writer, value.Files, options);
                                writer.WriteRaw(GetSpan_AssemblyRootPath());
                                __AssemblyRootPathCustomFormatter__.Serialize(ref writer, value.AssemblyRootPath, options);
                                writer.WriteRaw(GetSpan_RelativeAssemblyRootPath());
                                __RelativeAssemblyRootPathCustomFormatter__.Serialize(ref writer, value.RelativeAssemblyRootPath, options);
                            }

                            /// <summary>
                            /// Reads a build descriptor map. Absent keys keep constructor values,
                            /// unknown keys are skipped, and a repeated key overwrites the earlier
                            /// value.
                            /// </summary>
                            public global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the nesting depth. Each FileInfo read through Files below
                                // steps it once more.
                                options.Security.DepthStep(ref reader);
                                IFormatterResolver formatterResolver = options.Resolver;
                                var length = reader.ReadMapHeader();
                                var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.ServiceBuildDescriptor();

                                for (int i = 0; i < length; i++)
                                {
                                    var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                    switch (stringKey.Length)
                                    {
                                        default:
                                            reader.Skip();
                                            continue;
                                        // Build and Files both have five-byte keys and are told
                                        // apart by their packed values.
                                        case 5:
                                            var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
                                            switch (key)
                                            {
                                                case 431315580226UL:
                                                    ____result.Build = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds>().Deserialize(ref reader, options);
                                                    continue;
                                                case 495622842694UL:
                                                    // Files receives a new list from the resolver's list
                                                    // formatter, replacing whatever the property held
                                                    // after construction.
                                                    ____result.Files = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo>>().Deserialize(ref reader, options);
                                                    continue;
                                                default:
                                                    reader.Skip();
                                                    continue;
                                            }

                                        // AssemblyRootPath is the only sixteen-byte key in this
                                        // type. Its bytes are compared directly, so any other
                                        // sixteen-byte key fails the comparison and is skipped.
                                        case 16:
                                            if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AssemblyRootPath().Slice(1)))
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            ____result.AssemblyRootPath = __AssemblyRootPathCustomFormatter__.Deserialize(ref reader, options);
                                            continue;
                                        // The twenty-four-byte key is likewise compared directly,
                                        // after the span's first byte is dropped.
                                        case 24:
                                            if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_RelativeAssemblyRootPath().Slice(1)))
                                            {
                                                reader.Skip();
                                                continue;
                                            }

                                            ____result.RelativeAssemblyRootPath = __RelativeAssemblyRootPathCustomFormatter__.Deserialize(ref reader, options);
                                            continue;
                                    }
                                }

                                // Restores the depth raised on entry.
                                reader.Depth--;
                                return ____result;
                            }

                            /// <summary>
                            /// Build and Files keys are short enough to match by packed value, so
                            /// Deserialize never reads these two spans; only Serialize writes them.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_Build() { return new byte[] { 165, 66, 117, 105, 108, 100 }; }
                            private static System.ReadOnlySpan<byte> GetSpan_Files() { return new byte[] { 165, 70, 105, 108, 101, 115 }; }
                            /// <summary>
                            /// Both path spans serve Serialize as raw keys and Deserialize as
                            /// comparands once their first byte is dropped.
                            /// </summary>
                            private static System.ReadOnlySpan<byte> GetSpan_AssemblyRootPath() { return new byte[] { 176, 65, 115, 115, 101, 109, 98, 108, 121, 82, 111, 111, 116, 80, 97, 116, 104 }; }
                            private static System.ReadOnlySpan<byte> GetSpan_RelativeAssemblyRootPath() { return new byte[] { 184, 82, 101, 108, 97, 116, 105, 118, 101, 65, 115, 115, 101, 109, 98, 108, 121, 82, 111, 111, 116, 80, 97, 116, 104 }; }
                        }
                        // C# enum types
                        internal class HologramServiceDescriptor
                        {
                            /// <summary>
                            /// This container class holds no state. It only hosts the enum
                            /// formatter nested under it.
                            /// </summary>
                            public HologramServiceDescriptor() { }

                            // C# enum types
                            /// <summary>
                            /// Custom <see cref="global::MessagePack.Formatters.IMessagePackFormatter{T}"/> for <see cref="global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlags"/>.
                            /// </summary>
                            internal sealed class eFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlags>
                            {
                                /// <summary>
                                /// The flags are written as one int. For example, if members with
                                /// values 1 and 4 are both set, 5 is written.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlags value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlags Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // The integer is cast back without checking it against the
                                    // defined members, so bits this build doesn't define survive a
                                    // round trip.
                                    return (global::Welbelio.Glow.SDK.HologramDescriptors.HologramServiceDescriptor.eFlags)reader.ReadInt32();
                                }
                            }

                        }

                        /// <summary>
                        /// Custom <see cref="global::MessagePack.Formatters.IMessagePackFormatter{T}"/> for <see cref="global::Welbelio.Glow.SDK.HologramDescriptors.HologramFlags"/>.
                        /// </summary>
                        internal sealed class HologramFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.HologramFlags>
                        {
                            /// <summary>
                            /// HologramFlags also travels as an int. The writer chooses the
                            /// shortest integer encoding, so a small value takes a single byte.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.HologramFlags value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                writer.Write((int)value);
                            }

                            public global::Welbelio.Glow.SDK.HologramDescriptors.HologramFlags Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // ReadInt32 throws if the stored integer doesn't fit in an int.
                                // Any value that fits is cast to the enum without validation.
                                return (global::Welbelio.Glow.SDK.HologramDescriptors.HologramFlags)reader.ReadInt32();
                            }
                        }

                        /// <summary>
                        /// Custom <see cref="global::MessagePack.Formatters.IMessagePackFormatter{T}"/> for <see cref="global::Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethods"/>.
                        /// </summary>
                        internal sealed class ServiceUpgradeMethodsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethods>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethods value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // This enum is narrowed to a byte on write, and the cast keeps
                                // only the low eight bits of the value.
                                writer.Write((byte)value);
                            }

                            public global::Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethods Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // ReadByte throws if the stored integer falls outside 0 to 255.
                                // The resulting byte is then cast to the enum without checking
                                // that it is defined.
                                return (global::Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethods)reader.ReadByte();
                            }
                        }
                    }

                    /// <summary>
                    /// Custom <see cref="global::MessagePack.Formatters.IMessagePackFormatter{T}"/> for <see cref="global::Welbelio.Glow.SDK.Hologram"/>.
                    /// </summary>
                    internal sealed partial class HologramFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Hologram>
                    {
                        /// <summary>
                        /// Each method returns one prebuilt key entry for the Hologram map. Each
                        /// array is one byte longer than its key, in the same layout as the spans
                        /// the other formatters write with WriteRaw.
                        /// </summary>
                        private static System.ReadOnlySpan<byte> GetSpan_Id() { return new byte[] { 162, 73, 100 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_SchemaVersion() { return new byte[] { 173, 83, 99, 104, 101, 109, 97, 86, 101, 114, 115, 105, 111, 110 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_CompilerVersion() { return new byte[] { 175, 67, 111, 109, 112, 105, 108, 101, 114, 86, 101, 114, 115, 105, 111, 110 }; }
                        /// <summary>
                        /// This Flags span is one byte shorter than the GetSpan_Flags in
                        /// HologramServiceDescriptorFormatter, so the two Flags keys differ in
                        /// their bytes and are not interchangeable.
                        /// </summary>
                        private static System.ReadOnlySpan<byte> GetSpan_Flags() { return new byte[] { 165, 70, 108, 97, 103, 115 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_Description() { return new byte[] { 171, 68, 101, 115, 99, 114, 105, 112, 116, 105, 111, 110 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_CompileTimestamp() { return new byte[] { 176, 67, 111, 109, 112, 105, 108, 101, 84, 105, 109, 101, 115, 116, 97, 109, 112 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_Git() { return new byte[] { 163, 71, 105, 116 }; }
                        /// <summary>
                        /// At twenty-six bytes this is the longest span here. Its key is well past
                        /// eight bytes, the same situation in which the other formatters compare
                        /// key bytes directly instead of matching a packed value.
                        /// </summary>
                        private static System.ReadOnlySpan<byte> GetSpan_SDK_Compatibility_Version() { return new byte[] { 185, 83, 68, 75, 95, 67, 111, 109, 112, 97, 116, 105, 98, 105, 108, 105, 116, 121, 95, 86, 101, 114, 115, 105, 111, 110 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_PGProjectFile() { return new byte[] { 173, 80, 71, 80, 114, 111, 106, 101, 99, 116, 70, 105, 108, 101 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_PGProjectDir() { return new byte[] { 172, 80, 71, 80, 114, 111, 106, 101, 99, 116, 68, 105, 114 }; }
                        /// <summary>
                        /// This holds the same bytes as the GetSpan_Build in
                        /// ServiceBuildDescriptorFormatter, but the two are separate methods, so
                        /// editing one leaves the other key unchanged.
                        /// </summary>
                        private static System.ReadOnlySpan<byte> GetSpan_Build() { return new byte[] { 165, 66, 117, 105, 108, 100 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_BuildMacros() { return new byte[] { 171, 66, 117, 105, 108, 100, 77, 97, 99, 114, 111, 115 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_PrismSchema() { return new byte[] { 171, 80, 114, 105, 115, 109, 83, 99, 104, 101, 109, 97 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_FireflySchema() { return new byte[] { 173, 70, 105, 114, 101, 102, 108, 121, 83, 99, 104, 101, 109, 97 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_Services() { return new byte[] { 168, 83, 101, 114, 118, 105, 99, 101, 115 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_DeploymentId() { return new byte[] { 172, 68, 101, 112, 108, 111, 121, 109, 101, 110, 116, 73, 100 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_DeploymentVersion() { return new byte[] { 177, 68, 101, 112, 108, 111, 121, 109, 101, 110, 116, 86, 101, 114, 115, 105, 111, 110 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_DeploymentTimestamp() { return new byte[] { 179, 68, 101, 112, 108, 111, 121, 109, 101, 110, 116, 84, 105, 109, 101, 115, 116, 97, 109, 112 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_QuantumSpaceId() { return new byte[] { 174, 81, 117, 97, 110, 116, 117, 109, 83, 112, 97, 99, 101, 73, 100 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_QuantumSpaceName() { return new byte[] { 176, 81, 117, 97, 110, 116, 117, 109, 83, 112, 97, 99, 101, 78, 97, 109, 101 }; }
                        /// <summary>
                        /// QuantumSpaceName and QuantumSpaceType spans have equal lengths, so a
                        /// length switch alone cannot tell their keys apart and a byte comparison
                        /// is needed.
                        /// </summary>
                        private static System.ReadOnlySpan<byte> GetSpan_QuantumSpaceType() { return new byte[] { 176, 81, 117, 97, 110, 116, 117, 109, 83, 112, 97, 99, 101, 84, 121, 112, 101 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_EnvironmentName() { return new byte[] { 175, 69, 110, 118, 105, 114, 111, 110, 109, 101, 110, 116, 78, 97, 109, 101 }; }
                        private static System.ReadOnlySpan<byte> GetSpan_QuantumSpaceDataSeed() { return new byte[] { 180, 81, 117, 97, 110, 116, 117, 109, 83, 112, 97, 99, 101, 68, 97, 116, 97, 83, 101, 101, 100 }; }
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
#pragma warning restore SA1129 // Do not use default value type constructor
#pragma warning restore SA1200 // Using directives should be placed correctly
#pragma warning restore SA1403 // File may only contain a single namespace
#pragma warning restore SA1649 // File name should match first type name
