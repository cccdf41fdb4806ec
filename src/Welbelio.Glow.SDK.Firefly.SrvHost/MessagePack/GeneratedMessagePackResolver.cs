/*
 * Serializes and deserializes Configs as a MessagePack map keyed by strings, through a resolver
 * that supplies one formatter per requested type. A call to GetFormatter<T> reads a per-type
 * cache, which asks the helper once; the helper returns a new ConfigsFormatter for Configs and
 * null for every other type. Serialize writes a fixed 17-entry map, copying prebuilt key bytes.
 * Deserialize accepts keys in any order, picks a branch by key length and by eight-byte chunks of
 * the key, and skips keys it does not recognize. Both directions use the same GetSpan_ key
 * methods, so the bytes written and the bytes matched come from one place.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Welbelio.Glow.SDK.Firefly.SrvHost;

#pragma warning disable CS8618
#pragma warning disable CS8600
#pragma warning disable SA1129
#pragma warning disable SA1309

namespace MessagePack {
    using System;
    using MessagePack;

    /// <summary>
    /// The constructor is private, so Instance is the only object; the resolver itself has no
    /// instance state, and every lookup goes through the static caches below.
    /// </summary>
    internal class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver {
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        private GeneratedMessagePackResolver() { }

        /// <summary>
        /// Returns the cached formatter for T, or null when T is not registered. A null result is
        /// how an IFormatterResolver reports that it does not handle a type, so a composite
        /// resolver can move on to its next resolver.
        /// </summary>
        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>() {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// A static generic class gets a separate static constructor run for each distinct T. The
        /// helper lookup and the formatter construction therefore happen at most once per type, and
        /// later GetFormatter&lt;T&gt; calls only read the field.
        /// </summary>
        private static class FormatterCache<T> {
            internal static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> Formatter;

            static FormatterCache() {
                // The helper returns object because it is not generic; the cast below turns that
                // result into the typed formatter for this T.
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                // On a null result the cast is skipped and Formatter keeps its default of null, so
                // unregistered types produce null rather than a cast failure.
                if (f != null) {
                    Formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        private static class GeneratedMessagePackResolverGetFormatterHelper {
            /// <summary>
            /// Maps each supported closed type to a case number for the switch in GetFormatter.
            /// Configs is the only entry, as case 0, and the capacity of 1 matches that single
            /// entry.
            /// </summary>
            private static readonly global::System.Collections.Generic.Dictionary<Type, int> closedTypeLookup = new global::System.Collections.Generic.Dictionary<Type, int>(1) { { typeof(global::Welbelio.Glow.SDK.Firefly.SrvHost.Configs), 0 } };

            /// <summary>
            /// Builds a fresh formatter for a registered type. Any type missing from the
            /// dictionary, or any number without a case, falls through to null.
            /// </summary>
            internal static object GetFormatter(Type t) {
                if (closedTypeLookup.TryGetValue(t, out var closedType)) {
                    switch (closedType) {
                        case 0:
                            return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.Firefly.SrvHost.ConfigsFormatter();
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// These nested classes repeat the namespace path of Configs, so the formatter is reached
        /// as GeneratedMessagePackResolver.Welbelio.Glow.SDK.Firefly.SrvHost.ConfigsFormatter.
        /// Global-qualified names elsewhere keep references to the real Welbelio namespace from
        /// resolving to this nested class.
        /// </summary>
        internal class Welbelio
        {
            internal class Glow
            {
                internal class SDK
                {
                    internal class Firefly
                    {
                        internal class SrvHost
                        {
                            /// <summary>
                            /// Writes and reads Configs as a string-keyed map. Each GetSpan_ method
                            /// returns a key's bytes with one extra leading byte before the key
                            /// text. Serialize copies the whole span with WriteRaw. Deserialize
                            /// slices that byte off, and also any bytes it has already matched,
                            /// before it compares the span with an incoming key.
                            /// </summary>
                            internal sealed class ConfigsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Firefly.SrvHost.Configs>
                            {
                                // ParentPID
                                private static global::System.ReadOnlySpan<byte> GetSpan_ParentPID() { return new byte[]{169, 80, 97, 114, 101, 110, 116, 80, 73, 68}; }

                                // EntityId
                                private static global::System.ReadOnlySpan<byte> GetSpan_EntityId() { return new byte[]{168, 69, 110, 116, 105, 116, 121, 73, 100}; }

                                // EntityAuthKeyId
                                private static global::System.ReadOnlySpan<byte> GetSpan_EntityAuthKeyId() { return new byte[]{175, 69, 110, 116, 105, 116, 121, 65, 117, 116, 104, 75, 101, 121, 73, 100}; }

                                // EntityAuthSignature
                                private static global::System.ReadOnlySpan<byte> GetSpan_EntityAuthSignature() { return new byte[]{179, 69, 110, 116, 105, 116, 121, 65, 117, 116, 104, 83, 105, 103, 110, 97, 116, 117, 114, 101}; }

                                // ServerPublicKey
                                private static global::System.ReadOnlySpan<byte> GetSpan_ServerPublicKey() { return new byte[]{175, 83, 101, 114, 118, 101, 114, 80, 117, 98, 108, 105, 99, 75, 101, 121}; }

                                // ServerPublicKeySalt
                                private static global::System.ReadOnlySpan<byte> GetSpan_ServerPublicKeySalt() { return new byte[]{179, 83, 101, 114, 118, 101, 114, 80, 117, 98, 108, 105, 99, 75, 101, 121, 83, 97, 108, 116}; }

                                // KaleidoscopeConnectionString
                                private static global::System.ReadOnlySpan<byte> GetSpan_KaleidoscopeConnectionString() { return new byte[]{188, 75, 97, 108, 101, 105, 100, 111, 115, 99, 111, 112, 101, 67, 111, 110, 110, 101, 99, 116, 105, 111, 110, 83, 116, 114, 105, 110, 103}; }

                                // ServiceAssemblyDirectory
                                private static global::System.ReadOnlySpan<byte> GetSpan_ServiceAssemblyDirectory() { return new byte[]{184, 83, 101, 114, 118, 105, 99, 101, 65, 115, 115, 101, 109, 98, 108, 121, 68, 105, 114, 101, 99, 116, 111, 114, 121}; }

                                // ServicePersistentDataDir
                                private static global::System.ReadOnlySpan<byte> GetSpan_ServicePersistentDataDir() { return new byte[]{184, 83, 101, 114, 118, 105, 99, 101, 80, 101, 114, 115, 105, 115, 116, 101, 110, 116, 68, 97, 116, 97, 68, 105, 114}; }

                                // IsP2PEnabled
                                private static global::System.ReadOnlySpan<byte> GetSpan_IsP2PEnabled() { return new byte[]{172, 73, 115, 80, 50, 80, 69, 110, 97, 98, 108, 101, 100}; }

                                // IsSelfContained
                                private static global::System.ReadOnlySpan<byte> GetSpan_IsSelfContained() { return new byte[]{175, 73, 115, 83, 101, 108, 102, 67, 111, 110, 116, 97, 105, 110, 101, 100}; }

                                // SyncFiles
                                private static global::System.ReadOnlySpan<byte> GetSpan_SyncFiles() { return new byte[]{169, 83, 121, 110, 99, 70, 105, 108, 101, 115}; }

                                // Hologram
                                private static global::System.ReadOnlySpan<byte> GetSpan_Hologram() { return new byte[]{168, 72, 111, 108, 111, 103, 114, 97, 109}; }

                                // mali.cpu.threshold
                                private static global::System.ReadOnlySpan<byte> GetSpan_MaLi_AnomalyDetector_CPU_Threshold() { return new byte[]{178, 109, 97, 108, 105, 46, 99, 112, 117, 46, 116, 104, 114, 101, 115, 104, 111, 108, 100}; }

                                // mali.cpu.sensitivity
                                private static global::System.ReadOnlySpan<byte> GetSpan_MaLi_AnomalyDetector_CPU_Sensitivity() { return new byte[]{180, 109, 97, 108, 105, 46, 99, 112, 117, 46, 115, 101, 110, 115, 105, 116, 105, 118, 105, 116, 121}; }

                                // mali.mem.threshold
                                private static global::System.ReadOnlySpan<byte> GetSpan_MaLi_AnomalyDetector_Memory_Threshold() { return new byte[]{178, 109, 97, 108, 105, 46, 109, 101, 109, 46, 116, 104, 114, 101, 115, 104, 111, 108, 100}; }

                                // mali.mem.sensitivity
                                private static global::System.ReadOnlySpan<byte> GetSpan_MaLi_AnomalyDetector_Memory_Sensitivity() { return new byte[]{180, 109, 97, 108, 105, 46, 109, 101, 109, 46, 115, 101, 110, 115, 105, 116, 105, 118, 105, 116, 121}; }

                                /// <summary>
                                /// A null value becomes a MessagePack nil. Otherwise all 17
                                /// properties are written as key then value in a fixed order, and
                                /// null property values are written too, not left out.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.Firefly.SrvHost.Configs value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    var formatterResolver = options.Resolver;
                                    // This count must equal the number of key/value pairs written
                                    // below. If a property is added or removed and the count is
                                    // not changed, readers misparse everything that follows the
                                    // map.
                                    writer.WriteMapHeader(17);
                                    // WriteRaw copies the bytes unchanged, so each span must
                                    // already be a complete encoded MessagePack string key.
                                    writer.WriteRaw(GetSpan_ParentPID());
                                    // A non-nullable int is written directly as a MessagePack
                                    // integer, with no resolver lookup.
                                    writer.Write(value.ParentPID);
                                    writer.WriteRaw(GetSpan_EntityId());
                                    // Strings go through the resolver's string formatter, which
                                    // writes nil for a null property, so an unset EntityId is
                                    // still sent under its key.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.EntityId, options);
                                    writer.WriteRaw(GetSpan_EntityAuthKeyId());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.EntityAuthKeyId, options);
                                    writer.WriteRaw(GetSpan_EntityAuthSignature());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.EntityAuthSignature, options);
                                    writer.WriteRaw(GetSpan_ServerPublicKey());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ServerPublicKey, options);
                                    writer.WriteRaw(GetSpan_ServerPublicKeySalt());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ServerPublicKeySalt, options);
                                    writer.WriteRaw(GetSpan_KaleidoscopeConnectionString());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.KaleidoscopeConnectionString, options);
                                    writer.WriteRaw(GetSpan_ServiceAssemblyDirectory());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ServiceAssemblyDirectory, options);
                                    writer.WriteRaw(GetSpan_ServicePersistentDataDir());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ServicePersistentDataDir, options);
                                    writer.WriteRaw(GetSpan_IsP2PEnabled());
                                    // A bool? uses the resolver's formatter so that null can be
                                    // written as nil. IsSelfContained and SyncFiles below are
                                    // plain bool, so they use Write directly.
                                    formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.IsP2PEnabled, options);
                                    writer.WriteRaw(GetSpan_IsSelfContained());
                                    writer.Write(value.IsSelfContained);
                                    writer.WriteRaw(GetSpan_SyncFiles());
                                    writer.Write(value.SyncFiles);
                                    writer.WriteRaw(GetSpan_Hologram());
                                    // The byte array is written with the writer's binary Write
                                    // overload. Deserialize reads it back with ReadBytes.
                                    writer.Write(value.Hologram);
                                    writer.WriteRaw(GetSpan_MaLi_AnomalyDetector_CPU_Threshold());
                                    // The four float? values go through the resolver's formatter
                                    // so that null stays distinguishable from 0. Their wire keys
                                    // are the dotted names in the Key attributes, not the property
                                    // names.
                                    formatterResolver.GetFormatterWithVerify<float?>().Serialize(ref writer, value.MaLi_AnomalyDetector_CPU_Threshold, options);
                                    writer.WriteRaw(GetSpan_MaLi_AnomalyDetector_CPU_Sensitivity());
                                    formatterResolver.GetFormatterWithVerify<float?>().Serialize(ref writer, value.MaLi_AnomalyDetector_CPU_Sensitivity, options);
                                    writer.WriteRaw(GetSpan_MaLi_AnomalyDetector_Memory_Threshold());
                                    formatterResolver.GetFormatterWithVerify<float?>().Serialize(ref writer, value.MaLi_AnomalyDetector_Memory_Threshold, options);
                                    writer.WriteRaw(GetSpan_MaLi_AnomalyDetector_Memory_Sensitivity());
                                    formatterResolver.GetFormatterWithVerify<float?>().Serialize(ref writer, value.MaLi_AnomalyDetector_Memory_Sensitivity, options);
                                }

                                /// <summary>
                                /// A nil input yields null. Otherwise the result starts as a new
                                /// Configs, so any key missing from the input leaves its property
                                /// at the default (0, false or null). If a key appears twice, the
                                /// later value overwrites the earlier one.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.Firefly.SrvHost.Configs Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises the reader's depth and enforces the maximum nesting
                                    // depth in the options' security settings. The matching
                                    // decrement comes just before the return.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    // The map header gives the number of key/value pairs, and the
                                    // loop below handles exactly that many, whether or not the
                                    // keys are known.
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.Firefly.SrvHost.Configs();

                                    for (int i = 0; i < length; i++)
                                    {
                                        // Reads the key's UTF-8 bytes without its string header.
                                        // The value that follows must be consumed exactly once,
                                        // either by a matching case or by reader.Skip.
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Dispatch starts with the key length. Within a length,
                                        // AutomataKeyGen.GetKey packs up to eight bytes into a
                                        // ulong and advances stringKey past the bytes it consumed.
                                        // Later checks therefore see only the rest of the key.
                                        switch (stringKey.Length)
                                        {
                                            // An 8-byte key is consumed completely by one GetKey
                                            // call, so a match on the packed value is a full
                                            // comparison.
                                            case 8:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 7226440617985076805UL:
                                                        ____result.EntityId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 7881706611451653960UL:
                                                        // ReadBytes returns the binary value as a sequence,
                                                        // and the helper converts that sequence into the
                                                        // array stored on the result.
                                                        ____result.Hologram = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                        continue;
                                                }
                                                break;
                                            // For a 9-byte key, GetKey consumes the first 8 bytes
                                            // and leaves 1. The case constant checks the 8-byte
                                            // prefix, and stringKey[0] checks the final byte.
                                            case 9:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 5282850380402811216UL:
                                                        // A wrong final byte breaks out of the inner switch
                                                        // and then out of the length switch, which leads to
                                                        // reader.Skip.
                                                        if (stringKey[0] != (byte)'D') { break; }

                                                        ____result.ParentPID = reader.ReadInt32();
                                                        continue;
                                                    case 7308332046352283987UL:
                                                        if (stringKey[0] != (byte)'s') { break; }

                                                        ____result.SyncFiles = reader.ReadBoolean();
                                                        continue;
                                                }
                                                break;
                                            // There is a single candidate here, so the whole key
                                            // is compared directly. Slice(1) drops the span's
                                            // leading byte: the 13-element array becomes 12 bytes,
                                            // matching this case's length.
                                            case 12:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_IsP2PEnabled().Slice(1))) { break; }

                                                ____result.IsP2PEnabled = formatterResolver.GetFormatterWithVerify<bool?>().Deserialize(ref reader, options);
                                                continue;
                                            // For 15-byte keys GetKey runs twice. The first call
                                            // packs bytes 0–7 and selects a candidate. The second
                                            // packs the remaining 7 bytes and must equal the
                                            // second constant, or the key goes to Skip.
                                            case 15:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 8449167916816166469UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 28228283410376820UL) { break; }

                                                        ____result.EntityAuthKeyId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 8453382280678892883UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 34169846646795362UL) { break; }

                                                        ____result.ServerPublicKey = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 8017364377392083785UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 28259022559868014UL) { break; }

                                                        ____result.IsSelfContained = reader.ReadBoolean();
                                                        continue;
                                                }
                                                break;
                                            // For longer keys, the first 8 bytes select a
                                            // candidate, and the rest of stringKey is compared
                                            // with the stored span sliced at 9, which removes its
                                            // leading byte plus the 8 bytes already matched. For
                                            // example, an 18-byte key leaves 10 bytes, compared
                                            // with elements 9 through 18 of the 19-element array.
                                            case 18:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 8462372750817517933UL:
                                                        if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_MaLi_AnomalyDetector_CPU_Threshold().Slice(9))) { break; }

                                                        ____result.MaLi_AnomalyDetector_CPU_Threshold = formatterResolver.GetFormatterWithVerify<float?>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 7882826768886554989UL:
                                                        if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_MaLi_AnomalyDetector_Memory_Threshold().Slice(9))) { break; }

                                                        ____result.MaLi_AnomalyDetector_Memory_Threshold = formatterResolver.GetFormatterWithVerify<float?>().Deserialize(ref reader, options);
                                                        continue;
                                                }
                                                break;
                                            // These first-chunk constants also appear in the
                                            // 15-byte cases, because those keys share their first
                                            // 8 bytes with these. The outer length switch is what
                                            // keeps them apart.
                                            case 19:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 8449167916816166469UL:
                                                        if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_EntityAuthSignature().Slice(9))) { break; }

                                                        ____result.EntityAuthSignature = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 8453382280678892883UL:
                                                        if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ServerPublicKeySalt().Slice(9))) { break; }

                                                        ____result.ServerPublicKeySalt = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                }
                                                break;
                                            // These constants repeat the 18-byte cases, so the CPU
                                            // and memory keys here are separated from the shorter
                                            // threshold keys only by their length of 20.
                                            case 20:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 8462372750817517933UL:
                                                        if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_MaLi_AnomalyDetector_CPU_Sensitivity().Slice(9))) { break; }

                                                        ____result.MaLi_AnomalyDetector_CPU_Sensitivity = formatterResolver.GetFormatterWithVerify<float?>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 7882826768886554989UL:
                                                        if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_MaLi_AnomalyDetector_Memory_Sensitivity().Slice(9))) { break; }

                                                        ____result.MaLi_AnomalyDetector_Memory_Sensitivity = formatterResolver.GetFormatterWithVerify<float?>().Deserialize(ref reader, options);
                                                        continue;
                                                }
                                                break;
                                            // Same pattern as above: a 24-byte key leaves 16 bytes
                                            // after GetKey, compared with elements 9 through 24 of
                                            // the 25-element span.
                                            case 24:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 4712281889723016531UL:
                                                        if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ServiceAssemblyDirectory().Slice(9))) { break; }

                                                        ____result.ServiceAssemblyDirectory = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 5793145800291935571UL:
                                                        if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ServicePersistentDataDir().Slice(9))) { break; }

                                                        ____result.ServicePersistentDataDir = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                }
                                                break;
                                            // There is a single candidate, so the whole 28-byte
                                            // key is compared with the span minus its leading
                                            // byte.
                                            case 28:
                                                if (!global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_KaleidoscopeConnectionString().Slice(1))) { break; }

                                                ____result.KaleidoscopeConnectionString = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                continue;
                                        }

                                        // Reached for any key that matches nothing, including one
                                        // whose length and first chunk match but whose remaining
                                        // bytes differ, since each break lands here. Skip discards
                                        // that key's value, so unknown keys are tolerated and the
                                        // next iteration stays aligned.
                                        reader.Skip();
                                    }

                                    // Undoes the DepthStep increment, so objects that follow are
                                    // measured from the same depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore CS8618
#pragma warning restore CS8600
