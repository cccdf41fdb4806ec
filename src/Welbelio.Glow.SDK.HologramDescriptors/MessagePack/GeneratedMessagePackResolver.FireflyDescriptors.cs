/*
 * Converts five descriptor types to and from MessagePack maps whose keys are property names: app
 * feature flag descriptors, config entries, interop descriptors, module descriptors and schemas.
 * Each Serialize method writes nil for a null object. Otherwise it writes a map header with a
 * fixed pair count, then for each property a pre-encoded key followed by the property's value.
 * Each Deserialize method reads the map header, picks a property for each key by byte length and
 * then by the key's bytes, sets that property on a new instance, and skips keys it does not
 * recognise. Most strings go through StringInterningFormatter fields held by each formatter, while
 * enums, dates, lists, dictionaries and nested descriptors are looked up from options.Resolver.
 * The Deserialize methods wrap their work in options.Security.DepthStep and a matching
 * reader.Depth decrement, which limits how deeply nested data such as config entries can go.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

#pragma warning disable SA1129 // Do not use default value type constructor
#pragma warning disable SA1309 // Field names should not begin with underscore
#pragma warning disable SA1312 // Variable names should begin with lower-case letter
#pragma warning disable SA1403 // File may only contain a single namespace
#pragma warning disable SA1649 // File name should match first type name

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
                            internal sealed partial class AppFeatureFlagDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor>
                            {
                                /// <summary>
                                /// Each string property has its own StringInterningFormatter. On
                                /// deserialization it interns the string it reads, so equal values
                                /// share one string instance. On serialization it writes an
                                /// ordinary MessagePack string. Key and each of the eight fields
                                /// below are used only for the property that matches their position
                                /// in Serialize and Deserialize.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __KeyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __TitleCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __DescriptionCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __CategoryCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __GroupCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __DefaultValueCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __MinValueCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __MaxValueCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __CurrentValueCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// Writes the descriptor as a MessagePack map. Keys are written in
                                /// a fixed order, but Deserialize does not depend on that order
                                /// because it matches each key by its bytes. A null descriptor
                                /// becomes a single nil token, which Deserialize turns back into
                                /// null.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // A null value gets no map header. The nil written here is the
                                    // whole encoding, so the reader's TryReadNil consumes it and
                                    // nothing more.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    

                                    // The resolver is read once and reused for the members that
                                    // are not strings or ints: Kind, Scope, ExtraData and
                                    // CurrentValueEditDate.
                                    IFormatterResolver formatterResolver = options.Resolver;
                                    
                                    // The count must equal the number of key/value pairs written
                                    // below. There are 15 here: Key, Kind, Scope, Title,
                                    // Description, Category, Group, Order, DefaultValue, MinValue,
                                    // MaxValue, Lines, ExtraData, CurrentValue and
                                    // CurrentValueEditDate. If a pair is added or removed without
                                    // changing this count, a reader will either stop early or run
                                    // into the next object's bytes.
                                    writer.WriteMapHeader(15);
                                    // WriteRaw copies the already-encoded key bytes, header
                                    // included, straight into the output, so the key is not
                                    // encoded again on every call. The value written right after
                                    // it forms the pair.
                                    writer.WriteRaw(GetSpan_Key());
                                    this.__KeyCustomFormatter__.Serialize(ref writer, value.Key, options);
                                    writer.WriteRaw(GetSpan_Kind());
                                    // GetFormatterWithVerify throws if the resolver has no
                                    // formatter for the enum type, so a misconfigured resolver
                                    // fails here instead of writing a partial map.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.AppFeatureFlagKinds>().Serialize(ref writer, value.Kind, options);
                                    writer.WriteRaw(GetSpan_Scope());
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.GlowAppScope>().Serialize(ref writer, value.Scope, options);
                                    writer.WriteRaw(GetSpan_Title());
                                    this.__TitleCustomFormatter__.Serialize(ref writer, value.Title, options);
                                    writer.WriteRaw(GetSpan_Description());
                                    this.__DescriptionCustomFormatter__.Serialize(ref writer, value.Description, options);
                                    writer.WriteRaw(GetSpan_Category());
                                    this.__CategoryCustomFormatter__.Serialize(ref writer, value.Category, options);
                                    writer.WriteRaw(GetSpan_Group());
                                    this.__GroupCustomFormatter__.Serialize(ref writer, value.Group, options);
                                    writer.WriteRaw(GetSpan_Order());
                                    // Order and Lines are plain ints. writer.Write chooses the
                                    // shortest MessagePack integer form for the value, so a small
                                    // number such as 5 takes one byte. Deserialize reads the value
                                    // back with ReadInt32, which accepts any integer form whose
                                    // value fits.
                                    writer.Write(value.Order);
                                    writer.WriteRaw(GetSpan_DefaultValue());
                                    this.__DefaultValueCustomFormatter__.Serialize(ref writer, value.DefaultValue, options);
                                    writer.WriteRaw(GetSpan_MinValue());
                                    this.__MinValueCustomFormatter__.Serialize(ref writer, value.MinValue, options);
                                    writer.WriteRaw(GetSpan_MaxValue());
                                    this.__MaxValueCustomFormatter__.Serialize(ref writer, value.MaxValue, options);
                                    writer.WriteRaw(GetSpan_Lines());
                                    writer.Write(value.Lines);
                                    writer.WriteRaw(GetSpan_ExtraData());
                                    // ExtraData uses the resolver's plain string formatter rather
                                    // than an interning field, so deserialized ExtraData strings
                                    // are not interned.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ExtraData, options);
                                    writer.WriteRaw(GetSpan_CurrentValue());
                                    this.__CurrentValueCustomFormatter__.Serialize(ref writer, value.CurrentValue, options);
                                    writer.WriteRaw(GetSpan_CurrentValueEditDate());
                                    // The DateTime encoding is whatever the resolver's DateTime
                                    // formatter chooses. Deserialize gets its formatter through
                                    // the same lookup, so both sides must use resolvers that agree
                                    // on the format.
                                    formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.CurrentValueEditDate, options);
                                }

                                /// <summary>
                                /// Builds a descriptor from a MessagePack map. For each key, it
                                /// first switches on the key's byte length and then compares the
                                /// key's bytes against the property names of that length. A
                                /// matching key sets one property from the value that follows it.
                                /// An unknown or mismatched key has its value skipped.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // A nil token means a null descriptor. No depth step is taken,
                                    // so the Depth decrement at the end must not run on this path
                                    // either.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // DepthStep increases reader.Depth and throws once the depth
                                    // limit in options.Security is exceeded. The reader.Depth--
                                    // before the return undoes the increase, so the next sibling
                                    // value starts at the same depth.
                                    options.Security.DepthStep(ref reader);
                                    IFormatterResolver formatterResolver = options.Resolver;
                                    // length is the number of key/value pairs. Every loop pass
                                    // must consume exactly one key and one value, either through a
                                    // property read or through Skip, or every pair after it is
                                    // read out of step.
                                    var length = reader.ReadMapHeader();
                                    // A property whose key never appears keeps the value given by
                                    // the parameterless constructor. If a key appears twice, the
                                    // later value overwrites the earlier one.
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor();

                                    for (int i = 0; i < length; i++)
                                    {
                                        // The key comes back as its UTF-8 bytes without the
                                        // MessagePack string header. That is why the direct
                                        // comparisons below use the stored key spans with
                                        // Slice(1).
                                        var key = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        
                                        // Switching on length first means a key is compared only
                                        // against property names of the same length. For example,
                                        // a 5-byte key is tried only against the five candidates
                                        // in that branch.
                                        switch (key.Length)
                                        {
                                            case 3:
                                                // GetKey packs up to eight bytes of the span into
                                                // one ulong and advances the span past them. A
                                                // 3-byte key is therefore consumed in one call and
                                                // needs one comparison.
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 7955787uL) { goto default; }
                                                ____result.Key = this.__KeyCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 4:
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 1701869908uL) { goto default; }
                                                ____result.Kind = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.AppFeatureFlagKinds>().Deserialize(ref reader, options);
                                                continue;
                                            case 5:
                                                // Every 5-byte candidate fits in one ulong, so one
                                                // GetKey result is compared against five constants.
                                                // If none match, the inner default breaks out, and
                                                // the goto default after the switch skips the value.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key))
                                                {
                                                    case 435678045011uL:
                                                        ____result.Scope = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.GlowAppScope>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 435611265364uL:
                                                        ____result.Title = this.__TitleCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    case 483006575175uL:
                                                        ____result.Group = this.__GroupCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    case 491327353423uL:
                                                        ____result.Order = reader.ReadInt32();
                                                        continue;
                                                    case 495622973772uL:
                                                        ____result.Lines = reader.ReadInt32();
                                                        continue;
                                                    default:
                                                        break;
                                                }
                                                goto default;
                                            case 11:
                                                // This 11-byte key is compared byte by byte.
                                                // Slice(1) drops the header byte of the stored span
                                                // so it lines up with the header-less key read
                                                // above.
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_Description().Slice(1))) { goto default; }
                                                ____result.Description = this.__DescriptionCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 8:
                                                // Eight bytes fill exactly one ulong, so a single
                                                // GetKey call tells MinValue, MaxValue and Category
                                                // apart.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key))
                                                {
                                                    case 7310868735423572301uL:
                                                        ____result.MinValue = this.__MinValueCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    case 7310868735424225613uL:
                                                        ____result.MaxValue = this.__MaxValueCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    case 8751179515808735555uL:
                                                        ____result.Category = this.__CategoryCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    default:
                                                        break;
                                                }

                                                goto default;
                                            case 12:
                                                // A 12-byte key takes two GetKey calls. The call in
                                                // this switch consumes the first eight bytes, and
                                                // the call inside the matching case reads the four
                                                // that remain. Both cases compare that tail against
                                                // the same constant, so only the first eight bytes
                                                // tell DefaultValue and CurrentValue apart.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key))
                                                {
                                                    case 6229723435961312580uL:
                                                        // If the tail does not match, control jumps to the
                                                        // inner default, which breaks out. The outer goto
                                                        // default then skips the value, so the pair is still
                                                        // consumed.
                                                        if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 1702194273uL) { goto default; }
                                                        ____result.DefaultValue = this.__DefaultValueCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    case 6229725566551094595uL:
                                                        if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 1702194273uL) { goto default; }
                                                        ____result.CurrentValue = this.__CurrentValueCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    default:
                                                        break;
                                                }

                                                goto default;
                                            case 9:
                                                // This 9-byte key is compared directly against the
                                                // stored ExtraData span minus its header byte.
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_ExtraData().Slice(1))) { goto default; }
                                                ____result.ExtraData = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                continue;
                                            case 20:
                                                // The 20-byte key is checked by a full byte
                                                // comparison against the stored span, again without
                                                // its header byte.
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_CurrentValueEditDate().Slice(1))) { goto default; }
                                                // The value is read with the same resolver lookup
                                                // that Serialize uses, so the date format must match
                                                // on both sides.
                                                ____result.CurrentValueEditDate = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                                                continue;
                                            default:
                                                // Skip consumes the whole value, including any
                                                // nested map or array, so the loop stays in step.
                                                // Because of this, data that carries extra
                                                // properties still deserializes, and those
                                                // properties are dropped.
                                                reader.Skip();
                                                continue;
                                        }
                                    }

                                    // This decrement balances the DepthStep at the start. It is
                                    // reached only after all pairs have been read.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Converts a ConfigEntry, which is recursive: CollectionItem holds
                            /// another entry, and Members holds a dictionary of named entries. Both
                            /// are looked up from options.Resolver rather than called directly, so
                            /// nested entries are handled by whichever ConfigEntry formatter that
                            /// resolver returns.
                            /// </summary>
                            internal sealed class ConfigEntryFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>
                            {
                                /// <summary>
                                /// These are the interning formatters for the five string
                                /// properties: MemberName, DisplayName, DisplayDescription, Type
                                /// and Value. A deserialized tree with many repeated type or member
                                /// names can then share string instances.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __MemberNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __DisplayNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __DisplayDescriptionCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __TypeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __ValueCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// Each array starts with a MessagePack string header byte followed
                                /// by the key's bytes. Serialize writes the whole array raw, and
                                /// Deserialize compares the key against the array after Slice(1)
                                /// removes the header.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_MemberName() => new byte[] { 170, 77, 101, 109, 98, 101, 114, 78, 97, 109, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_DisplayName() => new byte[] { 171, 68, 105, 115, 112, 108, 97, 121, 78, 97, 109, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_DisplayDescription() => new byte[] { 178, 68, 105, 115, 112, 108, 97, 121, 68, 101, 115, 99, 114, 105, 112, 116, 105, 111, 110 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_IsSensitive() => new byte[] { 171, 73, 115, 83, 101, 110, 115, 105, 116, 105, 118, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Type() => new byte[] { 164, 84, 121, 112, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_IsDirectValue() => new byte[] { 173, 73, 115, 68, 105, 114, 101, 99, 116, 86, 97, 108, 117, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Overwrite() => new byte[] { 169, 79, 118, 101, 114, 119, 114, 105, 116, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_IsCollection() => new byte[] { 172, 73, 115, 67, 111, 108, 108, 101, 99, 116, 105, 111, 110 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_CollectionItem() => new byte[] { 174, 67, 111, 108, 108, 101, 99, 116, 105, 111, 110, 73, 116, 101, 109 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Members() => new byte[] { 167, 77, 101, 109, 98, 101, 114, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Value() => new byte[] { 165, 86, 97, 108, 117, 101 };

                                /// <summary>
                                /// Writes a config entry and, through the resolver, its nested
                                /// CollectionItem and Members. The recursion ends at entries whose
                                /// CollectionItem is null and whose Members are null or contain no
                                /// further entries.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    

                                    IFormatterResolver formatterResolver = options.Resolver;
                                    
                                    // The 11 pairs are MemberName, DisplayName,
                                    // DisplayDescription, IsSensitive, Type, IsDirectValue,
                                    // Overwrite, IsCollection, CollectionItem, Members and Value.
                                    // This count must change whenever a pair is added or removed
                                    // below.
                                    writer.WriteMapHeader(11);
                                    writer.WriteRaw(GetSpan_MemberName());
                                    this.__MemberNameCustomFormatter__.Serialize(ref writer, value.MemberName, options);
                                    writer.WriteRaw(GetSpan_DisplayName());
                                    this.__DisplayNameCustomFormatter__.Serialize(ref writer, value.DisplayName, options);
                                    writer.WriteRaw(GetSpan_DisplayDescription());
                                    this.__DisplayDescriptionCustomFormatter__.Serialize(ref writer, value.DisplayDescription, options);
                                    writer.WriteRaw(GetSpan_IsSensitive());
                                    // Each bool is written as a single MessagePack true or false
                                    // byte. Deserialize reads it back with ReadBoolean, which
                                    // throws if the token there is any other type.
                                    writer.Write(value.IsSensitive);
                                    writer.WriteRaw(GetSpan_Type());
                                    this.__TypeCustomFormatter__.Serialize(ref writer, value.Type, options);
                                    writer.WriteRaw(GetSpan_IsDirectValue());
                                    writer.Write(value.IsDirectValue);
                                    writer.WriteRaw(GetSpan_Overwrite());
                                    writer.Write(value.Overwrite);
                                    writer.WriteRaw(GetSpan_IsCollection());
                                    writer.Write(value.IsCollection);
                                    writer.WriteRaw(GetSpan_CollectionItem());
                                    // A null CollectionItem is passed on to the resolved
                                    // formatter, whose own null handling decides what is written.
                                    // With this formatter, that is a single nil.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>().Serialize(ref writer, value.CollectionItem, options);
                                    writer.WriteRaw(GetSpan_Members());
                                    // The dictionary formatter from the resolver writes each
                                    // string key followed by a ConfigEntry value. This repeats the
                                    // same process one level down for every member.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>>().Serialize(ref writer, value.Members, options);
                                    writer.WriteRaw(GetSpan_Value());
                                    this.__ValueCustomFormatter__.Serialize(ref writer, value.Value, options);
                                }

                                /// <summary>
                                /// Rebuilds a config entry tree. Each nested entry reached through
                                /// CollectionItem or Members comes back into a resolved formatter,
                                /// and each such level passes through its own depth step.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // In this recursive type, DepthStep is what stops deeply
                                    // nested or hostile input: the read throws once the configured
                                    // limit is reached instead of recursing without end.
                                    options.Security.DepthStep(ref reader);
                                    IFormatterResolver formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry();

                                    for (int i = 0; i < length; i++)
                                    {
                                        // As in the formatter above, the key bytes come without
                                        // their string header, so the stored spans are compared
                                        // after Slice(1).
                                        var key = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        
                                        // Each length here selects at most two candidates. An
                                        // unmatched length falls to default and its value is
                                        // skipped.
                                        switch (key.Length)
                                        {
                                            case 10:
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_MemberName().Slice(1))) { goto default; }
                                                ____result.MemberName = this.__MemberNameCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 11:
                                                // An 11-byte key needs two GetKey calls. The
                                                // switch's call reads the first eight bytes, and the
                                                // call inside the matching case reads the last
                                                // three.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key))
                                                {
                                                    case 5654657925511342404uL:
                                                        // The three-byte tail must match too. If it does
                                                        // not, control reaches the inner default, which
                                                        // breaks out, and then the goto default after the
                                                        // switch.
                                                        if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 6647137uL) { goto default; }
                                                        ____result.DisplayName = this.__DisplayNameCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    case 8388362698937824073uL:
                                                        if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 6649449uL) { goto default; }
                                                        // The value must be a MessagePack boolean, or
                                                        // ReadBoolean throws.
                                                        ____result.IsSensitive = reader.ReadBoolean();
                                                        continue;
                                                    default:
                                                        break;
                                                }

                                                goto default;
                                            case 18:
                                                // This 18-byte key is matched by full byte
                                                // comparison against the stored span without its
                                                // header.
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_DisplayDescription().Slice(1))) { goto default; }
                                                ____result.DisplayDescription = this.__DisplayDescriptionCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 4:
                                                // A 4-byte key fits in one ulong, so one GetKey call
                                                // and one comparison identify it.
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 1701869908uL) { goto default; }
                                                ____result.Type = this.__TypeCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 13:
                                                // The 13-, 9-, 12- and 14-byte keys are each the
                                                // only candidate of their length, so a single
                                                // SequenceEqual decides whether the value is read or
                                                // skipped.
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_IsDirectValue().Slice(1))) { goto default; }
                                                ____result.IsDirectValue = reader.ReadBoolean();
                                                continue;
                                            case 9:
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_Overwrite().Slice(1))) { goto default; }
                                                ____result.Overwrite = reader.ReadBoolean();
                                                continue;
                                            case 12:
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_IsCollection().Slice(1))) { goto default; }
                                                ____result.IsCollection = reader.ReadBoolean();
                                                continue;
                                            case 14:
                                                if(!global::System.MemoryExtensions.SequenceEqual<byte>(key, GetSpan_CollectionItem().Slice(1))) { goto default; }
                                                // This call recurses into the resolver's ConfigEntry
                                                // formatter. A nil value there comes back as null,
                                                // as in the null check at the top of this method.
                                                ____result.CollectionItem = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>().Deserialize(ref reader, options);
                                                continue;
                                            case 7:
                                                // Seven bytes fit in one ulong, so Members is
                                                // identified with one GetKey comparison.
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 32495402090325325uL) { goto default; }
                                                // The dictionary formatter reads each member entry
                                                // through the resolver, which again reaches a
                                                // ConfigEntry formatter for every value.
                                                ____result.Members = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry>>().Deserialize(ref reader, options);
                                                continue;
                                            case 5:
                                                // A 5-byte key fits in one ulong, so Value needs one
                                                // comparison.
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 435761733974uL) { goto default; }
                                                ____result.Value = this.__ValueCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            default:
                                                // Skipping keeps the pair count in step when a key
                                                // is unknown or fails its comparison.
                                                reader.Skip();
                                                continue;
                                        }
                                    }

                                    // This restores the depth taken by the DepthStep at the start,
                                    // so an entry's siblings in a Members dictionary are checked
                                    // against the same limit.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Converts a descriptor with a single Name property. Because it is the
                            /// smallest case, it shows the shared pattern plainly: a nil check, a
                            /// map header, a raw key, and the value written through an interning
                            /// formatter.
                            /// </summary>
                            internal sealed class InteropDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor>
                            {
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __NameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// This is a string header byte followed by the key's bytes.
                                /// Deserialize compares against it by its packed ulong rather than
                                /// by this span.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_Name() => new byte[] { 164, 78, 97, 109, 101 };

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    

                                    
                                    // The map holds one pair. No resolver is fetched, because the
                                    // only value goes through the interning field.
                                    writer.WriteMapHeader(1);
                                    writer.WriteRaw(GetSpan_Name());
                                    this.__NameCustomFormatter__.Serialize(ref writer, value.Name, options);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    // No resolver local is needed here, since Name is read through
                                    // the interning field.
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor();

                                    for (int i = 0; i < length; i++)
                                    {
                                        var key = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        
                                        switch (key.Length)
                                        {
                                            case 4:
                                                // A 4-byte key is packed into one ulong and compared
                                                // once. Any other 4-byte key falls to default and is
                                                // skipped.
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 1701667150uL) { goto default; }
                                                ____result.Name = this.__NameCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            default:
                                                reader.Skip();
                                                continue;
                                        }
                                    }

                                    // This balances the DepthStep above. It must stay after the
                                    // loop so a nested value skipped inside the loop is measured
                                    // at this object's depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Converts a module descriptor: a name and two lists. The list
                            /// elements, ActionDescriptor and InteropDescriptor, are written and
                            /// read by formatters obtained from options.Resolver, not called
                            /// directly.
                            /// </summary>
                            internal sealed class ModuleDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor>
                            {
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __NameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                /// <summary>
                                /// These are the key spans for Name, Actions and Interops. Each is
                                /// a string header byte followed by the key's bytes.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_Name() => new byte[] { 164, 78, 97, 109, 101 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Actions() => new byte[] { 167, 65, 99, 116, 105, 111, 110, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_Interops() => new byte[] { 168, 73, 110, 116, 101, 114, 111, 112, 115 };

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    

                                    IFormatterResolver formatterResolver = options.Resolver;
                                    
                                    // The three pairs are Name, Actions and Interops. The count
                                    // must match the WriteRaw/value pairs below.
                                    writer.WriteMapHeader(3);
                                    writer.WriteRaw(GetSpan_Name());
                                    this.__NameCustomFormatter__.Serialize(ref writer, value.Name, options);
                                    writer.WriteRaw(GetSpan_Actions());
                                    // The resolver's List formatter writes an array and asks the
                                    // resolver again for the element formatter for each
                                    // ActionDescriptor. A null list goes to that formatter's own
                                    // null handling.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor>>().Serialize(ref writer, value.Actions, options);
                                    writer.WriteRaw(GetSpan_Interops());
                                    // The interop list is written the same way. Its elements may
                                    // be handled by InteropDescriptorFormatter if the resolver
                                    // maps that type to it.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor>>().Serialize(ref writer, value.Interops, options);
                                }

                                /// <summary>
                                /// Rebuilds a module descriptor. Name is read through the interning
                                /// field, and the two lists are read through resolver lookups that
                                /// mirror Serialize.
                                /// </summary>
                                public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Each list element that is itself a map takes a further depth
                                    // step inside its own formatter, so the limit counts the
                                    // module plus its elements.
                                    options.Security.DepthStep(ref reader);
                                    IFormatterResolver formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ModuleDescriptor();

                                    for (int i = 0; i < length; i++)
                                    {
                                        var key = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        
                                        switch (key.Length)
                                        {
                                            case 4:
                                                // Here too, a 4-byte key is compared as one packed
                                                // ulong.
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 1701667150uL) { goto default; }
                                                ____result.Name = this.__NameCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 7:
                                                // A 7-byte key is packed into one ulong. Only an
                                                // exact match reads the action list, and any other
                                                // 7-byte key is skipped.
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 32491047111385921uL) { goto default; }
                                                ____result.Actions = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor>>().Deserialize(ref reader, options);
                                                continue;
                                            case 8:
                                                // An 8-byte key exactly fills one ulong, so one
                                                // comparison identifies the interop list.
                                                if(global::MessagePack.Internal.AutomataKeyGen.GetKey(ref key) != 8318271048872390217uL) { goto default; }
                                                ____result.Interops = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.InteropDescriptor>>().Deserialize(ref reader, options);
                                                continue;
                                            default:
                                                reader.Skip();
                                                continue;
                                        }
                                    }

                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            internal sealed partial class SchemaFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.Schema>
                            {
                                /// <summary>
                                /// These are the key spans for the schema's three pairs. Each
                                /// starts with a string header byte that WriteRaw emits along with
                                /// the key's bytes.
                                /// </summary>
                                private static global::System.ReadOnlySpan<byte> GetSpan_Services() => new byte[] { 168, 83, 101, 114, 118, 105, 99, 101, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_AppSettings() => new byte[] { 171, 65, 112, 112, 83, 101, 116, 116, 105, 110, 103, 115 };
                                private static global::System.ReadOnlySpan<byte> GetSpan_AppFeatureFlags() => new byte[] { 175, 65, 112, 112, 70, 101, 97, 116, 117, 114, 101, 70, 108, 97, 103, 115 };

                                /// <summary>
                                /// Writes a schema as a three-pair map. Every value goes through a
                                /// formatter looked up from options.Resolver, so this method holds
                                /// no formatter fields of its own.
                                /// </summary>
                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.Schema value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    

                                    IFormatterResolver formatterResolver = options.Resolver;
                                    
                                    // The three pairs are Services, AppSettings and
                                    // AppFeatureFlags. This count must match the pairs written
                                    // below.
                                    writer.WriteMapHeader(3);
                                    writer.WriteRaw(GetSpan_Services());
                                    // Each ServiceDescriptor element is written by whatever
                                    // formatter the resolver supplies for that type.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor>>().Serialize(ref writer, value.Services, options);
                                    writer.WriteRaw(GetSpan_AppSettings());
                                    // AppSettings goes through the resolver's plain string
                                    // formatter, not an interning one.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AppSettings, options);
                                    writer.WriteRaw(GetSpan_AppFeatureFlags());
                                    // The dictionary formatter writes each string key followed by
                                    // an AppFeatureFlagDescriptor value. With this resolver, each
                                    // value may reach AppFeatureFlagDescriptorFormatter and its
                                    // 15-pair map.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor>>().Serialize(ref writer, value.AppFeatureFlags, options);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612

#pragma warning restore SA1129 // Do not use default value type constructor
#pragma warning restore SA1309 // Field names should not begin with underscore
#pragma warning restore SA1312 // Variable names should begin with lower-case letter
#pragma warning restore SA1403 // File may only contain a single namespace
#pragma warning restore SA1649 // File name should match first type name
