/*
 * Converts Prism descriptor objects to and from MessagePack maps whose keys are property-name
 * strings. Each Serialize writes a map header with a fixed entry count, then pairs of raw key
 * bytes from a GetSpan_ table and a value. Each map-reading Deserialize reads the header and
 * matches every key first by its byte length, then by its content. Content is checked with
 * AutomataKeyGen chunks or a byte comparison against a GetSpan_ table, and values with
 * unrecognized keys are skipped. Nested, enum and collection members go to formatters from
 * options.Resolver, and several string members go through per-formatter StringInterningFormatter
 * fields.
 */
using MessagePack;
using System;
using System.Buffers;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using System.Runtime.CompilerServices;
using Welbelio.Glow.SDK;

#pragma warning disable SA1312
#pragma warning disable SA1649
#pragma warning disable SA1402
#pragma warning disable SA1403
#pragma warning disable CS1591 // document public APIs
#pragma warning disable SA1629 // Documentation text should end with a period
#pragma warning disable CS9107

#pragma warning restore SA1403
#pragma warning restore SA1402
#pragma warning restore SA1649
#pragma warning restore SA1312
#pragma warning restore CS1591 // document public APIs
#pragma warning restore SA1629 // Documentation text should end with a period
#pragma warning restore CS9107

namespace MessagePack
{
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
                            internal partial class ServiceDescriptor
                            {

                                internal sealed partial class RateLimit_DescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor>
                                {

                                    /// <summary>
                                    /// Returns null for a nil token; otherwise builds a new
                                    /// RateLimit_Descriptor and fills only the members whose keys
                                    /// appear, so absent keys keep the constructor's values.
                                    /// </summary>
                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        // TryReadNil consumes the nil token only when one is
                                        // present, so the map header read below still sees the
                                        // map.
                                        if (reader.TryReadNil())
                                        {
                                            return null;
                                        }

                                        // DepthStep raises the reader's nesting depth and enforces
                                        // the maximum set in options.Security; the reader.Depth
                                        // decrement before the return undoes it.
                                        options.Security.DepthStep(ref reader);
                                        // Cached once so every resolver-based member read in the
                                        // loop uses the same resolver.
                                        var formatterResolver = options.Resolver;
                                        // The header gives the number of key/value pairs, and the
                                        // loop runs exactly that many times; an empty map (0)
                                        // returns the freshly constructed instance unchanged.
                                        var length = reader.ReadMapHeader();
                                        var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor();

                                        // Each pass must consume exactly one key and one value,
                                        // either in a matching branch that ends in continue or
                                        // through reader.Skip below; otherwise the following key
                                        // would be read from the middle of a value.
                                        for (int i = 0; i < length; i++)
                                        {
                                            // The returned span holds only the key's bytes, and
                                            // the switch and comparisons below work on it.
                                            ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                            // Dispatching on length first means a key is only
                                            // compared with candidates of the same size; each case
                                            // still checks the content, so length alone never
                                            // selects a member.
                                            switch (stringKey.Length)
                                            {
                                                case 4:
                                                    // GetKey packs up to eight bytes of the span into a
                                                    // ulong and advances the span past them, so this
                                                    // four-byte key is settled by one call and one
                                                    // comparison.
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 1701080909UL)
                                                    {
                                                        // A matched key's value is read with the resolver's
                                                        // enum formatter; continue skips the reader.Skip
                                                        // call at the bottom of the loop.
                                                        ____result.Mode = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RateLimitEnforcementModes>().Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    // On a mismatch, break leads to reader.Skip, so the
                                                    // value of an unrecognized key of this length is
                                                    // discarded.
                                                    break;
                                                case 6:
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 131320310032727UL)
                                                    {
                                                        // ReadInt32 reads an integer token into Int32; a
                                                        // stored value of another type or one outside the
                                                        // Int32 range fails inside the reader rather than
                                                        // being truncated.
                                                        ____result.Window = reader.ReadInt32();
                                                        continue;
                                                    }
                                                    break;
                                                case 10:
                                                    {
                                                        // A 10-byte key takes two chunks. This first call
                                                        // consumes 8 bytes and leaves 2 in stringKey, and
                                                        // the chunk value picks which of the two candidate
                                                        // keys to confirm.
                                                        var hash = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                                        if (hash == 7883916621333755217UL)
                                                        {
                                                            // Because the first call advanced the span, this
                                                            // call sees only the last two bytes. Both chunks
                                                            // must match: for example, a key that agrees in its
                                                            // first 8 bytes but differs in its last 2 falls
                                                            // through to Skip.
                                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 29801UL)
                                                            {
                                                                ____result.QueueLimit = reader.ReadInt32();
                                                                continue;
                                                            }
                                                        }
                                                        else if (hash == 8742746244510412624UL)
                                                        {
                                                            // Same two-chunk confirmation for the second 10-byte
                                                            // candidate; it runs only when the first chunk
                                                            // selected it.
                                                            if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 25968UL)
                                                            {
                                                                ____result.PolicyType = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor.RateLimitPolicyTypes>().Deserialize(ref reader, options);
                                                                continue;
                                                            }
                                                        }
                                                    }
                                                    // Reached when neither 10-byte candidate fully
                                                    // matched, so the value is skipped.
                                                    break;
                                                case 11:
                                                    // This key is matched by comparing its bytes with a
                                                    // stored table. Slice(1) drops the table's leading
                                                    // byte so the comparison covers exactly the bytes
                                                    // ReadStringSpan returned.
                                                    if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_PermitLimit().Slice(1)))
                                                    {
                                                        ____result.PermitLimit = reader.ReadInt32();
                                                        continue;
                                                    }
                                                    break;
                                                case 17:
                                                    // Same sliced-table comparison for a 17-byte key; a
                                                    // key of that length with different bytes is
                                                    // skipped.
                                                    if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_SegmentsPerWindow().Slice(1)))
                                                    {
                                                        ____result.SegmentsPerWindow = reader.ReadInt32();
                                                        continue;
                                                    }
                                                    break;
                                                case 19:
                                                    // Matches the 19-byte key and reads its value with
                                                    // the resolver's formatter for
                                                    // RateLimitPartitionKeySources.
                                                    if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_PartitionKeySources().Slice(1)))
                                                    {
                                                        ____result.PartitionKeySources = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RateLimitPartitionKeySources>().Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    break;
                                            }

                                            // Reached only when no branch matched. Skip consumes
                                            // the entire value, nested maps and arrays included,
                                            // so the next pass starts on a key; unknown keys are
                                            // ignored instead of raising an error.
                                            reader.Skip();
                                        }

                                        // Balances the DepthStep above, so callers see the depth
                                        // they started with.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }

                                /// <summary>
                                /// Handles LoggingFilter as a value type. Serialize always writes
                                /// both members, and Deserialize starts from default(...) and
                                /// rejects nil instead of returning null.
                                /// </summary>
                                internal sealed class LoggingFilterFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter>
                                {


                                    /// <summary>
                                    /// WriteRaw copies these bytes into the output unchanged, so
                                    /// the table must already hold the complete encoded key. A new
                                    /// array is built on each call.
                                    /// </summary>
                                    private ReadOnlySpan<byte> GetSpan_Filter() => new byte[7] { 166, 70, 105, 108, 116, 101, 114 };

                                    /// <summary>
                                    /// Raw key table for the LogLevel entry, used only by
                                    /// Serialize; Deserialize recognizes this key by length and
                                    /// chunk value instead.
                                    /// </summary>
                                    private ReadOnlySpan<byte> GetSpan_LogLevel() => new byte[9] { 168, 76, 111, 103, 76, 101, 118, 101, 108 };

                                    /// <summary>
                                    /// There is no null branch: the map always has two entries, and
                                    /// a null Filter string is left to the resolver's string
                                    /// formatter.
                                    /// </summary>
                                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter value, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        var formatterResolver = options.Resolver;
                                        // The count 2 must equal the number of key/value pairs
                                        // written below; adding or removing a member without
                                        // changing it produces a map that readers mis-parse.
                                        writer.WriteMapHeader(2);
                                        writer.WriteRaw(GetSpan_Filter());
                                        // Filter uses the resolver's plain string formatter, not a
                                        // StringInterningFormatter as the string members of other
                                        // formatters here do.
                                        formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Filter, options);
                                        writer.WriteRaw(GetSpan_LogLevel());
                                        // LogLevel is written by whatever formatter the resolver
                                        // supplies for the Microsoft.Extensions.Logging enum.
                                        formatterResolver.GetFormatterWithVerify<global::Microsoft.Extensions.Logging.LogLevel>().Serialize(ref writer, value.LogLevel, options);
                                    }

                                    /// <summary>
                                    /// A nil token has no LoggingFilter value to map to, so it
                                    /// throws instead of returning a default.
                                    /// </summary>
                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        if (reader.TryReadNil()) throw new global::System.InvalidOperationException("typecode is null, struct not supported");

                                        options.Security.DepthStep(ref reader);
                                        var formatterResolver = options.Resolver;
                                        var length = reader.ReadMapHeader();
                                        // Members whose keys are missing keep their default
                                        // values: a null Filter and the enum's zero value for
                                        // LogLevel.
                                        var ____result = default(global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.LoggingFilter);

                                        for (int i = 0; i < length; i++)
                                        {
                                            ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);

                                            switch (stringKey.Length)
                                            {
                                                case 6:
                                                    // A six-byte key fits one GetKey chunk, so one
                                                    // comparison decides the match.
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 125780070525254UL)
                                                    {
                                                        ____result.Filter = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    break;
                                                case 8:
                                                    // An eight-byte key fills exactly one chunk, so it
                                                    // is still a single GetKey call; a ninth byte would
                                                    // need a second call.
                                                    if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7810779306189614924UL)
                                                    {
                                                        ____result.LogLevel = formatterResolver.GetFormatterWithVerify<global::Microsoft.Extensions.Logging.LogLevel>().Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    break;
                                            }

                                            // Discards the value of any key that matched neither
                                            // case, keeping the reader aligned on the next key.
                                            reader.Skip();
                                        }

                                        // Restores the depth raised by DepthStep before returning
                                        // the filled struct copy.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }
                                /// <summary>
                                /// Only groups the formatter for the nested RateLimitPolicyTypes
                                /// enum under a name that matches where the enum is declared.
                                /// </summary>
                                internal class RateLimit_Descriptor
                                {
                                    /// <summary>
                                    /// Stores the enum as its Int32 value rather than its name, so
                                    /// renaming a member leaves stored data readable but
                                    /// renumbering one does not.
                                    /// </summary>
                                    internal sealed class RateLimitPolicyTypesFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor.RateLimitPolicyTypes>
                                    {

                                        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor.RateLimitPolicyTypes value, global::MessagePack.MessagePackSerializerOptions options)
                                        {
                                            // The cast to Int32 means the underlying number is
                                            // what is stored.
                                            writer.Write((Int32)value);
                                        }

                                        public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor.RateLimitPolicyTypes Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                        {
                                            // Any Int32 read is cast without a check, so a number
                                            // with no named member still produces an enum value; a
                                            // nil or non-integer token makes ReadInt32 throw.
                                            return (global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor.RateLimitPolicyTypes)reader.ReadInt32();
                                        }
                                    }
                                }

                                /// <summary>
                                /// Same Int32 round trip for ServiceDescriptor.eFlags; combined
                                /// flag bits are stored and restored as one number.
                                /// </summary>
                                internal sealed class eFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlags>
                                {

                                    public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlags value, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        writer.Write((Int32)value);
                                    }

                                    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlags Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                    {
                                        // No range check: unknown bits or numbers pass straight
                                        // into the enum.
                                        return (global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlags)reader.ReadInt32();
                                    }
                                }}

                            /// <summary>
                            /// Writes five members of ActionParameterDescriptor and reads them back
                            /// in any order. Three string members go through their own interning
                            /// formatters, and the enum members go through the resolver.
                            /// </summary>
                            internal sealed class ActionParameterDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor>
                            {
                                /// <summary>
                                /// StringInterningFormatter hands back interned string instances on
                                /// read, so equal names across many descriptors share one object;
                                /// each field belongs to this formatter instance.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __NameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __TypeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __BindingSourceKeyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// Used only by Serialize; Deserialize matches this key with a
                                /// four-byte GetKey chunk.
                                /// </summary>
                                private ReadOnlySpan<byte> GetSpan_Name() => new byte[5] { 164, 78, 97, 109, 101 };

                                private ReadOnlySpan<byte> GetSpan_Type() => new byte[5] { 164, 84, 121, 112, 101 };

                                /// <summary>
                                /// Used both ways: Serialize writes all 14 bytes, and Deserialize
                                /// compares a 13-byte key with Slice(1), so the table length is
                                /// always the key length plus one.
                                /// </summary>
                                private ReadOnlySpan<byte> GetSpan_BindingSource() => new byte[14] { 173, 66, 105, 110, 100, 105, 110, 103, 83, 111, 117, 114, 99, 101 };

                                /// <summary>
                                /// 17 bytes, so Deserialize compares it with 16-byte keys in case
                                /// 16.
                                /// </summary>
                                private ReadOnlySpan<byte> GetSpan_BindingSourceKey() => new byte[17] { 176, 66, 105, 110, 100, 105, 110, 103, 83, 111, 117, 114, 99, 101, 75, 101, 121 };

                                private ReadOnlySpan<byte> GetSpan_Flags() => new byte[6] { 165, 70, 108, 97, 103, 115 };

                                /// <summary>
                                /// A null descriptor becomes a nil token, which Deserialize turns
                                /// back into null.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    var formatterResolver = options.Resolver;
                                    // Five pairs follow in a fixed order, but the reader does not
                                    // depend on that order because it matches each key by content.
                                    writer.WriteMapHeader(5);
                                    writer.WriteRaw(GetSpan_Name());
                                    // A null Name is passed to the interning formatter as is; its
                                    // handling belongs to that formatter.
                                    __NameCustomFormatter__.Serialize(ref writer, value.Name, options);
                                    writer.WriteRaw(GetSpan_Type());
                                    __TypeCustomFormatter__.Serialize(ref writer, value.Type, options);
                                    writer.WriteRaw(GetSpan_BindingSource());
                                    // BindingSource is written by the resolver's formatter for
                                    // ModelBindingSources; GetFormatterWithVerify throws when the
                                    // resolver has none.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.ModelBindingSources>().Serialize(ref writer, value.BindingSource, options);
                                    writer.WriteRaw(GetSpan_BindingSourceKey());
                                    __BindingSourceKeyCustomFormatter__.Serialize(ref writer, value.BindingSourceKey, options);
                                    writer.WriteRaw(GetSpan_Flags());
                                    // Flags uses the resolver's formatter for the nested
                                    // ActionParameterFlags enum.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlags>().Serialize(ref writer, value.Flags, options);
                                }

                                /// <summary>
                                /// Nil gives null. Otherwise a new instance is filled from
                                /// whichever known keys are present, and members with absent keys
                                /// keep their constructor values.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor();

                                    for (int i = 0; i < length; i++)
                                    {
                                        ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        switch (stringKey.Length)
                                        {
                                            // Two four-byte keys share this case, so a single
                                            // GetKey value is compared with both constants. If
                                            // neither matches, break sends the value to
                                            // reader.Skip.
                                            case 4:
                                                {
                                                    var hash = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);

                                                    if (hash == 1701667150UL)
                                                    {
                                                        ____result.Name = __NameCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                    else if (hash == 1701869908UL)
                                                    {
                                                        ____result.Type = __TypeCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    }
                                                }
                                                break;
                                            case 5:
                                                // A five-byte key fits one chunk, so one comparison
                                                // decides the Flags match.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495655676998UL)
                                                {
                                                    ____result.Flags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor.ActionParameterFlags>().Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 13:
                                                // A 13-byte key compared with the 14-byte
                                                // BindingSource table minus its leading byte.
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_BindingSource().Slice(1)))
                                                {
                                                    ____result.BindingSource = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.ModelBindingSources>().Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 16:
                                                // A 16-byte key compared with the 17-byte
                                                // BindingSourceKey table minus its leading byte.
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_BindingSourceKey().Slice(1)))
                                                {
                                                    ____result.BindingSourceKey = __BindingSourceKeyCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                        }

                                        // Keeps the reader aligned by consuming the value of any
                                        // key that matched no member.
                                        reader.Skip();
                                    }

                                    // Undoes the DepthStep before handing back the descriptor.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Both members are interned strings with their own formatters, so
                            /// neither method reads options.Resolver.
                            /// </summary>
                            internal sealed class ActionSecurityDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionSecurityDescriptor>
                            {
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __XFrameOptionsCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __CORS_SchemeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// 14 bytes, matched against 13-byte keys in case 13 after
                                /// Slice(1).
                                /// </summary>
                                private ReadOnlySpan<byte> GetSpan_XFrameOptions() => new byte[14] { 173, 88, 70, 114, 97, 109, 101, 79, 112, 116, 105, 111, 110, 115 };

                                /// <summary>
                                /// 12 bytes, matched against 11-byte keys in case 11 after
                                /// Slice(1).
                                /// </summary>
                                private ReadOnlySpan<byte> GetSpan_CORS_Scheme() => new byte[12] { 171, 67, 79, 82, 83, 95, 83, 99, 104, 101, 109, 101 };

                                /// <summary>
                                /// Null becomes nil; otherwise the method writes a two-entry map
                                /// whose header count must track the pairs written.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionSecurityDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    writer.WriteMapHeader(2);
                                    writer.WriteRaw(GetSpan_XFrameOptions());
                                    __XFrameOptionsCustomFormatter__.Serialize(ref writer, value.XFrameOptions, options);
                                    writer.WriteRaw(GetSpan_CORS_Scheme());
                                    __CORS_SchemeCustomFormatter__.Serialize(ref writer, value.CORS_Scheme, options);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionSecurityDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    // No resolver is cached here because every member is read
                                    // through this formatter's own fields.
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionSecurityDescriptor();

                                    for (int i = 0; i < length; i++)
                                    {
                                        ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Case order does not matter, since a key's length selects
                                        // exactly one case.
                                        switch (stringKey.Length)
                                        {
                                            case 13:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_XFrameOptions().Slice(1)))
                                                {
                                                    ____result.XFrameOptions = __XFrameOptionsCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 11:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_CORS_Scheme().Slice(1)))
                                                {
                                                    ____result.CORS_Scheme = __CORS_SchemeCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                        }

                                        // Skips the value of any key that is not one of the two
                                        // members.
                                        reader.Skip();
                                    }

                                    // Restores the reader depth raised at entry.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Round-trips DocumentationDescriptor: three strings through interning
                            /// formatters and two line numbers as plain integers.
                            /// </summary>
                            internal sealed class DocumentationDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.DocumentationDescriptor>
                            {
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __SummaryCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __Api_FilePathCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __Body_FilePathCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                private ReadOnlySpan<byte> GetSpan_Summary() => new byte[8] { 167, 83, 117, 109, 109, 97, 114, 121 };

                                private ReadOnlySpan<byte> GetSpan_Api_FilePath() => new byte[13] { 172, 65, 112, 105, 95, 70, 105, 108, 101, 80, 97, 116, 104 };

                                /// <summary>
                                /// 15 bytes, so Deserialize compares it with 14-byte keys in case
                                /// 14.
                                /// </summary>
                                private ReadOnlySpan<byte> GetSpan_Api_LineNumber() => new byte[15] { 174, 65, 112, 105, 95, 76, 105, 110, 101, 78, 117, 109, 98, 101, 114 };

                                private ReadOnlySpan<byte> GetSpan_Body_FilePath() => new byte[14] { 173, 66, 111, 100, 121, 95, 70, 105, 108, 101, 80, 97, 116, 104 };

                                /// <summary>
                                /// 16 bytes, compared with 15-byte keys in case 15.
                                /// </summary>
                                private ReadOnlySpan<byte> GetSpan_Body_LineNumber() => new byte[16] { 175, 66, 111, 100, 121, 95, 76, 105, 110, 101, 78, 117, 109, 98, 101, 114 };

                                /// <summary>
                                /// Null becomes nil; otherwise the method writes a five-entry map,
                                /// and the header count must stay equal to the pairs written below.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.DocumentationDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    writer.WriteMapHeader(5);
                                    writer.WriteRaw(GetSpan_Summary());
                                    __SummaryCustomFormatter__.Serialize(ref writer, value.Summary, options);
                                    writer.WriteRaw(GetSpan_Api_FilePath());
                                    __Api_FilePathCustomFormatter__.Serialize(ref writer, value.Api_FilePath, options);
                                    writer.WriteRaw(GetSpan_Api_LineNumber());
                                    // The line number goes through MessagePackWriter.Write(int),
                                    // which chooses the shortest integer encoding for the value.
                                    writer.Write(value.Api_LineNumber);
                                    writer.WriteRaw(GetSpan_Body_FilePath());
                                    __Body_FilePathCustomFormatter__.Serialize(ref writer, value.Body_FilePath, options);
                                    writer.WriteRaw(GetSpan_Body_LineNumber());
                                    writer.Write(value.Body_LineNumber);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.DocumentationDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    var length = reader.ReadMapHeader();
                                    // Members with absent keys keep the constructor's values, for
                                    // example the line numbers when only Summary is present.
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.DocumentationDescriptor();

                                    for (int i = 0; i < length; i++)
                                    {
                                        ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Every length here maps to one key. For example, a
                                        // 12-byte key is compared with the 13-byte Api_FilePath
                                        // table minus its first byte.
                                        switch (stringKey.Length)
                                        {
                                            case 7:
                                                // A seven-byte key fits one GetKey chunk, so one
                                                // comparison settles it.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 34184234955273555UL)
                                                {
                                                    ____result.Summary = __SummaryCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 12:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Api_FilePath().Slice(1)))
                                                {
                                                    ____result.Api_FilePath = __Api_FilePathCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 13:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Body_FilePath().Slice(1)))
                                                {
                                                    ____result.Body_FilePath = __Body_FilePathCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 14:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Api_LineNumber().Slice(1)))
                                                {
                                                    // The line number must be an integer token that fits
                                                    // Int32.
                                                    ____result.Api_LineNumber = reader.ReadInt32();
                                                    continue;
                                                }
                                                break;
                                            case 15:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Body_LineNumber().Slice(1)))
                                                {
                                                    ____result.Body_LineNumber = reader.ReadInt32();
                                                    continue;
                                                }
                                                break;
                                        }

                                        // Discards the value of any key that matched no member.
                                        reader.Skip();
                                    }

                                    // Balances DepthStep before returning.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            internal sealed partial class ModuleDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor>
                            {
                                /// <summary>
                                /// Each table is one byte longer than the key Deserialize matches
                                /// it against. For example, these 7 bytes correspond to case 6, and
                                /// the Aliases table of 8 corresponds to case 7.
                                /// </summary>
                                private ReadOnlySpan<byte> GetSpan_Flags() => new byte[7] { 166, 101, 70, 108, 97, 103, 115 };

                                private ReadOnlySpan<byte> GetSpan_Name() => new byte[5] { 164, 78, 97, 109, 101 };

                                private ReadOnlySpan<byte> GetSpan_Aliases() => new byte[8] { 167, 65, 108, 105, 97, 115, 101, 115 };

                                private ReadOnlySpan<byte> GetSpan_RestRoutes() => new byte[11] { 170, 82, 101, 115, 116, 82, 111, 117, 116, 101, 115 };

                                private ReadOnlySpan<byte> GetSpan_ApiTypeRoutings() => new byte[16] { 175, 65, 112, 105, 84, 121, 112, 101, 82, 111, 117, 116, 105, 110, 103, 115 };

                                /// <summary>
                                /// Null becomes nil; otherwise the method writes a five-entry map
                                /// in a fixed key order.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    var formatterResolver = options.Resolver;
                                    // The count must match the five key/value pairs written below.
                                    writer.WriteMapHeader(5);
                                    writer.WriteRaw(GetSpan_Flags());
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.eFlags>().Serialize(ref writer, value.Flags, options);
                                    writer.WriteRaw(GetSpan_Name());
                                    __NameCustomFormatter__.Serialize(ref writer, value.Name, options);
                                    writer.WriteRaw(GetSpan_Aliases());
                                    // The resolver must supply formatters for List<string>,
                                    // List<RestRoute> and the Dictionary of ApiTypeRoutingInfo;
                                    // GetFormatterWithVerify throws if it cannot.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.String>>().Serialize(ref writer, value.Aliases, options);
                                    writer.WriteRaw(GetSpan_RestRoutes());
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>>().Serialize(ref writer, value.RestRoutes, options);
                                    writer.WriteRaw(GetSpan_ApiTypeRoutings());
                                    // The dictionary's keys and values are written by the
                                    // resolver's dictionary formatter, which in turn depends on a
                                    // formatter for ApiTypeRoutingInfo.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::System.String, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo>>().Serialize(ref writer, value.ApiTypeRoutings, options);
                                }

                                /// <summary>
                                /// Nil gives null. Otherwise the method fills a new
                                /// ModuleDescriptor from the keys present, and collections whose
                                /// keys are absent keep their constructor values.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor();

                                    for (int i = 0; i < length; i++)
                                    {
                                        ReadOnlySpan<byte> stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        switch (stringKey.Length)
                                        {
                                            case 4:
                                                // A four-byte key fits one chunk; the interning
                                                // formatter reads Name.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 1701667150UL)
                                                {
                                                    ____result.Name = __NameCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 6:
                                                // A six-byte key fits one chunk and selects the
                                                // nested eFlags enum of ModuleDescriptor.
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 126887853311589UL)
                                                {
                                                    ____result.Flags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.eFlags>().Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 7:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 32481168551668801UL)
                                                {
                                                    // The whole list comes from the resolver's
                                                    // List<string> formatter.
                                                    ____result.Aliases = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::System.String>>().Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 10:
                                                // This 10-byte key is compared with the sliced
                                                // table, while the 10-byte keys in
                                                // RateLimit_DescriptorFormatter use two GetKey
                                                // chunks; either way the full key content must
                                                // match.
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_RestRoutes().Slice(1)))
                                                {
                                                    ____result.RestRoutes = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>>().Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 15:
                                                // A 15-byte key compared with the 16-byte
                                                // ApiTypeRoutings table minus its leading byte.
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ApiTypeRoutings().Slice(1)))
                                                {
                                                    ____result.ApiTypeRoutings = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::System.String, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor.ApiTypeRoutingInfo>>().Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                        }

                                        // Skips the value of an unrecognized key so the loop stays
                                        // aligned on the next key.
                                        reader.Skip();
                                    }

                                    // Restores the depth raised at entry before returning the
                                    // module.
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
