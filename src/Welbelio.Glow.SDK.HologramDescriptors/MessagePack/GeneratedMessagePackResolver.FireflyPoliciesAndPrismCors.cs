/*
 * Converts a set of service policy and descriptor objects to and from MessagePack. The object
 * types are written as maps keyed by property-name strings, and the enum types as plain 32-bit
 * integers. Each object Serialize writes a map header with a fixed entry count, then each key as
 * pre-built raw bytes followed by its value; nullable, string, array and enum values go to
 * whatever formatter the options' resolver returns. Each object Deserialize turns nil into null,
 * otherwise walks the map pair by pair, picks a property first by key byte length and then by key
 * content, and skips keys it does not recognise. Absent keys leave the constructor defaults in
 * place, a repeated key overwrites the earlier value, and the nested partial classes mirror the
 * namespaces of the formatted types.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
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

                        internal partial class Firefly
                        {
                            internal sealed partial class ServiceFailurePolicyFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy>
                            {

                                /// <summary>
                                /// Builds a ServiceFailurePolicy from a string-keyed map. Most key
                                /// lengths here have exactly one candidate, settled by a single
                                /// byte comparison. Lengths 11 and 14 each have two candidates,
                                /// which are told apart by reading the key in numeric chunks.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // A nil token in place of the map yields null after consuming
                                    // only that token, and DepthStep is never called on this path,
                                    // so no depth decrement is owed.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // DepthStep raises reader.Depth and enforces the maximum
                                    // nesting depth from the security options. The decrement just
                                    // before the return undoes it so the caller sees the depth it
                                    // started with.
                                    options.Security.DepthStep(ref reader);
                                    // Cached once because several entries below ask it for
                                    // formatters.
                                    var resolver = options.Resolver;
                                    // The pair count drives the loop: exactly this many key/value
                                    // pairs are consumed, so the reader ends right after the map.
                                    // An empty map (count 0) returns a default-constructed
                                    // instance.
                                    var length = reader.ReadMapHeader();
                                    // Starts from constructor defaults, so a property whose key
                                    // never appears keeps that default rather than failing.
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceFailurePolicy();

                                    // Each iteration must consume exactly one key and one value,
                                    // either by assigning a property or by skipping, or later
                                    // pairs would be read out of step.
                                    for (int i = 0; i < length; i++)
                                    {
                                        // Reads the key's raw UTF-8 bytes without building a
                                        // string. The span is a local value, so the GetKey calls
                                        // below advance only this copy and never the reader.
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Key length is the first filter. For example, a key of 12
                                        // bytes can only be RestartDelay, so one SequenceEqual
                                        // decides it, while lengths not listed go straight to the
                                        // skip branch.
                                        switch (stringKey.Length)
                                        {
                                            default:
                                            // Reached for unknown lengths and for every failed
                                            // content check. The key has already been read, so
                                            // Skip discards just its value, including any nested
                                            // map or array, and keeps the loop aligned on the next
                                            // pair.
                                            FAIL:
                                                reader.Skip();
                                                continue;
                                            case 11:
                                                // GetKey consumes up to 8 bytes from the front of
                                                // the span and returns them as one unsigned number.
                                                // For an 11-byte key this first call takes 8 bytes,
                                                // so the cases below compare the first 8 key bytes.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    default: goto FAIL;
                                                    case 7022364597989957965UL:
                                                        // The second GetKey consumes the remaining 11 - 8 =
                                                        // 3 bytes. A key that shares the first 8 bytes but
                                                        // differs in the last 3 fails here and is skipped.
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 7566450UL) { goto FAIL; }

                                                        // ReadInt32 reads the integer directly, without the
                                                        // resolver. The value must therefore be an integer
                                                        // that fits in Int32, and a nil or non-integer value
                                                        // makes the read throw instead of being skipped.
                                                        ____result.MaxRestarts = reader.ReadInt32();
                                                        continue;
                                                    case 8310677812410868045UL:
                                                        // Same two-step check as above. The last 3 bytes
                                                        // must also match before MaxCpuUsage is assigned.
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 6645601UL) { goto FAIL; }

                                                        ____result.MaxCpuUsage = reader.ReadInt32();
                                                        continue;
                                                }

                                            case 12:
                                                // Slice(1) drops the span's first byte before
                                                // comparing, so only the key bytes returned by
                                                // ReadStringSpan are compared.
                                                if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_RestartDelay().Slice(1))) { goto FAIL; }

                                                ____result.RestartDelay = reader.ReadInt32();
                                                continue;
                                            case 14:
                                                // A 14-byte key is read as 8 bytes and then the
                                                // remaining 6. Two keys share this length, and their
                                                // first chunks differ.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    default: goto FAIL;
                                                    case 8245929724597526861UL:
                                                        // The second chunk covers the last 14 - 8 = 6 bytes.
                                                        // A mismatch sends the pair to the skip branch.
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 111494690985337UL) { goto FAIL; }

                                                        ____result.MaxMemoryUsage = reader.ReadInt32();
                                                        continue;
                                                    case 8450007925882642765UL:
                                                        // Same trailing 6-byte check, here guarding
                                                        // MaxCpuDuration.
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 121424789660018UL) { goto FAIL; }

                                                        ____result.MaxCpuDuration = reader.ReadInt32();
                                                        continue;
                                                }

                                            case 17:
                                                // Only one key has length 17, so a full byte
                                                // comparison replaces the chunked lookup.
                                                if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_MaxMemoryDuration().Slice(1))) { goto FAIL; }

                                                ____result.MaxMemoryDuration = reader.ReadInt32();
                                                continue;
                                            case 18:
                                                // An 18-byte key has one candidate as well, checked
                                                // the same way.
                                                if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_MaxMemoryUsageSize().Slice(1))) { goto FAIL; }

                                                // Unlike the integer fields above, the string goes
                                                // through the resolver's formatter, so a nil value
                                                // decodes to a null string instead of throwing.
                                                ____result.MaxMemoryUsageSize = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                continue;
                                        }
                                    }

                                    // Pairs with DepthStep above. It is reached only when every
                                    // pair was read without an exception.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Writes and reads ServiceShutdownPolicy as a three-entry map whose
                            /// values are all nullable integers.
                            /// </summary>
                            internal sealed class ServiceShutdownPolicyFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicy>
                            {
                                /// <summary>
                                /// Each array holds 1 + n bytes, where n is the key length.
                                /// Serialize writes the whole array raw so the key needs no
                                /// encoding at write time, and Deserialize compares the key bytes
                                /// against the array from index 1 on.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_Timeout() { return new byte[1 + 7] { 167, 84, 105, 109, 101, 111, 117, 116 }; }
                                private static global::System.ReadOnlySpan<byte> GetSpan_HostedServiceTimeout() => new byte[1 + 20] { 180, 72, 111, 115, 116, 101, 100, 83, 101, 114, 118, 105, 99, 101, 84, 105, 109, 101, 111, 117, 116 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_ActionDispatcherTimeout() => new byte[1 + 23] { 183, 65, 99, 116, 105, 111, 110, 68, 105, 115, 112, 97, 116, 99, 104, 101, 114, 84, 105, 109, 101, 111, 117, 116 };

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicy value, MessagePackSerializerOptions options)
                                {
                                    // A null policy is written as a single nil token, which
                                    // Deserialize maps back to null.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    var resolver = options.Resolver;
                                    // The count must equal the number of key/value pairs written
                                    // below, three here. Adding a property means raising it and
                                    // writing one more raw key and value, or readers will misplace
                                    // every later token.
                                    writer.WriteMapHeader(3);
                                    writer.WriteRaw(GetSpan_Timeout());
                                    // The nullable formatter writes nil for a missing value, so
                                    // all three keys are always emitted even when a timeout is
                                    // unset.
                                    resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.Timeout, options);
                                    writer.WriteRaw(GetSpan_HostedServiceTimeout());
                                    resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.HostedServiceTimeout, options);
                                    writer.WriteRaw(GetSpan_ActionDispatcherTimeout());
                                    resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.ActionDispatcherTimeout, options);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicy Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises the nesting depth under the configured limit. The
                                    // decrement before the return balances it.
                                    options.Security.DepthStep(ref reader);
                                    var resolver = options.Resolver;
                                    // Entries may come in any order, since each key is matched by
                                    // content rather than by position.
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceShutdownPolicy();

                                    for (int i = 0; i < length; i++)
                                    {
                                        // The key bytes are copied into a local span, so the
                                        // matching below does not move the reader.
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        switch (stringKey.Length)
                                        {
                                            // Keys whose length matches none of the three names
                                            // are skipped together with their values.
                                            default:
                                            FAIL:
                                                reader.Skip();
                                                continue;
                                            case 7:
                                                // A 7-byte key fits in one GetKey call, so the whole
                                                // key is compared as a single number.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 32780218601924948ul) { goto FAIL; }

                                                // Going through the nullable formatter means a nil
                                                // value sets Timeout to null rather than failing.
                                                ____result.Timeout = resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                                continue;
                                            case 20:
                                                // Lengths 20 and 23 each belong to a single key, so
                                                // a direct byte comparison settles them.
                                                if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_HostedServiceTimeout().Slice(1))) { goto FAIL; }

                                                ____result.HostedServiceTimeout = resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                                continue;
                                            case 23:
                                                if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ActionDispatcherTimeout().Slice(1))) { goto FAIL; }

                                                ____result.ActionDispatcherTimeout = resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                                continue;
                                        }
                                    }

                                    // Restores the depth raised by DepthStep for the caller.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Writes and reads ServiceUpgradePolicy as a three-entry map: an
                            /// upgrade-method enum and two nullable integers.
                            /// </summary>
                            internal sealed class ServiceUpgradePolicyFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicy>
                            {
                                /// <summary>
                                /// Same layout as the other key spans: one leading byte plus the
                                /// key bytes, written raw by Serialize and compared from index 1 by
                                /// Deserialize.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_UpgradeMethod() => new byte[1 + 13] { 173, 85, 112, 103, 114, 97, 100, 101, 77, 101, 116, 104, 111, 100 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_HoldTime() => new byte[1 + 8] { 168, 72, 111, 108, 100, 84, 105, 109, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_BackoffTime() => new byte[1 + 11] { 171, 66, 97, 99, 107, 111, 102, 102, 84, 105, 109, 101 };

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicy value, MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    var resolver = options.Resolver;
                                    // Three pairs follow. This count and the writes below must
                                    // change together.
                                    writer.WriteMapHeader(3);
                                    writer.WriteRaw(GetSpan_UpgradeMethod());
                                    // The enum value is handed to the resolver's
                                    // ServiceUpgradeMethods formatter instead of being written as
                                    // an integer here.
                                    resolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethods>().Serialize(ref writer, value.UpgradeMethod, options);
                                    writer.WriteRaw(GetSpan_HoldTime());
                                    // A null HoldTime is written as nil, so the key is present in
                                    // every encoded policy.
                                    resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.HoldTime, options);
                                    writer.WriteRaw(GetSpan_BackoffTime());
                                    resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.BackoffTime, options);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicy Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    var resolver = options.Resolver;
                                    // The loop below runs once per declared pair. A map with zero
                                    // pairs returns the default instance.
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceUpgradePolicy();

                                    // Every pair is either assigned or skipped, which keeps the
                                    // reader on the next key.
                                    for (int i = 0; i < length; i++)
                                    {
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        switch (stringKey.Length)
                                        {
                                            default:
                                            FAIL:
                                                reader.Skip();
                                                continue;
                                            case 8:
                                                // An 8-byte key is consumed completely by one GetKey
                                                // call, so one numeric comparison is a full match.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 7308613581475180360ul) { goto FAIL; }

                                                ____result.HoldTime = resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                                continue;
                                            case 11:
                                                // Only one key has 11 bytes in this type, so a byte
                                                // comparison replaces the numeric lookup.
                                                if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_BackoffTime().Slice(1))) { goto FAIL; }

                                                ____result.BackoffTime = resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                                continue;
                                            case 13:
                                                // The 13-byte key is matched against the
                                                // UpgradeMethod span without its first byte.
                                                if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_UpgradeMethod().Slice(1))) { goto FAIL; }

                                                // The resolver's enum formatter reads whatever
                                                // encoding its Serialize counterpart wrote.
                                                ____result.UpgradeMethod = resolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.ServiceUpgradeMethods>().Deserialize(ref reader, options);
                                                continue;
                                        }
                                    }

                                    // Balances DepthStep before handing the object back.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Writes ContainerizationMethods as its number, with no map and no nil
                            /// handling, since an enum value cannot be null.
                            /// </summary>
                            internal sealed class ContainerizationMethodsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ContainerizationMethods>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ContainerizationMethods value, MessagePackSerializerOptions options)
                                {
                                    // Only the numeric value goes on the wire. Renaming a member
                                    // leaves encoded data readable, but changing a member's number
                                    // changes what old data means.
                                    writer.Write((int)value);
                                    return;
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ContainerizationMethods Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // Any Int32 is cast through, including numbers that match no
                                    // declared member. A value that is not an integer, or does not
                                    // fit in Int32, makes ReadInt32 throw.
                                    return (global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ContainerizationMethods)reader.ReadInt32();
                                }
                            }

                            /// <summary>
                            /// Numeric enum formatting identical to the one above, for
                            /// ServiceBuilds.
                            /// </summary>
                            internal sealed class ServiceBuildsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds value, MessagePackSerializerOptions options)
                                {
                                    // Written as an Int32-sized integer value.
                                    writer.Write((int)value);
                                    return;
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // The cast does not check that the number names a defined
                                    // member.
                                    return (global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds)reader.ReadInt32();
                                }
                            }

                            /// <summary>
                            /// Numeric enum formatting for ServiceHosts.
                            /// </summary>
                            internal sealed class ServiceHostsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts value, MessagePackSerializerOptions options)
                                {
                                    writer.Write((int)value);
                                    return;
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // An out-of-range number comes back as an unnamed ServiceHosts
                                    // value rather than an error.
                                    return (global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts)reader.ReadInt32();
                                }
                            }

                        }

                        internal partial class Prism
                        {

                            public Prism()
                            {
                            }

                            internal class ModuleDescriptor
                            {

                                public ModuleDescriptor()
                                {
                                }

                                /// <summary>
                                /// Encodes ApiTypeRoutingInfo without any of its content: null
                                /// becomes nil, and any other instance becomes an empty array.
                                /// </summary>
                                internal sealed class ApiTypeRoutingInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo value, MessagePackSerializerOptions options)
                                    {
                                        // Null is kept distinct from an empty instance so that
                                        // Deserialize can return null for it.
                                        if (value == null)
                                        {
                                            writer.WriteNil();
                                            return;
                                        }


                                        // Empty Serialize, Optimize for Performance.
                                        writer.WriteArrayHeader(0);
                                    }

                                    /// <summary>
                                    /// Reads nil as null, and reads any other value as a new
                                    /// default instance.
                                    /// </summary>
                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        if (reader.TryReadNil())
                                        {
                                            return null;
                                        }

                                        // Empty Deserialize, Optimize for Performance, but not allow new version.
                                        reader.Skip();
                                        // Whatever the skipped value held is dropped, so members
                                        // set on the writing side are never restored here.
                                        return new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo();
                                    }
                                }

                                /// <summary>
                                /// Writes eFlags as a single integer. A combination of members
                                /// travels as one number and comes back with the same bits set.
                                /// </summary>
                                internal sealed class eFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.eFlags>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.eFlags value, MessagePackSerializerOptions options)
                                    {
                                        // The cast keeps every bit of the value, not just the bits
                                        // of declared members.
                                        writer.Write((int)value);
                                        return;
                                    }

                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.eFlags Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // No bits are masked or validated on the way in.
                                        return (global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.eFlags)reader.ReadInt32();
                                    }
                                }

                            }

                            internal partial class ServiceDescriptor
                            {

                                public ServiceDescriptor()
                                {
                                }

                                /// <summary>
                                /// Writes and reads CORS_Descriptor as a six-entry map of string
                                /// arrays, a nullable Methods value, a nullable integer and a
                                /// nullable boolean.
                                /// </summary>
                                internal sealed class CORS_DescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor>
                                {
                                    /// <summary>
                                    /// Six key spans, each one leading byte plus the key bytes.
                                    /// They are used raw when writing and from index 1 when
                                    /// matching on read.
                                    /// </summary>
                                    private static global::System.ReadOnlySpan<byte> GetSpan_Origins() => new byte[1 + 7] { 167, 79, 114, 105, 103, 105, 110, 115 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_Methods() => new byte[1 + 7] { 167, 77, 101, 116, 104, 111, 100, 115 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_Headers() => new byte[1 + 7] { 167, 72, 101, 97, 100, 101, 114, 115 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_MaxAge() => new byte[1 + 6] { 166, 77, 97, 120, 65, 103, 101 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_Credentials() => new byte[1 + 11] { 171, 67, 114, 101, 100, 101, 110, 116, 105, 97, 108, 115 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_ExposedHeaders() => new byte[1 + 14] { 174, 69, 120, 112, 111, 115, 101, 100, 72, 101, 97, 100, 101, 114, 115 };

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor value, MessagePackSerializerOptions options)
                                    {
                                        if (value == null)
                                        {
                                            writer.WriteNil();
                                            return;
                                        }

                                        var resolver = options.Resolver;
                                        // Six pairs follow, one per span above, and this count
                                        // must track them.
                                        writer.WriteMapHeader(6);
                                        writer.WriteRaw(GetSpan_Origins());
                                        // Arrays go through the resolver's formatter, so a null
                                        // Origins array is written as nil and reads back as null.
                                        resolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.Origins, options);
                                        writer.WriteRaw(GetSpan_Methods());
                                        // A null Methods is written as nil. A set value is encoded
                                        // by whatever formatter the resolver supplies for Methods.
                                        resolver.GetFormatterWithVerify<global::System.Nullable<global::Welbelio.Glow.SDK.Methods>>().Serialize(ref writer, value.Methods, options);
                                        writer.WriteRaw(GetSpan_Headers());
                                        resolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.Headers, options);
                                        writer.WriteRaw(GetSpan_MaxAge());
                                        resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.MaxAge, options);
                                        writer.WriteRaw(GetSpan_Credentials());
                                        // Credentials has three states: null, true or false. Only
                                        // null is written as nil.
                                        resolver.GetFormatterWithVerify<global::System.Nullable<bool>>().Serialize(ref writer, value.Credentials, options);
                                        writer.WriteRaw(GetSpan_ExposedHeaders());
                                        resolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.ExposedHeaders, options);
                                    }

                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        if (reader.TryReadNil())
                                        {
                                            return null;
                                        }

                                        // Depth is raised once for this map. Nested arrays read
                                        // below are counted by their own formatters.
                                        options.Security.DepthStep(ref reader);
                                        var resolver = options.Resolver;
                                        // The pair count sets how many keys are consumed. Keys may
                                        // appear in any order.
                                        var length = reader.ReadMapHeader();
                                        // Properties not present in the map keep their constructor
                                        // defaults.
                                        var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.CORS_Descriptor();

                                        for (int i = 0; i < length; i++)
                                        {
                                            // The local key span is consumed by GetKey without
                                            // moving the reader.
                                            var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                            switch (stringKey.Length)
                                            {
                                                default:
                                                FAIL:
                                                    reader.Skip();
                                                    continue;
                                                case 6:
                                                    // MaxAge is the only 6-byte key, and one GetKey call
                                                    // consumes all 6 bytes.
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 111494154445133ul) { goto FAIL; }

                                                    ____result.MaxAge = resolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                                    continue;
                                                case 7:
                                                    // Origins, Methods and Headers all have 7 bytes. A
                                                    // single GetKey consumes the whole key, so one
                                                    // number tells the three apart and no trailing check
                                                    // is needed.
                                                    switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                    {
                                                        default: goto FAIL;
                                                        case 32480051978331469UL:
                                                            // A nil value leaves Methods null. Any other value
                                                            // is decoded by the resolver's Methods formatter.
                                                            ____result.Methods = resolver.GetFormatterWithVerify<global::System.Nullable<global::Welbelio.Glow.SDK.Methods>>().Deserialize(ref reader, options);
                                                            continue;
                                                        case 32491021307310671UL:
                                                            // A nil array decodes to null rather than an empty
                                                            // array.
                                                            ____result.Origins = resolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                                            continue;
                                                        case 32495402123093320UL:
                                                            ____result.Headers = resolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                                            continue;
                                                    }

                                                case 11:
                                                    // The only 11-byte key in this type, compared byte
                                                    // for byte.
                                                    if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Credentials().Slice(1))) { goto FAIL; }

                                                    ____result.Credentials = resolver.GetFormatterWithVerify<global::System.Nullable<bool>>().Deserialize(ref reader, options);
                                                    continue;
                                                case 14:
                                                    // The only 14-byte key, ExposedHeaders, is checked
                                                    // the same way.
                                                    if (!global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ExposedHeaders().Slice(1))) { goto FAIL; }

                                                    ____result.ExposedHeaders = resolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                                    continue;
                                            }
                                        }

                                        // Balances DepthStep once all pairs have been read.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }

                                internal sealed partial class RateLimit_DescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor>
                                {
                                    /// <summary>
                                    /// Seven key spans in the usual layout: one leading byte
                                    /// followed by the key bytes, written raw when serializing.
                                    /// </summary>
                                    private static global::System.ReadOnlySpan<byte> GetSpan_PolicyType() => new byte[1 + 10] { 170, 80, 111, 108, 105, 99, 121, 84, 121, 112, 101 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_Window() => new byte[1 + 6] { 166, 87, 105, 110, 100, 111, 119 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_PermitLimit() => new byte[1 + 11] { 171, 80, 101, 114, 109, 105, 116, 76, 105, 109, 105, 116 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_QueueLimit() => new byte[1 + 10] { 170, 81, 117, 101, 117, 101, 76, 105, 109, 105, 116 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_SegmentsPerWindow() => new byte[1 + 17] { 177, 83, 101, 103, 109, 101, 110, 116, 115, 80, 101, 114, 87, 105, 110, 100, 111, 119 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_Mode() => new byte[1 + 4] { 164, 77, 111, 100, 101 };
                                    private static global::System.ReadOnlySpan<byte> GetSpan_PartitionKeySources() => new byte[1 + 19] { 179, 80, 97, 114, 116, 105, 116, 105, 111, 110, 75, 101, 121, 83, 111, 117, 114, 99, 101, 115 };

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor value, MessagePackSerializerOptions options)
                                    {
                                        // A null descriptor becomes a single nil token.
                                        if (value == null)
                                        {
                                            writer.WriteNil();
                                            return;
                                        }

                                        var resolver = options.Resolver;
                                        // Seven pairs follow. The header count and the writes
                                        // below must stay equal.
                                        writer.WriteMapHeader(7);
                                        writer.WriteRaw(GetSpan_PolicyType());
                                        // PolicyType is an enum nested in the descriptor and is
                                        // encoded by the resolver's formatter for it.
                                        resolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor.RateLimitPolicyTypes>().Serialize(ref writer, value.PolicyType, options);
                                        writer.WriteRaw(GetSpan_Window());
                                        // Window, PermitLimit, QueueLimit and SegmentsPerWindow
                                        // are written directly with the writer's Write overload
                                        // for their types, bypassing the resolver.
                                        writer.Write(value.Window);
                                        writer.WriteRaw(GetSpan_PermitLimit());
                                        writer.Write(value.PermitLimit);
                                        writer.WriteRaw(GetSpan_QueueLimit());
                                        writer.Write(value.QueueLimit);
                                        writer.WriteRaw(GetSpan_SegmentsPerWindow());
                                        writer.Write(value.SegmentsPerWindow);
                                        writer.WriteRaw(GetSpan_Mode());
                                        // Mode and PartitionKeySources go through the resolver, so
                                        // their encoding is whatever their registered formatters
                                        // produce.
                                        resolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RateLimitEnforcementModes>().Serialize(ref writer, value.Mode, options);
                                        writer.WriteRaw(GetSpan_PartitionKeySources());
                                        resolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RateLimitPartitionKeySources>().Serialize(ref writer, value.PartitionKeySources, options);
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }
    }
}
