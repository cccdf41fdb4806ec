/*
 * Supplies MessagePack formatters for the diff-patch types, TimespanEx and the two percentile
 * generics. GetFormatter<T> reads a per-type static cache. That cache is filled once by looking T
 * up first among exact types and then among open generic definitions; unknown types give null.
 * Each formatter writes its object as a positional array and reads it back by index, so the
 * element order in Serialize is the wire format and must stay in step with Deserialize. Formatters
 * fetch their element formatters from options.Resolver on every call.
 */
#nullable enable
#pragma warning disable 168 // variable declared but not used
#pragma warning disable 219 // variable assigned but not used
#pragma warning disable 612 // Disable obsolete 警告
#pragma warning disable 628 // Disable "member is unmanaged" error.

#pragma warning disable SA1312 // legacy generator uses underscore

namespace MessagePack
{
    using System;
    using MessagePack;

    internal class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// Private, so Instance is the only object of this resolver.
        /// </summary>
        GeneratedMessagePackResolver()
        {
        }

        public global::MessagePack.Formatters.IMessagePackFormatter<T>? GetFormatter<T>()
        {
            // A null result lets a composite resolver go on to its next resolver.
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// The single shared resolver; the formatter cache behind it is static, so every use sees
        /// the same formatters.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        /// <summary>
        /// The static constructor runs once per closed T, so each lookup and reflection call below
        /// happens at most once per type, and a null result is cached as well.
        /// </summary>
        static class FormatterCache<T>
        {
            /// <summary>
            /// Stays null when GetFormatter has no match for T.
            /// </summary>
            public static readonly global::MessagePack.Formatters.IMessagePackFormatter<T>? Formatter;

            static FormatterCache()
            {
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                if (f != null)
                {
                    // Each case builds a formatter for exactly the matched type, so this cast
                    // holds for every entry in both tables.
                    Formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        static class GeneratedMessagePackResolverGetFormatterHelper
        {
            /// <summary>
            /// Maps each handled closed type to a case number of the first switch in GetFormatter;
            /// the numbers mean nothing else and must match those cases.
            /// </summary>
            static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> closedTypeLookup = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(5)
            {
                {typeof(global::System.Collections.Generic.List<global::Welbelio.Tools.DiffMatchPatch.Diff>), 0 },
                {typeof(global::Welbelio.Tools.DiffMatchPatch.Operation), 1 },
                {typeof(global::Welbelio.Tools.DiffMatchPatch.Diff), 2 },
                {typeof(global::Welbelio.Tools.DiffMatchPatch.Patch), 3 },
                {typeof(global::Welbelio.TimespanEx), 4 },
            };

            /// <summary>
            /// Keyed by generic type definitions, so any MetricsPercentiles&lt;X&gt; or
            /// MetricsPercentiles1&lt;X&gt; matches whatever X is.
            /// </summary>
            static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> openTypeLookup = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(2)
            {
                {typeof(global::Welbelio.MetricsPercentiles<>), 0 },
                {typeof(global::Welbelio.MetricsPercentiles1<>), 1 },
            };

            internal static object? GetFormatter(System.Type t)
            {
                int key;
                if (closedTypeLookup.TryGetValue(t, out key))
                {
                    switch (key)
                    {
                        // Reuses the library's generic list formatter; the Diff elements go
                        // through whatever formatter the resolver supplies for Diff.
                        case 0: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Tools.DiffMatchPatch.Diff>();
                        case 1: return new global::MessagePack.GeneratedMessagePackResolver.Welbelio.Tools.DiffMatchPatch.OperationFormatter();
                        case 2: return new global::MessagePack.GeneratedMessagePackResolver.Welbelio.Tools.DiffMatchPatch.DiffFormatter();
                        case 3: return new global::MessagePack.GeneratedMessagePackResolver.Welbelio.Tools.DiffMatchPatch.PatchFormatter();
                        // Returns the shared Instance rather than a new formatter.
                        case 4: return global::MessagePack.Formatters.TimespanExFormatter.Instance;
                        default: return null;
                    }
                }

                // IsGenericType is checked first because GetGenericTypeDefinition throws on
                // non-generic types. For MetricsPercentiles<double> the definition
                // MetricsPercentiles<> gives key 0, and MakeGenericType with double builds
                // MetricsPercentilesFormatter<double>, which is created by reflection because X is
                // known only at run time.
                if (t.IsGenericType && openTypeLookup.TryGetValue(t.GetGenericTypeDefinition(), out key))
                {
                    switch (key)
                    {
                        case 0: return global::System.Activator.CreateInstance(typeof(global::MessagePack.GeneratedMessagePackResolver.Welbelio.MetricsPercentilesFormatter<>).MakeGenericType(t.GenericTypeArguments));
                        case 1: return global::System.Activator.CreateInstance(typeof(global::MessagePack.GeneratedMessagePackResolver.Welbelio.MetricsPercentiles1Formatter<>).MakeGenericType(t.GenericTypeArguments));
                        default: return null;
                    }
                }

                // Null when the type is in neither table, including closed generics of other
                // definitions.
                return null;
            }
        }

        /// <summary>
        /// Nests the formatters under paths that mirror their types' namespaces. Inside this
        /// resolver the name Welbelio refers to this class, so the real namespace is written with
        /// global::.
        /// </summary>
        internal class Welbelio
        {
            /// <summary>
            /// Writes a MetricsPercentiles&lt;T&gt; as an eight-element array in percentile order
            /// P0, P25, P50, P75, P90, P95, P99, P100.
            /// </summary>
            internal sealed class MetricsPercentilesFormatter<T> : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.MetricsPercentiles<T>>
            {
                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.MetricsPercentiles<T> value, global::MessagePack.MessagePackSerializerOptions options)
                {
                    var resolver = options.Resolver;
                    // The header count must equal the number of values written after it, or
                    // readers lose their place in the stream.
                    writer.WriteArrayHeader(8);
                    // Element formatters come from options.Resolver; GetFormatterWithVerify throws
                    // if that resolver has none for T.
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P0, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P25, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P50, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P75, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P90, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P95, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P99, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P100, options);
                }

                public global::Welbelio.MetricsPercentiles<T> Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                {
                    // A nil is rejected with an exception instead of being read as a default
                    // value.
                    if (reader.TryReadNil())
                    {
                        throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                    }

                    // DepthStep raises the reader's nesting depth and enforces the depth limit in
                    // the options; the matching decrement follows the loop.
                    options.Security.DepthStep(ref reader);
                    var resolver = options.Resolver;
                    var length = reader.ReadArrayHeader();
                    // Fields not present in the array keep default(T).
                    var result = default(global::Welbelio.MetricsPercentiles<T>);

                    // Position decides the field. An array of three fills P0, P25 and P50 and
                    // leaves the rest at default. An array of ten fills all eight fields and skips
                    // the last two elements, so the reader still ends after the array.
                    for (int i = 0; i < length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                result.P0 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 1:
                                result.P25 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 2:
                                result.P50 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 3:
                                result.P75 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 4:
                                result.P90 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 5:
                                result.P95 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 6:
                                result.P99 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 7:
                                result.P100 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            default:
                                reader.Skip();
                                break;
                        }
                    }

                    // Undoes the DepthStep so that following values are checked against the right
                    // depth.
                    reader.Depth--;
                    return result;
                }
            }

            /// <summary>
            /// Uses the same scheme with five elements: P0, P50, P75, P95, P100.
            /// </summary>
            internal sealed class MetricsPercentiles1Formatter<T> : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.MetricsPercentiles1<T>>
            {
                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.MetricsPercentiles1<T> value, global::MessagePack.MessagePackSerializerOptions options)
                {
                    var resolver = options.Resolver;
                    // The header count of five must match the five values written below.
                    writer.WriteArrayHeader(5);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P0, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P50, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P75, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P95, options);
                    resolver.GetFormatterWithVerify<T>().Serialize(ref writer, value.P100, options);
                }

                public global::Welbelio.MetricsPercentiles1<T> Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                {
                    // A nil is rejected here just as in the eight-field formatter.
                    if (reader.TryReadNil())
                    {
                        throw new global::System.InvalidOperationException("typecode is null, struct not supported");
                    }

                    options.Security.DepthStep(ref reader);
                    var resolver = options.Resolver;
                    var length = reader.ReadArrayHeader();
                    // Values are gathered in locals and passed to the constructor at the end,
                    // because the result is built through its constructor rather than by setting
                    // fields.
                    var p0 = default(T);
                    var p50 = default(T);
                    var p75 = default(T);
                    var p95 = default(T);
                    var p100 = default(T);

                    // A short array passes default(T) to the constructor for each missing
                    // position.
                    for (int i = 0; i < length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                p0 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 1:
                                p50 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 2:
                                p75 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 3:
                                p95 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            case 4:
                                p100 = resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options);
                                break;
                            default:
                                reader.Skip();
                                break;
                        }
                    }

                    // The argument order must match the array positions read above.
                    var result = new global::Welbelio.MetricsPercentiles1<T>(p0, p50, p75, p95, p100);
                    reader.Depth--;
                    return result;
                }
            }

            internal class Tools
            {
                internal class DiffMatchPatch
                {
                    /// <summary>
                    /// Writes a Diff as [operation, text], or nil for a null Diff.
                    /// </summary>
                    internal sealed class DiffFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Tools.DiffMatchPatch.Diff?>
                    {
                        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Tools.DiffMatchPatch.Diff? value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var resolver = options.Resolver;
                            writer.WriteArrayHeader(2);
                            // The operation goes through whatever formatter options.Resolver gives
                            // for Operation, so its wire form depends on that resolver.
                            resolver.GetFormatterWithVerify<global::Welbelio.Tools.DiffMatchPatch.Operation>().Serialize(ref writer, value.operation, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.text, options);
                        }

                        public global::Welbelio.Tools.DiffMatchPatch.Diff? Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // Nil maps back to null, mirroring Serialize.
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var resolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            // Built with the parameterless constructor, so any element missing
                            // from a short array keeps the value that constructor gives.
                            var result = new global::Welbelio.Tools.DiffMatchPatch.Diff();

                            // Positions beyond the two known elements are skipped, so arrays
                            // written with more elements still read.
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        result.operation = resolver.GetFormatterWithVerify<global::Welbelio.Tools.DiffMatchPatch.Operation>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        result.text = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            reader.Depth--;
                            return result;
                        }
                    }

                    /// <summary>
                    /// Writes a Patch as [start1, start2, length1, length2, diffs]; the four
                    /// integers are written directly, not through the resolver.
                    /// </summary>
                    internal sealed class PatchFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Tools.DiffMatchPatch.Patch?>
                    {
                        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Tools.DiffMatchPatch.Patch? value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var resolver = options.Resolver;
                            writer.WriteArrayHeader(5);
                            writer.Write(value.start1);
                            writer.Write(value.start2);
                            writer.Write(value.length1);
                            writer.Write(value.length2);
                            // The list goes through the resolver's List<Diff> formatter, which
                            // writes each element with the Diff formatter that the resolver
                            // supplies.
                            resolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Tools.DiffMatchPatch.Diff>>().Serialize(ref writer, value.diffs, options);
                        }

                        public global::Welbelio.Tools.DiffMatchPatch.Patch? Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // Nil returns null without changing the reader's depth.
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            options.Security.DepthStep(ref reader);
                            var resolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            var result = new global::Welbelio.Tools.DiffMatchPatch.Patch();

                            // Reads up to five positions; an array of four leaves diffs as the
                            // constructor set it.
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // Read as Int32 to match the int fields; a stored value
                                        // outside that range makes ReadInt32 throw.
                                        result.start1 = reader.ReadInt32();
                                        break;
                                    case 1:
                                        result.start2 = reader.ReadInt32();
                                        break;
                                    case 2:
                                        result.length1 = reader.ReadInt32();
                                        break;
                                    case 3:
                                        result.length2 = reader.ReadInt32();
                                        break;
                                    case 4:
                                        result.diffs = resolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Tools.DiffMatchPatch.Diff>>().Deserialize(ref reader, options);
                                        break;
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // Balances the DepthStep, as in the other formatters.
                            reader.Depth--;
                            return result;
                        }
                    }

                    /// <summary>
                    /// Writes Operation as its plain integer value, with no array around it.
                    /// </summary>
                    internal sealed class OperationFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Tools.DiffMatchPatch.Operation>
                    {
                        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Tools.DiffMatchPatch.Operation value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            writer.Write((int)value);
                        }

                        public global::Welbelio.Tools.DiffMatchPatch.Operation Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // Any integer is cast back without a range check, so a number with no
                            // named member comes back as that raw value; 7, for example, becomes
                            // (Operation)7.
                            return (global::Welbelio.Tools.DiffMatchPatch.Operation)reader.ReadInt32();
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 168
#pragma warning restore 219
#pragma warning restore 628
#pragma warning restore 612
#pragma warning restore SA1312 // legacy generator uses underscore
#nullable restore
