/*
 * Maps each supported SDK type to a MessagePack formatter and holds those formatters. Each object
 * formatter writes its value as a MessagePack array in which the position, not a name, identifies
 * the field. It reads the value back by walking the array index by index, skipping positions it
 * has no case for and leaving unread fields at their defaults. Enum formatters write the numeric
 * value at a fixed integer width. Nested fields mostly go back through options.Resolver, so the
 * caller's resolver decides how PhotonId, StreamInfo or a dictionary inside a larger object is
 * encoded. Some string and dictionary fields use formatter instances held by the enclosing
 * formatter instead.
 */
using System;
using MessagePack;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace MessagePack
{
    using System;
    using System.Buffers;
    using MessagePack;
    using MessagePack.Internal;

    internal partial class GeneratedMessagePackResolver
    {
        /// <summary>
        /// The single shared resolver object. The constructor is private, so callers hand this
        /// instance to MessagePack, for example inside MessagePackSerializerOptions or a composite
        /// resolver, rather than creating their own.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        /// <summary>
        /// Turns a runtime Type into a new formatter object in two steps: a dictionary lookup gives
        /// an integer key, then a switch on that key constructs the matching formatter. Adding a
        /// type means adding an entry to the table and a case with the same number to the switch. A
        /// key that is in the table but has no case falls to default and yields null, which the
        /// resolver then caches as "no formatter".
        /// </summary>
        private static class GeneratedMessagePackResolverGetFormatterHelper
        {
            /// <summary>
            /// Holds 27 keys, numbered 0 to 26 with no gaps. The initial capacity equals that
            /// count, so filling the table needs no resize. Keys are exact closed types:
            /// Dictionary&lt;string, Cookie&gt; is present but Dictionary&lt;string, FormFile&gt;
            /// is not, so a request for the latter returns null from this helper.
            /// </summary>
            static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup = new global::System.Collections.Generic.Dictionary<Type, int>(27)
            {
                {typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue>), 0 },
                {typeof(global::System.Collections.Generic.Dictionary<string, global::Microsoft.Extensions.Primitives.StringValues>), 1 },
                {typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.Cookie>), 2 },
                {typeof(global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue.eFlags), 3 },
                {typeof(global::Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlags), 4 },
                {typeof(global::Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlags), 5 },
                {typeof(global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags), 6 },
                {typeof(global::Welbelio.Glow.SDK.ClientConnectionTypes), 7 },
                {typeof(global::Welbelio.Glow.SDK.HttpStatusCode), 8 },
                {typeof(global::Welbelio.Glow.SDK.Methods), 9 },
                {typeof(global::Welbelio.Glow.SDK.PhotonFlags), 10 },
                {typeof(global::Welbelio.Glow.SDK.RayFlags), 11 },
                {typeof(global::Welbelio.Glow.SDK.PhotonInteropRequest.DataFilterDescriptor), 12 },
                {typeof(global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue), 13 },
                {typeof(global::Welbelio.Glow.SDK.Cookie), 14 },
                {typeof(global::Welbelio.Glow.SDK.FormFile), 15 },
                {typeof(global::Welbelio.Glow.SDK.PhotonActionRequest), 16 },
                {typeof(global::Welbelio.Glow.SDK.PhotonActionResponse), 17 },
                {typeof(global::Welbelio.Glow.SDK.PhotonInteropRequest), 18 },
                {typeof(global::Welbelio.Glow.SDK.PhotonInteropResponse), 19 },
                {typeof(global::Welbelio.Glow.SDK.RestClientConnectionInfo), 20 },
                {typeof(global::Welbelio.Glow.SDK.SignalRClientConnectionInfo), 21 },
                {typeof(global::Welbelio.Glow.SDK.UnknownClientConnectionInfo), 22 },
                {typeof(global::Welbelio.Glow.SDK.gRPCClientConnectionInfo), 23 },
                {typeof(global::Welbelio.Glow.SDK.PhotonId), 24 },
                {typeof(global::Welbelio.Glow.SDK.RayId), 25 },
                {typeof(global::Welbelio.Glow.SDK.Photons.StreamInfo), 26 },
            };

            /// <summary>
            /// Returns a freshly constructed formatter typed as object, or null when the type is
            /// absent. The caller casts the result to IMessagePackFormatter&lt;T&gt;. Each key here
            /// selects a formatter whose generic argument is the same type that was stored under
            /// that key, so the cast lines up as long as the table and the switch are kept in step.
            /// </summary>
            internal static object GetFormatter(Type t)
            {
                int key;
                // TryGetValue lets unknown types, such as plain string or int, return null at once
                // without reaching the switch.
                if (!lookup.TryGetValue(t, out key)) return null;

                // Each case creates a new instance. FormatterCache<T> in the resolver calls this
                // helper only once per T, so these constructors run at most once per type through
                // that path.
                switch (key)
                {
                    // Keys 0 to 2 use MessagePack's stock DictionaryFormatter, which writes a map
                    // of string keys to values. The value formatter comes from the resolver in the
                    // options at the time of the call. For key 0, that resolver returns
                    // PackedKeyValueFormatter when this resolver is part of the chain.
                    case 0: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue>();
                    case 1: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Microsoft.Extensions.Primitives.StringValues>();
                    case 2: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.SDK.Cookie>();
                    // Keys 3 to 11 create the enum formatters defined further down. Each one fixes
                    // the integer width used on the wire for its enum.
                    case 3: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue.eFlagsFormatter();
                    case 4: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlagsFormatter();
                    case 5: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlagsFormatter();
                    case 6: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlagsFormatter();
                    case 7: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.ClientConnectionTypesFormatter();
                    case 8: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.HttpStatusCodeFormatter();
                    case 9: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.MethodsFormatter();
                    case 10: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonFlagsFormatter();
                    case 11: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.RayFlagsFormatter();
                    // Keys 12 to 26 create the array-based formatters for classes and structs
                    // defined below.
                    case 12: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonInteropRequest.DataFilterDescriptorFormatter();
                    case 13: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValueFormatter();
                    case 14: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.CookieFormatter();
                    case 15: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.FormFileFormatter();
                    case 16: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonActionRequestFormatter();
                    case 17: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonActionResponseFormatter();
                    case 18: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonInteropRequestFormatter();
                    case 19: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonInteropResponseFormatter();
                    case 20: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.RestClientConnectionInfoFormatter();
                    case 21: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.SignalRClientConnectionInfoFormatter();
                    case 22: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.UnknownClientConnectionInfoFormatter();
                    case 23: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.gRPCClientConnectionInfoFormatter();
                    case 24: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.PhotonIdFormatter();
                    case 25: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.RayIdFormatter();
                    case 26: return new GeneratedMessagePackResolver.Welbelio.Glow.SDK.Photons.StreamInfoFormatter();
                    // No stored key reaches this branch, because keys 0 to 26 each have a case. A
                    // mismatched key therefore produces null rather than an exception.
                    default: return null;
                }
            }
        }

        /// <summary>
        /// The nested classes Welbelio, Glow and SDK mirror the namespace path of the SDK types.
        /// Each formatter therefore sits under a matching path, for example
        /// GeneratedMessagePackResolver.Welbelio.Glow.SDK.CookieFormatter for
        /// Welbelio.Glow.SDK.Cookie. These classes hold nothing beyond the nested formatters.
        /// </summary>
        internal class Welbelio
        {
            internal class Glow
            {
                internal class SDK
                {
                    /// <summary>
                    /// Groups the formatters for types nested inside PhotonInteropRequest. It
                    /// shares only its name with the SDK class and is not connected to it at
                    /// runtime.
                    /// </summary>
                    internal class PhotonInteropRequest
                    {
                        /// <summary>
                        /// Encodes DataFilterDescriptor as a six-element array. Where is at
                        /// position 0, OrderBy at 1, IsOrderByDescending at 2, Skip at 3, Take at 4
                        /// and TakeLast at 5.
                        /// </summary>
                        internal sealed class DataFilterDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonInteropRequest.DataFilterDescriptor>
                        {

                            /// <summary>
                            /// A null descriptor is written as a single nil instead of an array,
                            /// and Deserialize turns that nil back into null. The order of the
                            /// writes below is the wire contract. Swapping two writes makes any
                            /// reader that expects the current positions assign values to the wrong
                            /// fields.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonInteropRequest.DataFilterDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(6);
                                // Where is a byte array written as a MessagePack bin value, and
                                // Deserialize reads it back with ReadBytes. Both sides must keep
                                // treating it as binary, because ReadBytes does not accept a
                                // string token in its place.
                                writer.Write(value.Where);
                                // OrderBy uses the resolver's string formatter, so a null OrderBy
                                // costs one nil byte rather than being left out. Leaving it out
                                // would shift every later position down by one.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.OrderBy, options);
                                writer.Write(value.IsOrderByDescending);
                                // The nullable ints use the resolver's int? formatter, which
                                // writes nil for null and an integer otherwise. For example, Skip
                                // = 20 and Take = null write 20 at position 3 and nil at position
                                // 4.
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.Skip, options);
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.Take, options);
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.TakeLast, options);
                            }

                            /// <summary>
                            /// Reads into locals first and builds the descriptor only after the
                            /// whole array has been consumed. A short array leaves the later locals
                            /// at their defaults: a three-element array yields Skip, Take and
                            /// TakeLast all null.
                            /// </summary>
                            public global::Welbelio.Glow.SDK.PhotonInteropRequest.DataFilterDescriptor Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep raises the reader's nesting depth and throws once it
                                // passes the limit set in options.Security. The matching
                                // reader.Depth-- after the loop restores the count. Without that
                                // decrement, each descriptor read would leave the depth one level
                                // higher for everything read after it.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // ReadArrayHeader throws if the next token is not an array, so a
                                // descriptor encoded as a map with named keys cannot be read by
                                // this formatter.
                                var length = reader.ReadArrayHeader();
                                var __Where__ = default(byte[]);
                                var __OrderBy__ = default(string);
                                var __IsOrderByDescending__ = default(bool);
                                var __Skip__ = default(int?);
                                var __Take__ = default(int?);
                                var __TakeLast__ = default(int?);

                                // Position i selects the field, so values are matched by order
                                // rather than by name. Elements beyond index 5 fall to default and
                                // are skipped, so a longer array is still accepted and its extra
                                // data is ignored.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // ReadBytes returns null for a nil token, and the
                                            // null-conditional operator turns that into a null
                                            // array. Otherwise ToArray copies the bytes into a new
                                            // array that does not refer to the reader's input. An
                                            // empty bin therefore gives a zero-length array, which
                                            // stays distinct from null.
                                            __Where__ = reader.ReadBytes()?.ToArray();
                                            continue;
                                        case 1:
                                            // A nil at position 1 gives a null OrderBy.
                                            __OrderBy__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            // ReadBoolean throws if position 2 holds anything
                                            // other than true or false, including nil, so
                                            // IsOrderByDescending has no null form on the wire.
                                            __IsOrderByDescending__ = reader.ReadBoolean();
                                            continue;
                                        case 3:
                                            // The three int? positions accept either nil or an
                                            // integer that fits in Int32. A value such as
                                            // 3000000000 fails here instead of wrapping.
                                            __Skip__ = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
                                            continue;
                                        case 4:
                                            __Take__ = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
                                            continue;
                                        case 5:
                                            __TakeLast__ = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
                                            continue;
                                        default:
                                            // Skip consumes one whole element, including any
                                            // nested array or map, which keeps the reader aligned
                                            // on the next position.
                                            reader.Skip();
                                            continue;
                                    }
                                }

                                // Balances the DepthStep taken before the array header.
                                reader.Depth--;
                                // Properties are assigned only after every position has been read.
                                // If an exception occurs partway through the array, no descriptor
                                // is created.
                                var ____result = new global::Welbelio.Glow.SDK.PhotonInteropRequest.DataFilterDescriptor();
                                ____result.Where = __Where__;
                                ____result.OrderBy = __OrderBy__;
                                ____result.IsOrderByDescending = __IsOrderByDescending__;
                                ____result.Skip = __Skip__;
                                ____result.Take = __Take__;
                                ____result.TakeLast = __TakeLast__;
                                return ____result;
                            }

                        }

                        /// <summary>
                        /// Encodes the PackedKeyValue struct as Flags, PrimitiveValue, PackedValue
                        /// and Type at positions 0 to 3. It is a value type, so Serialize has no
                        /// null branch and Deserialize rejects nil.
                        /// </summary>
                        internal sealed class PackedKeyValueFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue>
                        {

                            /// <summary>
                            /// Writes all four slots unconditionally, so the header count of 4
                            /// always matches the number of elements that follow.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(4);
                                // Flags is written through the resolver. When this resolver is in
                                // the chain, that reaches eFlagsFormatter below, which writes the
                                // flags as a 32-bit integer.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue.eFlags>().Serialize(ref writer, value.Flags, options);
                                // PrimitiveValue is typed object, so its encoding depends on the
                                // object formatter that options.Resolver supplies. The reader must
                                // use a resolver with the same object handling to get an
                                // equivalent value back.
                                formatterResolver.GetFormatterWithVerify<object?>().Serialize(ref writer, value.PrimitiveValue, options);
                                // PackedValue is written as bin, next to PrimitiveValue. Each slot
                                // is written even when it is null or empty.
                                writer.Write(value.PackedValue);
                                // Type is encoded by the System.Type formatter of the resolver in
                                // options, not by any formatter in this file.
                                formatterResolver.GetFormatterWithVerify<global::System.Type?>().Serialize(ref writer, value.Type, options);
                            }

                            /// <summary>
                            /// A nil in this position throws InvalidOperationException, because a
                            /// struct result has no null to return. A single nil value inside a
                            /// Parameters map therefore aborts the whole request read.
                            /// </summary>
                            public global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // The struct is created before the loop and filled field by field.
                                // Because it is a local copy, a read that throws partway leaves
                                // nothing visible to the caller.
                                var ____result = new global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue();

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            ____result.Flags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue.eFlags>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            ____result.PrimitiveValue = formatterResolver.GetFormatterWithVerify<object?>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            // A nil PackedValue becomes a null array and an empty
                                            // bin becomes a zero-length array, so the two cases
                                            // stay distinct after a round trip.
                                            ____result.PackedValue = reader.ReadBytes()?.ToArray();
                                            continue;
                                        case 3:
                                            // A fifth element or more, if present, falls to
                                            // default below and is skipped after Type has been
                                            // read.
                                            ____result.Type = formatterResolver.GetFormatterWithVerify<global::System.Type?>().Deserialize(ref reader, options);
                                            continue;
                                        default:
                                            reader.Skip();
                                            continue;
                                    }
                                }

                                reader.Depth--;
                                // Returns a copy of the filled struct. Any position the array did
                                // not reach keeps the default value of its field.
                                return ____result;
                            }

                        }

                        /// <summary>
                        /// Holds only the eFlags formatter, placed under a path that matches the
                        /// nested enum type.
                        /// </summary>
                        internal struct PackedKeyValue
                        {

                            /// <summary>
                            /// eFlags is written as a 32-bit signed integer. MessagePackWriter
                            /// picks the shortest encoding for the actual value, so a small flag
                            /// combination such as 5 takes a single byte.
                            /// </summary>
                            internal sealed class eFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue.eFlags>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue.eFlags value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    writer.Write((Int32)value);
                                }

                                public global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue.eFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    // ReadInt32 accepts any MessagePack integer that fits in Int32
                                    // and throws for larger values. The cast does not check that
                                    // the number names defined flags, so unknown bits are kept as
                                    // they are.
                                    return (global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue.eFlags)reader.ReadInt32();
                                }

                            }

                        }
                    }

                    /// <summary>
                    /// Encodes a Cookie as nine positions. Domain, Path and SameSite use
                    /// string-interning formatters held by this instance, while Value uses the
                    /// resolver's plain string formatter. Decoded domains, paths and SameSite
                    /// values can therefore share one string instance across many cookies, but
                    /// cookie values are allocated separately.
                    /// </summary>
                    internal sealed class CookieFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Cookie>
                    {

                        /// <summary>
                        /// These interning formatters are created with this formatter object and
                        /// reused for every cookie it handles. When this formatter comes from
                        /// FormatterCache&lt;Cookie&gt;, a single instance serves the whole
                        /// process.
                        /// </summary>
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __DomainCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __PathCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __SameSiteCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.Cookie value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            // The layout is Domain at 0, Path at 1, Expires at 2, Secure at 3,
                            // HttpOnly at 4, MaxAge at 5, IsEssential at 6, Value at 7 and
                            // SameSite at 8. Moving a field here needs the same move in the switch
                            // in Deserialize.
                            writer.WriteArrayHeader(9);
                            this.__DomainCustomFormatter__.Serialize(ref writer, value.Domain, options);
                            this.__PathCustomFormatter__.Serialize(ref writer, value.Path, options);
                            // Expires and MaxAge are nullable, so an unset value is written as nil
                            // rather than as a placeholder date or span. For example, a cookie
                            // with Expires = null and MaxAge = 30 minutes writes nil at position 2
                            // and a TimeSpan value at position 5.
                            formatterResolver.GetFormatterWithVerify<global::System.DateTimeOffset?>().Serialize(ref writer, value.Expires, options);
                            // Each boolean is a single-byte true or false token. It is read back
                            // with ReadBoolean, which throws if the token at that position is not
                            // a boolean.
                            writer.Write(value.Secure);
                            writer.Write(value.HttpOnly);
                            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan?>().Serialize(ref writer, value.MaxAge, options);
                            writer.Write(value.IsEssential);
                            // Value is the only cookie string that does not go through an
                            // interning formatter.
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Value, options);
                            // SameSite is a string field here, interned like Domain and Path.
                            this.__SameSiteCustomFormatter__.Serialize(ref writer, value.SameSite, options);
                        }

                        /// <summary>
                        /// Assigns each field directly onto a new Cookie as it is read, so Cookie
                        /// needs an accessible parameterless constructor and settable properties.
                        /// Positions beyond 8 are skipped.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.Cookie Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            // Created before the loop. A throw at a later position leaves this
                            // partly filled object unreturned.
                            var ____result = new global::Welbelio.Glow.SDK.Cookie();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // Reads with the same interning formatter field that
                                        // Serialize uses for this position. A nil here yields a
                                        // null Domain.
                                        ____result.Domain = this.__DomainCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        ____result.Path = this.__PathCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 2:
                                        // A nil at position 2 leaves Expires null, and a
                                        // DateTimeOffset value restores the written date.
                                        ____result.Expires = formatterResolver.GetFormatterWithVerify<global::System.DateTimeOffset?>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        ____result.Secure = reader.ReadBoolean();
                                        continue;
                                    case 4:
                                        ____result.HttpOnly = reader.ReadBoolean();
                                        continue;
                                    case 5:
                                        // MaxAge mirrors Expires: nil stays null, otherwise the
                                        // TimeSpan is decoded by the resolver's formatter.
                                        ____result.MaxAge = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan?>().Deserialize(ref reader, options);
                                        continue;
                                    case 6:
                                        ____result.IsEssential = reader.ReadBoolean();
                                        continue;
                                    case 7:
                                        ____result.Value = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 8:
                                        ____result.SameSite = this.__SameSiteCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    default:
                                        reader.Skip();
                                        continue;
                                }
                            }

                            // Restores the depth counter before returning.
                            reader.Depth--;
                            return ____result;
                        }

                    }

                    /// <summary>
                    /// Encodes a FormFile as eight positions. The file content can be sent inline
                    /// in FileData or described by FileDataStreamInfo. This formatter writes both
                    /// slots every time, whichever of them is set.
                    /// </summary>
                    internal sealed class FormFileFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.FormFile>
                    {

                        /// <summary>
                        /// Four interning formatters, one for each string field except those in
                        /// Headers. They are reused for every file this instance encodes or
                        /// decodes.
                        /// </summary>
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ContentTypeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ContentDispositionCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __NameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __FileNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.FormFile value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            // The layout is ContentType at 0, ContentDisposition at 1, Headers at
                            // 2, Length at 3, Name at 4, FileName at 5, FileData at 6 and
                            // FileDataStreamInfo at 7.
                            writer.WriteArrayHeader(8);
                            this.__ContentTypeCustomFormatter__.Serialize(ref writer, value.ContentType, options);
                            this.__ContentDispositionCustomFormatter__.Serialize(ref writer, value.ContentDisposition, options);
                            // Headers goes through the resolver as Dictionary<string,
                            // StringValues>. In this resolver that is key 1, the stock
                            // DictionaryFormatter. The StringValues entries are formatted by
                            // whatever the resolver chain supplies for StringValues.
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Microsoft.Extensions.Primitives.StringValues>>().Serialize(ref writer, value.Headers, options);
                            // Length is written as a 64-bit integer and read with ReadInt64. A 3
                            // GiB length of 3221225472 fits, while an Int32 field would overflow
                            // at that size.
                            writer.Write(value.Length);
                            this.__NameCustomFormatter__.Serialize(ref writer, value.Name, options);
                            this.__FileNameCustomFormatter__.Serialize(ref writer, value.FileName, options);
                            // FileData is written as bin with writer.Write(byte[]). For a large
                            // inline file, the whole array is copied into the output buffer.
                            writer.Write(value.FileData);
                            // When this resolver is in the chain, StreamInfoFormatter below
                            // handles this slot and writes nil if FileDataStreamInfo is null.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Photons.StreamInfo>().Serialize(ref writer, value.FileDataStreamInfo, options);
                        }

                        /// <summary>
                        /// Collects the eight fields into locals and builds the FormFile after the
                        /// loop. A two-element array fills only ContentType and ContentDisposition
                        /// and leaves Length at 0 and the rest null.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.FormFile Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var __ContentType__ = default(string);
                            var __ContentDisposition__ = default(string);
                            var __Headers__ = default(global::System.Collections.Generic.Dictionary<string, global::Microsoft.Extensions.Primitives.StringValues>);
                            var __Length__ = default(long);
                            var __Name__ = default(string);
                            var __FileName__ = default(string);
                            var __FileData__ = default(byte[]);
                            var __FileDataStreamInfo__ = default(global::Welbelio.Glow.SDK.Photons.StreamInfo);

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __ContentType__ = this.__ContentTypeCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        __ContentDisposition__ = this.__ContentDispositionCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 2:
                                        // A nil map at position 2 leaves Headers null rather than
                                        // empty.
                                        __Headers__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Microsoft.Extensions.Primitives.StringValues>>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        // ReadInt64 accepts any integer token that fits a long,
                                        // whatever width the writer chose, because MessagePack
                                        // integers carry no fixed width.
                                        __Length__ = reader.ReadInt64();
                                        continue;
                                    case 4:
                                        __Name__ = this.__NameCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 5:
                                        __FileName__ = this.__FileNameCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 6:
                                        // The file bytes are copied out of the input. The
                                        // resulting array does not depend on the reader's buffer
                                        // after this call.
                                        __FileData__ = reader.ReadBytes()?.ToArray();
                                        continue;
                                    case 7:
                                        // A nil at position 7 leaves FileDataStreamInfo null.
                                        __FileDataStreamInfo__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Photons.StreamInfo>().Deserialize(ref reader, options);
                                        continue;
                                    default:
                                        reader.Skip();
                                        continue;
                                }
                            }

                            reader.Depth--;
                            // Construction waits until every position has been read. A throw from
                            // any inner formatter, such as a non-integer at position 3, means no
                            // FormFile is created.
                            var ____result = new global::Welbelio.Glow.SDK.FormFile();
                            ____result.ContentType = __ContentType__;
                            ____result.ContentDisposition = __ContentDisposition__;
                            ____result.Headers = __Headers__;
                            ____result.Length = __Length__;
                            ____result.Name = __Name__;
                            ____result.FileName = __FileName__;
                            ____result.FileData = __FileData__;
                            ____result.FileDataStreamInfo = __FileDataStreamInfo__;
                            return ____result;
                        }

                    }

                    /// <summary>
                    /// Handles PhotonActionRequest, the widest layout here at 38 positions. Most
                    /// routing strings and all the dictionary fields use formatter instances held
                    /// in fields of this class rather than the resolver. A different resolver in
                    /// options therefore does not change how those fields are encoded.
                    /// </summary>
                    internal sealed class PhotonActionRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonActionRequest>
                    {

                        /// <summary>
                        /// One formatter instance per field, created with this formatter and reused
                        /// across calls. Several fields share a formatter type but each has its own
                        /// instance.
                        /// </summary>
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __FullUrlCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ProtocolCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ContentTypeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        /// <summary>
                        /// PathBase and Params use the SDK's StringValues interning formatter. Its
                        /// encoding is defined in that type.
                        /// </summary>
                        private readonly global::Welbelio.Glow.SDK.Photons.Internal.StringValuesInterningFormatter __PathBaseCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Internal.StringValuesInterningFormatter();
                        private readonly global::Welbelio.Glow.SDK.Photons.Internal.StringValuesInterningFormatter __ParamsCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Internal.StringValuesInterningFormatter();
                        /// <summary>
                        /// Query, Form and Headers use the case-insensitive StringValues dictionary
                        /// formatter. Cookies and Files use the generic case-insensitive dictionary
                        /// formatter with Cookie and FormFile values. The encoding and the
                        /// dictionaries they produce are defined in those types.
                        /// </summary>
                        private readonly global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter __QueryCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter();
                        private readonly global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveRecyclableDictionaryFormatter<global::Welbelio.Glow.SDK.Cookie> __CookiesCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveRecyclableDictionaryFormatter<global::Welbelio.Glow.SDK.Cookie>();
                        private readonly global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter __FormCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter();
                        private readonly global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveRecyclableDictionaryFormatter<global::Welbelio.Glow.SDK.FormFile> __FilesCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveRecyclableDictionaryFormatter<global::Welbelio.Glow.SDK.FormFile>();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __RoutingKeyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ServiceNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ModuleNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ActionNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter __HeadersCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter();

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonActionRequest value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            // The 38 slots are laid out as follows: 0 to 13 hold identity, routing
                            // and connection info; 14 to 19 are six nils; 20 is
                            // CustomConnectionInfo; 21 to 31 hold the method, URL, content and
                            // request data; 32 to 35 are four nils; 36 is BodyStreamInfo; 37 is
                            // BodyZeroPayload. The count passed to the header must equal the
                            // number of writes that follow, or the next value in the stream is
                            // misread.
                            writer.WriteArrayHeader(38);
                            // Positions 0 to 4 (PhotonId, ParentPhotonIdNonce, RayFlags,
                            // PhotonFlags and Headers) appear in the same order in the action and
                            // interop request and response formatters in this file.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonId>().Serialize(ref writer, value.PhotonId, options);
                            // ParentPhotonIdNonce is written directly and read back with
                            // ReadUInt32, so it travels as an unsigned integer from 0 to
                            // 4294967295.
                            writer.Write(value.ParentPhotonIdNonce);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayFlags>().Serialize(ref writer, value.RayFlags, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonFlags>().Serialize(ref writer, value.PhotonFlags, options);
                            // Headers sits at position 4, between the flags and the routing
                            // strings, and uses this class's own case-insensitive dictionary
                            // formatter.
                            this.__HeadersCustomFormatter__.Serialize(ref writer, value.Headers, options);
                            this.__RoutingKeyCustomFormatter__.Serialize(ref writer, value.RoutingKey, options);
                            this.__ServiceNameCustomFormatter__.Serialize(ref writer, value.ServiceName, options);
                            this.__ModuleNameCustomFormatter__.Serialize(ref writer, value.ModuleName, options);
                            // OperationID is the only routing string that uses the resolver's
                            // plain string formatter rather than an interning instance.
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.OperationID, options);
                            this.__ActionNameCustomFormatter__.Serialize(ref writer, value.ActionName, options);
                            // ConnectionType is followed by three connection-info slots at 11, 12
                            // and 13, which are written regardless of its value. A null info
                            // object becomes nil through the connection formatters below.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.ClientConnectionTypes>().Serialize(ref writer, value.ConnectionType, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RestClientConnectionInfo>().Serialize(ref writer, value.RestConnectionInfo, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.gRPCClientConnectionInfo>().Serialize(ref writer, value.GRPCClientConnectionInfo, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.SignalRClientConnectionInfo>().Serialize(ref writer, value.SignalRConnectionInfo, options);
                            // Positions 14 to 19 are written as nil and have no property behind
                            // them. Deserialize has no case for them, so any value found there is
                            // skipped. These six slots keep CustomConnectionInfo at position 20.
                            writer.WriteNil();
                            writer.WriteNil();
                            writer.WriteNil();
                            writer.WriteNil();
                            writer.WriteNil();
                            writer.WriteNil();
                            // CustomConnectionInfo is typed object, so its bytes depend on the
                            // object formatter in the resolver chain. The receiving side must
                            // resolve object the same way to rebuild it.
                            formatterResolver.GetFormatterWithVerify<global::System.Object?>().Serialize(ref writer, value.CustomConnectionInfo, options);
                            // Method uses the Methods enum formatter and travels as an unsigned
                            // 64-bit integer.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Methods>().Serialize(ref writer, value.Method, options);
                            // FullUrl and Protocol each use their own interning instance.
                            this.__FullUrlCustomFormatter__.Serialize(ref writer, value.FullUrl, options);
                            this.__ProtocolCustomFormatter__.Serialize(ref writer, value.Protocol, options);
                            // ContentLength is long?, so a request with no known length writes
                            // nil. This stays distinct from a zero length, which writes 0.
                            formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.ContentLength, options);
                            this.__ContentTypeCustomFormatter__.Serialize(ref writer, value.ContentType, options);
                            // PathBase and Params are StringValues written by the SDK interning
                            // formatter. They are not plain strings on this side.
                            this.__PathBaseCustomFormatter__.Serialize(ref writer, value.PathBase, options);
                            this.__ParamsCustomFormatter__.Serialize(ref writer, value.Params, options);
                            this.__QueryCustomFormatter__.Serialize(ref writer, value.Query, options);
                            // Cookies and Files are case-insensitive dictionaries of Cookie and
                            // FormFile values. Each value inside them is encoded as the nine- or
                            // eight-position array of its own formatter when the dictionary
                            // formatter resolves values through options.
                            this.__CookiesCustomFormatter__.Serialize(ref writer, value.Cookies, options);
                            this.__FormCustomFormatter__.Serialize(ref writer, value.Form, options);
                            this.__FilesCustomFormatter__.Serialize(ref writer, value.Files, options);
                            // Positions 32 to 35 are four more nil slots with no case in
                            // Deserialize. They place BodyStreamInfo at 36 and BodyZeroPayload at
                            // 37.
                            writer.WriteNil();
                            writer.WriteNil();
                            writer.WriteNil();
                            writer.WriteNil();
                            // BodyStreamInfo takes position 36 and is nil when the property is
                            // null.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Photons.StreamInfo>().Serialize(ref writer, value.BodyStreamInfo, options);
                            // BodyZeroPayload is an ArraySegment<byte>, and the resolver's
                            // formatter for that type decides its encoding.
                            formatterResolver.GetFormatterWithVerify<global::System.ArraySegment<byte>>().Serialize(ref writer, value.BodyZeroPayload, options);
                        }

                        /// <summary>
                        /// Fills the request object directly as positions are read. The switch
                        /// jumps from 13 to 20 and from 31 to 36, so the nil placeholders fall to
                        /// default and are skipped. An array that ends after position 13 leaves the
                        /// method, URL and body properties at whatever values a new
                        /// PhotonActionRequest already has.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.PhotonActionRequest Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            // Created before the loop, so property setters run in wire order. A
                            // failure at, for example, position 28 throws after earlier properties
                            // were set, and the object is then discarded.
                            var ____result = new global::Welbelio.Glow.SDK.PhotonActionRequest();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ____result.PhotonId = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonId>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        // ReadUInt32 throws when the stored integer is negative or
                                        // above 4294967295, rather than wrapping.
                                        ____result.ParentPhotonIdNonce = reader.ReadUInt32();
                                        continue;
                                    case 2:
                                        ____result.RayFlags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        ____result.PhotonFlags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 4:
                                        ____result.Headers = this.__HeadersCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 5:
                                        ____result.RoutingKey = this.__RoutingKeyCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 6:
                                        ____result.ServiceName = this.__ServiceNameCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 7:
                                        ____result.ModuleName = this.__ModuleNameCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 8:
                                        ____result.OperationID = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 9:
                                        ____result.ActionName = this.__ActionNameCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 10:
                                        ____result.ConnectionType = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.ClientConnectionTypes>().Deserialize(ref reader, options);
                                        continue;
                                    case 11:
                                        // Each connection slot decodes independently. Nil gives
                                        // null, so a request can carry all three as null, or more
                                        // than one as non-null, without any check here against
                                        // ConnectionType.
                                        ____result.RestConnectionInfo = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RestClientConnectionInfo>().Deserialize(ref reader, options);
                                        continue;
                                    case 12:
                                        ____result.GRPCClientConnectionInfo = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.gRPCClientConnectionInfo>().Deserialize(ref reader, options);
                                        continue;
                                    case 13:
                                        ____result.SignalRConnectionInfo = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.SignalRClientConnectionInfo>().Deserialize(ref reader, options);
                                        continue;
                                    // Case 20 follows case 13 directly. Positions 14 to 19 reach
                                    // default and are skipped whatever they contain.
                                    case 20:
                                        ____result.CustomConnectionInfo = formatterResolver.GetFormatterWithVerify<global::System.Object?>().Deserialize(ref reader, options);
                                        continue;
                                    case 21:
                                        // Method is read through the resolver's Methods formatter,
                                        // so a non-integer at position 21 throws.
                                        ____result.Method = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Methods>().Deserialize(ref reader, options);
                                        continue;
                                    case 22:
                                        ____result.FullUrl = this.__FullUrlCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 23:
                                        ____result.Protocol = this.__ProtocolCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 24:
                                        // A nil at position 24 keeps ContentLength null.
                                        ____result.ContentLength = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                        continue;
                                    case 25:
                                        ____result.ContentType = this.__ContentTypeCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 26:
                                        ____result.PathBase = this.__PathBaseCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 27:
                                        ____result.Params = this.__ParamsCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 28:
                                        // The dictionary fields are read through the same
                                        // instances used for writing, which keeps encoding and
                                        // decoding symmetric for Query, Cookies, Form and Files.
                                        ____result.Query = this.__QueryCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 29:
                                        ____result.Cookies = this.__CookiesCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 30:
                                        ____result.Form = this.__FormCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 31:
                                        ____result.Files = this.__FilesCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    // Case 36 follows case 31. The four nil positions 32 to 35 are
                                    // skipped by default.
                                    case 36:
                                        ____result.BodyStreamInfo = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Photons.StreamInfo>().Deserialize(ref reader, options);
                                        continue;
                                    case 37:
                                        ____result.BodyZeroPayload = formatterResolver.GetFormatterWithVerify<global::System.ArraySegment<byte>>().Deserialize(ref reader, options);
                                        continue;
                                    default:
                                        // Catches the placeholder positions and any position
                                        // beyond 37, consuming one element each time.
                                        reader.Skip();
                                        continue;
                                }
                            }

                            reader.Depth--;
                            return ____result;
                        }

                    }

                    /// <summary>
                    /// Encodes PhotonActionResponse as 14 positions. Only Headers uses a formatter
                    /// instance of its own. Cookies go through the resolver's Dictionary&lt;string,
                    /// Cookie&gt; entry, key 2, unlike the case-insensitive cookie formatter used
                    /// for requests.
                    /// </summary>
                    internal sealed class PhotonActionResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonActionResponse>
                    {

                        private readonly global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter __HeadersCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter();

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonActionResponse value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            // After the shared first five positions, the layout is ResponseFlags
                            // at 5, StatusCode at 6, ActionResponseFlags at 7, RedirectUri at 8,
                            // ContentType at 9, Cookies at 10, BodyPayload at 11, BodyStreamId at
                            // 12 and ResponseCaching_VaryByQueryKeys at 13.
                            writer.WriteArrayHeader(14);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonId>().Serialize(ref writer, value.PhotonId, options);
                            writer.Write(value.ParentPhotonIdNonce);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayFlags>().Serialize(ref writer, value.RayFlags, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonFlags>().Serialize(ref writer, value.PhotonFlags, options);
                            this.__HeadersCustomFormatter__.Serialize(ref writer, value.Headers, options);
                            // ResponseFlags and ActionResponseFlags are separate enums, and the
                            // formatters below write each of them as one byte.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags>().Serialize(ref writer, value.ResponseFlags, options);
                            // StatusCode is written as Int32. A status of 404 takes more than one
                            // byte on the wire, since it is above 127, the largest positive
                            // fixint.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HttpStatusCode>().Serialize(ref writer, value.StatusCode, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlags>().Serialize(ref writer, value.ActionResponseFlags, options);
                            // RedirectUri and ContentType use the resolver's plain string
                            // formatter, without interning, unlike the request side's ContentType.
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RedirectUri, options);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ContentType, options);
                            // Through key 2, each cookie becomes the nine-position CookieFormatter
                            // array inside a map keyed by cookie name string.
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.Cookie>>().Serialize(ref writer, value.Cookies, options);
                            // BodyPayload is inline bin. BodyStreamId is an object slot, whose
                            // encoding depends on the resolver's object formatter.
                            writer.Write(value.BodyPayload);
                            formatterResolver.GetFormatterWithVerify<global::System.Object?>().Serialize(ref writer, value.BodyStreamId, options);
                            // VaryByQueryKeys is a string array. A null array writes nil and reads
                            // back as null, while an empty array reads back as empty.
                            formatterResolver.GetFormatterWithVerify<string[]?>().Serialize(ref writer, value.ResponseCaching_VaryByQueryKeys, options);
                        }

                        /// <summary>
                        /// Collects values into locals and constructs the response only once the
                        /// array has been consumed. A response read from a 7-element array gets a
                        /// StatusCode but leaves ActionResponseFlags at its default and
                        /// RedirectUri, ContentType, Cookies and the body fields null.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.PhotonActionResponse Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var __PhotonId__ = default(global::Welbelio.Glow.SDK.PhotonId);
                            var __ParentPhotonIdNonce__ = default(uint);
                            var __RayFlags__ = default(global::Welbelio.Glow.SDK.RayFlags);
                            var __PhotonFlags__ = default(global::Welbelio.Glow.SDK.PhotonFlags);
                            // Headers is read into the case-insensitive recyclable dictionary
                            // produced by the Headers formatter.
                            var __Headers__ = default(global::System.Collections.Generic.Dictionary<string, global::Microsoft.Extensions.Primitives.StringValues>);
                            var __ResponseFlags__ = default(global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags);
                            var __StatusCode__ = default(global::Welbelio.Glow.SDK.HttpStatusCode);
                            var __ActionResponseFlags__ = default(global::Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlags);
                            var __RedirectUri__ = default(string);
                            var __ContentType__ = default(string);
                            var __Cookies__ = default(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.Cookie>);
                            var __BodyPayload__ = default(byte[]);
                            var __BodyStreamId__ = default(object?);
                            var __ResponseCaching_VaryByQueryKeys__ = default(string[]);

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __PhotonId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonId>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        // Unsigned 32-bit read. A negative integer at position 1
                                        // throws here.
                                        __ParentPhotonIdNonce__ = reader.ReadUInt32();
                                        continue;
                                    case 2:
                                        __RayFlags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        __PhotonFlags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 4:
                                        __Headers__ = this.__HeadersCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 5:
                                        __ResponseFlags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 6:
                                        __StatusCode__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HttpStatusCode>().Deserialize(ref reader, options);
                                        continue;
                                    case 7:
                                        __ActionResponseFlags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 8:
                                        __RedirectUri__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 9:
                                        __ContentType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 10:
                                        // Decoded with the resolver's stock DictionaryFormatter,
                                        // so the resulting map compares keys with the default
                                        // comparer, unlike the request formatter's
                                        // case-insensitive cookie dictionary.
                                        __Cookies__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.Cookie>>().Deserialize(ref reader, options);
                                        continue;
                                    case 11:
                                        // Nil gives a null BodyPayload, and an empty bin gives an
                                        // empty array.
                                        __BodyPayload__ = reader.ReadBytes()?.ToArray();
                                        continue;
                                    case 12:
                                        // Decoded through the object formatter in options, so the
                                        // runtime type of BodyStreamId depends on that formatter.
                                        __BodyStreamId__ = formatterResolver.GetFormatterWithVerify<global::System.Object?>().Deserialize(ref reader, options);
                                        continue;
                                    case 13:
                                        __ResponseCaching_VaryByQueryKeys__ = formatterResolver.GetFormatterWithVerify<string[]?>().Deserialize(ref reader, options);
                                        continue;
                                    default:
                                        reader.Skip();
                                        continue;
                                }
                            }

                            reader.Depth--;
                            // All 14 values are assigned in one block after reading, so a throw
                            // before this point creates no response.
                            var ____result = new global::Welbelio.Glow.SDK.PhotonActionResponse();
                            ____result.PhotonId = __PhotonId__;
                            ____result.ParentPhotonIdNonce = __ParentPhotonIdNonce__;
                            ____result.RayFlags = __RayFlags__;
                            ____result.PhotonFlags = __PhotonFlags__;
                            ____result.Headers = __Headers__;
                            ____result.ResponseFlags = __ResponseFlags__;
                            ____result.StatusCode = __StatusCode__;
                            ____result.ActionResponseFlags = __ActionResponseFlags__;
                            ____result.RedirectUri = __RedirectUri__;
                            ____result.ContentType = __ContentType__;
                            ____result.Cookies = __Cookies__;
                            ____result.BodyPayload = __BodyPayload__;
                            ____result.BodyStreamId = __BodyStreamId__;
                            ____result.ResponseCaching_VaryByQueryKeys = __ResponseCaching_VaryByQueryKeys__;
                            return ____result;
                        }

                    }

                    /// <summary>
                    /// Encodes PhotonInteropRequest as 12 positions: the five shared header fields,
                    /// the routing strings, then Parameters and Filter. Parameters is a
                    /// Dictionary&lt;string, PackedKeyValue&gt; reached through key 0 of this
                    /// resolver, so each value in it is written by PackedKeyValueFormatter.
                    /// </summary>
                    internal sealed class PhotonInteropRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonInteropRequest>
                    {

                        private readonly global::MessagePack.Formatters.StringInterningFormatter __RoutingKeyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ServiceNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ModuleNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ActionNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                        /// <summary>
                        /// Only the header dictionary has its own formatter instance here.
                        /// Parameters and Filter go through the resolver.
                        /// </summary>
                        private readonly global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter __HeadersCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter();

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonInteropRequest value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            writer.WriteArrayHeader(12);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonId>().Serialize(ref writer, value.PhotonId, options);
                            writer.Write(value.ParentPhotonIdNonce);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayFlags>().Serialize(ref writer, value.RayFlags, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonFlags>().Serialize(ref writer, value.PhotonFlags, options);
                            // Positions 5 to 9 carry the same routing strings as the action
                            // request, in the same order and with the same interning.
                            this.__HeadersCustomFormatter__.Serialize(ref writer, value.Headers, options);
                            this.__RoutingKeyCustomFormatter__.Serialize(ref writer, value.RoutingKey, options);
                            this.__ServiceNameCustomFormatter__.Serialize(ref writer, value.ServiceName, options);
                            this.__ModuleNameCustomFormatter__.Serialize(ref writer, value.ModuleName, options);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.OperationID, options);
                            this.__ActionNameCustomFormatter__.Serialize(ref writer, value.ActionName, options);
                            // Each dictionary value becomes a four-element PackedKeyValue array
                            // inside the map. For two parameters, the map holds two string keys,
                            // each followed by such an array.
                            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue>>().Serialize(ref writer, value.Parameters, options);
                            // Filter may be null. In that case DataFilterDescriptorFormatter
                            // writes a single nil at position 11.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonInteropRequest.DataFilterDescriptor>().Serialize(ref writer, value.Filter, options);
                        }

                        /// <summary>
                        /// Reads directly into a new request. Positions 0 to 9 mean the same as in
                        /// the action request, but positions 10 and 11 differ, so an action request
                        /// array does not decode as an interop request.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.PhotonInteropRequest Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var ____result = new global::Welbelio.Glow.SDK.PhotonInteropRequest();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ____result.PhotonId = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonId>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        ____result.ParentPhotonIdNonce = reader.ReadUInt32();
                                        continue;
                                    case 2:
                                        ____result.RayFlags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        ____result.PhotonFlags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 4:
                                        ____result.Headers = this.__HeadersCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 5:
                                        ____result.RoutingKey = this.__RoutingKeyCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 6:
                                        ____result.ServiceName = this.__ServiceNameCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 7:
                                        ____result.ModuleName = this.__ModuleNameCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 8:
                                        ____result.OperationID = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 9:
                                        ____result.ActionName = this.__ActionNameCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 10:
                                        // A nil map here yields a null Parameters dictionary. A
                                        // nil value inside the map throws, because
                                        // PackedKeyValueFormatter rejects nil for its struct.
                                        ____result.Parameters = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.SDK.PhotonInteropRequest.PackedKeyValue>>().Deserialize(ref reader, options);
                                        continue;
                                    case 11:
                                        // A nil at position 11 leaves Filter null, and a
                                        // descriptor array is read by
                                        // DataFilterDescriptorFormatter when this resolver is in
                                        // the chain.
                                        ____result.Filter = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonInteropRequest.DataFilterDescriptor>().Deserialize(ref reader, options);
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

                    /// <summary>
                    /// Encodes PhotonInteropResponse as 12 positions: the shared five, then
                    /// ResponseFlags, StatusCode, MsgType, InteropResponseFlags, Payload,
                    /// PayloadStreamId and PayloadStreamLength. Positions 5 and 6 match the action
                    /// response, while positions 7 onward differ.
                    /// </summary>
                    internal sealed class PhotonInteropResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonInteropResponse>
                    {

                        private readonly global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter __HeadersCustomFormatter__ = new global::Welbelio.Glow.SDK.Photons.Formatters.CaseInsensitiveStringValueRecyclableDictionaryFormatter();

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonInteropResponse value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            writer.WriteArrayHeader(12);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonId>().Serialize(ref writer, value.PhotonId, options);
                            writer.Write(value.ParentPhotonIdNonce);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayFlags>().Serialize(ref writer, value.RayFlags, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonFlags>().Serialize(ref writer, value.PhotonFlags, options);
                            this.__HeadersCustomFormatter__.Serialize(ref writer, value.Headers, options);
                            // ResponseFlags and StatusCode keep the positions and widths used by
                            // PhotonActionResponseFormatter, one byte and Int32 respectively.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags>().Serialize(ref writer, value.ResponseFlags, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HttpStatusCode>().Serialize(ref writer, value.StatusCode, options);
                            // MsgType is encoded by the System.Type formatter of the resolver in
                            // options, not by a formatter in this file.
                            formatterResolver.GetFormatterWithVerify<global::System.Type?>().Serialize(ref writer, value.MsgType, options);
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlags>().Serialize(ref writer, value.InteropResponseFlags, options);
                            // Payload is inline bin, followed by PayloadStreamId and
                            // PayloadStreamLength in the next two slots. PayloadStreamLength is
                            // nil when null.
                            writer.Write(value.Payload);
                            formatterResolver.GetFormatterWithVerify<global::System.Object?>().Serialize(ref writer, value.PayloadStreamId, options);
                            formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.PayloadStreamLength, options);
                        }

                        /// <summary>
                        /// Locals are filled by position and copied onto a new response after the
                        /// loop. A nil PayloadStreamLength stays null rather than becoming 0.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.PhotonInteropResponse Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var __PhotonId__ = default(global::Welbelio.Glow.SDK.PhotonId);
                            var __ParentPhotonIdNonce__ = default(uint);
                            var __RayFlags__ = default(global::Welbelio.Glow.SDK.RayFlags);
                            var __PhotonFlags__ = default(global::Welbelio.Glow.SDK.PhotonFlags);
                            var __Headers__ = default(global::System.Collections.Generic.Dictionary<string, global::Microsoft.Extensions.Primitives.StringValues>);
                            var __ResponseFlags__ = default(global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags);
                            var __StatusCode__ = default(global::Welbelio.Glow.SDK.HttpStatusCode);
                            var __MsgType__ = default(global::System.Type?);
                            var __InteropResponseFlags__ = default(global::Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlags);
                            var __Payload__ = default(byte[]);
                            var __PayloadStreamId__ = default(object?);
                            var __PayloadStreamLength__ = default(long?);

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        __PhotonId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonId>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        __ParentPhotonIdNonce__ = reader.ReadUInt32();
                                        continue;
                                    case 2:
                                        __RayFlags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        __PhotonFlags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 4:
                                        __Headers__ = this.__HeadersCustomFormatter__.Deserialize(ref reader, options);
                                        continue;
                                    case 5:
                                        __ResponseFlags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 6:
                                        __StatusCode__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HttpStatusCode>().Deserialize(ref reader, options);
                                        continue;
                                    case 7:
                                        __MsgType__ = formatterResolver.GetFormatterWithVerify<global::System.Type?>().Deserialize(ref reader, options);
                                        continue;
                                    case 8:
                                        __InteropResponseFlags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlags>().Deserialize(ref reader, options);
                                        continue;
                                    case 9:
                                        // Copies the payload bytes out of the input, so a nil
                                        // gives null and an empty bin gives a zero-length array.
                                        __Payload__ = reader.ReadBytes()?.ToArray();
                                        continue;
                                    case 10:
                                        __PayloadStreamId__ = formatterResolver.GetFormatterWithVerify<global::System.Object?>().Deserialize(ref reader, options);
                                        continue;
                                    case 11:
                                        // A nil at position 11 leaves the length unknown, while a
                                        // number restores it as a long.
                                        __PayloadStreamLength__ = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                        continue;
                                    default:
                                        reader.Skip();
                                        continue;
                                }
                            }

                            reader.Depth--;
                            // Built only after all positions are read, so a throw from any nested
                            // read, such as the Type formatter at position 7, produces no response
                            // object.
                            var ____result = new global::Welbelio.Glow.SDK.PhotonInteropResponse();
                            ____result.PhotonId = __PhotonId__;
                            ____result.ParentPhotonIdNonce = __ParentPhotonIdNonce__;
                            ____result.RayFlags = __RayFlags__;
                            ____result.PhotonFlags = __PhotonFlags__;
                            ____result.Headers = __Headers__;
                            ____result.ResponseFlags = __ResponseFlags__;
                            ____result.StatusCode = __StatusCode__;
                            ____result.MsgType = __MsgType__;
                            ____result.InteropResponseFlags = __InteropResponseFlags__;
                            ____result.Payload = __Payload__;
                            ____result.PayloadStreamId = __PayloadStreamId__;
                            ____result.PayloadStreamLength = __PayloadStreamLength__;
                            return ____result;
                        }

                    }

                    /// <summary>
                    /// Encodes REST connection details as five positions: LocalIpAddress,
                    /// LocalPort, RemoteIpAddress, RemotePort and ClientId. The SignalR, unknown
                    /// and gRPC formatters below use the same layout, so the bytes alone do not
                    /// tell these types apart. Which type is produced depends on the slot being
                    /// read, such as position 11 of PhotonActionRequest for REST.
                    /// </summary>
                    internal sealed class RestClientConnectionInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.RestClientConnectionInfo>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.RestClientConnectionInfo value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            writer.WriteArrayHeader(5);
                            // Addresses travel as plain strings. Any textual form passes through
                            // unchanged, and no parsing happens here.
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LocalIpAddress, options);
                            // Ports are written directly and read with ReadUInt16, so they fit 0
                            // to 65535. Port 8080 takes three bytes: a uint16 marker plus two
                            // value bytes.
                            writer.Write(value.LocalPort);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RemoteIpAddress, options);
                            writer.Write(value.RemotePort);
                            // ClientId uses the resolver's string formatter, so a null ClientId
                            // writes nil and reads back as null.
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ClientId, options);
                        }

                        /// <summary>
                        /// Assigns fields as they arrive. A four-element array leaves ClientId
                        /// null, and a sixth element is skipped.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.RestClientConnectionInfo Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var ____result = new global::Welbelio.Glow.SDK.RestClientConnectionInfo();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ____result.LocalIpAddress = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        // ReadUInt16 throws for a value such as 70000 or a
                                        // negative number instead of truncating it.
                                        ____result.LocalPort = reader.ReadUInt16();
                                        continue;
                                    case 2:
                                        ____result.RemoteIpAddress = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        ____result.RemotePort = reader.ReadUInt16();
                                        continue;
                                    case 4:
                                        ____result.ClientId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    default:
                                        reader.Skip();
                                        continue;
                                }
                            }

                            // Restores the depth before returning the connection info.
                            reader.Depth--;
                            return ____result;
                        }

                    }

                    /// <summary>
                    /// Uses the same five-position layout as the REST formatter, and this type
                    /// fills position 13 of PhotonActionRequest. Only the type produced on read
                    /// differs.
                    /// </summary>
                    internal sealed class SignalRClientConnectionInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.SignalRClientConnectionInfo>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.SignalRClientConnectionInfo value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            writer.WriteArrayHeader(5);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LocalIpAddress, options);
                            writer.Write(value.LocalPort);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RemoteIpAddress, options);
                            writer.Write(value.RemotePort);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ClientId, options);
                        }

                        /// <summary>
                        /// Decodes into SignalRClientConnectionInfo. The array matches the REST
                        /// layout position for position, so a layout change in one of these
                        /// connection formatters leaves the other three unchanged.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.SignalRClientConnectionInfo Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var ____result = new global::Welbelio.Glow.SDK.SignalRClientConnectionInfo();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ____result.LocalIpAddress = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        // Same unsigned 16-bit port read as the REST formatter,
                                        // with the same range limit.
                                        ____result.LocalPort = reader.ReadUInt16();
                                        continue;
                                    case 2:
                                        ____result.RemoteIpAddress = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        ____result.RemotePort = reader.ReadUInt16();
                                        continue;
                                    case 4:
                                        ____result.ClientId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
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

                    /// <summary>
                    /// Uses the same five-position layout again, under key 22 of the lookup.
                    /// </summary>
                    internal sealed class UnknownClientConnectionInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.UnknownClientConnectionInfo>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.UnknownClientConnectionInfo value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            writer.WriteArrayHeader(5);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LocalIpAddress, options);
                            writer.Write(value.LocalPort);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RemoteIpAddress, options);
                            writer.Write(value.RemotePort);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ClientId, options);
                        }

                        /// <summary>
                        /// Nil decodes to null. Otherwise the five positions fill the same
                        /// properties as the other connection formatters.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.UnknownClientConnectionInfo Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var ____result = new global::Welbelio.Glow.SDK.UnknownClientConnectionInfo();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ____result.LocalIpAddress = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        ____result.LocalPort = reader.ReadUInt16();
                                        continue;
                                    case 2:
                                        ____result.RemoteIpAddress = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        ____result.RemotePort = reader.ReadUInt16();
                                        continue;
                                    case 4:
                                        ____result.ClientId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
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

                    /// <summary>
                    /// gRPC variant with the same five positions, written at position 12 of
                    /// PhotonActionRequest.
                    /// </summary>
                    internal sealed class gRPCClientConnectionInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.gRPCClientConnectionInfo>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.gRPCClientConnectionInfo value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var formatterResolver = options.Resolver;
                            writer.WriteArrayHeader(5);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LocalIpAddress, options);
                            writer.Write(value.LocalPort);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RemoteIpAddress, options);
                            writer.Write(value.RemotePort);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ClientId, options);
                        }

                        /// <summary>
                        /// Decodes into gRPCClientConnectionInfo, skipping any position past 4.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.gRPCClientConnectionInfo Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var ____result = new global::Welbelio.Glow.SDK.gRPCClientConnectionInfo();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ____result.LocalIpAddress = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        ____result.LocalPort = reader.ReadUInt16();
                                        continue;
                                    case 2:
                                        ____result.RemoteIpAddress = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        ____result.RemotePort = reader.ReadUInt16();
                                        continue;
                                    case 4:
                                        ____result.ClientId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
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

                    /// <summary>
                    /// Encodes the PhotonId struct as RayId followed by Nonce. Since RayId is
                    /// itself an array of Nonce1 and Nonce2, the result nests: a PhotonId with
                    /// RayId (1, 2) and Nonce 3 becomes [[1, 2], 3].
                    /// </summary>
                    internal sealed class PhotonIdFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonId>
                    {

                        /// <summary>
                        /// Has no null check because PhotonId is a value type.
                        /// </summary>
                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonId value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            var formatterResolver = options.Resolver;
                            writer.WriteArrayHeader(2);
                            // RayId is resolved through options rather than by calling
                            // RayIdFormatter directly, so the nested encoding depends on the
                            // resolver in use.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayId>().Serialize(ref writer, value.RayId, options);
                            writer.Write(value.Nonce);
                        }

                        /// <summary>
                        /// Nil throws because the struct cannot be null. The DepthStep here and the
                        /// one in RayIdFormatter count two levels for a single PhotonId, which
                        /// matters near the depth limit in options.Security.
                        /// </summary>
                        public global::Welbelio.Glow.SDK.PhotonId Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                            }

                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var ____result = new global::Welbelio.Glow.SDK.PhotonId();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        ____result.RayId = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.RayId>().Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        // Nonce is read as UInt32, so a stored value above
                                        // 4294967295 throws.
                                        ____result.Nonce = reader.ReadUInt32();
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

                    /// <summary>
                    /// Encodes RayId as two unsigned 64-bit numbers. Small values stay short: RayId
                    /// (1, 2) takes three bytes, a one-byte array header and two positive fixints.
                    /// </summary>
                    internal sealed class RayIdFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.RayId>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.RayId value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // Unlike the other object formatters, this one never touches
                            // options.Resolver, because both fields are primitive.
                            writer.WriteArrayHeader(2);
                            writer.Write(value.Nonce1);
                            writer.Write(value.Nonce2);
                        }

                        public global::Welbelio.Glow.SDK.RayId Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (reader.TryReadNil())
                            {
                                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                            }

                            options.Security.DepthStep(ref reader);
                            // No resolver is fetched here either. Depth is still stepped, so a
                            // RayId nested in a PhotonId counts as its own level.
                            var length = reader.ReadArrayHeader();
                            var ____result = new global::Welbelio.Glow.SDK.RayId();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // ReadUInt64 accepts any non-negative integer the writer
                                        // produced, up to 18446744073709551615, and throws on a
                                        // negative number.
                                        ____result.Nonce1 = reader.ReadUInt64();
                                        continue;
                                    case 1:
                                        ____result.Nonce2 = reader.ReadUInt64();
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

                    /// <summary>
                    /// Groups the formatters for types in the Welbelio.Glow.SDK.Photons namespace.
                    /// </summary>
                    internal class Photons
                    {

                        /// <summary>
                        /// Encodes StreamInfo as ClientId, StreamToken and StreamLength at
                        /// positions 0 to 2. It is reached through the resolver from FormFile
                        /// position 7 and PhotonActionRequest position 36.
                        /// </summary>
                        internal sealed class StreamInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Photons.StreamInfo>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.Photons.StreamInfo value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ClientId, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.StreamToken, options);
                                // StreamLength is long?, so an unknown length writes nil while a
                                // known empty stream writes 0.
                                formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.StreamLength, options);
                            }

                            /// <summary>
                            /// A nil StreamInfo decodes to null, which the enclosing formatters
                            /// store as it is. A fourth element, if present, is skipped.
                            /// </summary>
                            public global::Welbelio.Glow.SDK.Photons.StreamInfo Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var ____result = new global::Welbelio.Glow.SDK.Photons.StreamInfo();

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            ____result.ClientId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            ____result.StreamToken = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            ____result.StreamLength = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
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

                    }

                    /// <summary>
                    /// Holds the formatter for the flags enum nested in PhotonActionResponse.
                    /// </summary>
                    internal class PhotonActionResponse
                    {

                        /// <summary>
                        /// Writes the flags as a byte and reads them with ReadByte, which throws
                        /// for values outside 0 to 255. For example, flags value 3 becomes a single
                        /// positive fixint byte.
                        /// </summary>
                        internal sealed class PhotonActionResponseFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlags>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlags value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                writer.Write((Byte)value);
                            }

                            public global::Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                return (global::Welbelio.Glow.SDK.PhotonActionResponse.PhotonActionResponseFlags)reader.ReadByte();
                            }

                        }

                    }

                    internal class PhotonInteropResponse
                    {

                        /// <summary>
                        /// Uses the same one-byte scheme for the interop response flags. The cast
                        /// back does not check that the bits name defined members.
                        /// </summary>
                        internal sealed class PhotonInteropResponseFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlags>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlags value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                writer.Write((Byte)value);
                            }

                            public global::Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                return (global::Welbelio.Glow.SDK.PhotonInteropResponse.PhotonInteropResponseFlags)reader.ReadByte();
                            }

                        }

                    }

                    internal class PhotonResponse
                    {

                        /// <summary>
                        /// Handles the response flags shown at position 5 of both the action and
                        /// interop responses, encoded as one byte.
                        /// </summary>
                        internal sealed class PhotonResponseFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                writer.Write((Byte)value);
                            }

                            public global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                return (global::Welbelio.Glow.SDK.PhotonResponse.PhotonResponseFlags)reader.ReadByte();
                            }

                        }

                    }

                    /// <summary>
                    /// ClientConnectionTypes travels as one byte. A value such as 2 decodes
                    /// directly by cast, with no check that it names a defined member.
                    /// </summary>
                    internal sealed class ClientConnectionTypesFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.ClientConnectionTypes>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.ClientConnectionTypes value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            writer.Write((Byte)value);
                        }

                        public global::Welbelio.Glow.SDK.ClientConnectionTypes Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            return (global::Welbelio.Glow.SDK.ClientConnectionTypes)reader.ReadByte();
                        }

                    }

                    /// <summary>
                    /// Status codes travel as Int32, so any value in int range, including a
                    /// nonstandard code such as 599, comes back unchanged.
                    /// </summary>
                    internal sealed class HttpStatusCodeFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HttpStatusCode>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.HttpStatusCode value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            writer.Write((Int32)value);
                        }

                        public global::Welbelio.Glow.SDK.HttpStatusCode Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            return (global::Welbelio.Glow.SDK.HttpStatusCode)reader.ReadInt32();
                        }

                    }

                    /// <summary>
                    /// Methods is written as UInt64 and read with ReadUInt64, the widest width
                    /// among these enum formatters. A value with the top bit set still comes back,
                    /// because the read is unsigned.
                    /// </summary>
                    internal sealed class MethodsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Methods>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.Methods value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            writer.Write((UInt64)value);
                        }

                        public global::Welbelio.Glow.SDK.Methods Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            return (global::Welbelio.Glow.SDK.Methods)reader.ReadUInt64();
                        }

                    }

                    /// <summary>
                    /// PhotonFlags is a 16-bit unsigned value on the wire, and ReadUInt16 throws
                    /// for 65536 or more.
                    /// </summary>
                    internal sealed class PhotonFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonFlags>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonFlags value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            writer.Write((UInt16)value);
                        }

                        public global::Welbelio.Glow.SDK.PhotonFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            return (global::Welbelio.Glow.SDK.PhotonFlags)reader.ReadUInt16();
                        }

                    }

                    /// <summary>
                    /// RayFlags uses the same 16-bit unsigned scheme as PhotonFlags and appears at
                    /// position 2 of each request and response formatter here.
                    /// </summary>
                    internal sealed class RayFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.RayFlags>
                    {

                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.SDK.RayFlags value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            writer.Write((UInt16)value);
                        }

                        public global::Welbelio.Glow.SDK.RayFlags Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            return (global::Welbelio.Glow.SDK.RayFlags)reader.ReadUInt16();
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
