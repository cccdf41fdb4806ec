/*
 * Resolves a MessagePack formatter for LANDiscoveryMsg and for no other type. GetFormatter reads a
 * per-type static cache, and the cache's static constructor asks the helper once for each T. The
 * helper maps the type to a case number through a dictionary and builds the matching formatter.
 * For any other type the cache holds null, which tells a composite MessagePack resolver to try its
 * next resolver. The formatter writes and reads the message as a positional five-element array,
 * whose order must match the Key attributes on LANDiscoveryMsg.
 */
#pragma warning disable 1591, 0612, 3021, 8081, 8632

#region Runtime.Annotated.cs
namespace MessagePack
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Generated IFormatterResolver.
    /// </summary>
    internal class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// Private, so the static Instance is the only object; the resolver keeps no instance state
        /// of its own.
        /// </summary>
        private GeneratedMessagePackResolver()
        {
        }

        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            // The runtime initialises each closed FormatterCache<T> once, so the dictionary lookup
            // and formatter construction happen at most once per type.
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// The singleton instance that can be used.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        private static class FormatterCache<T>
        {
            /// <summary>
            /// Stays null when the helper does not know T.
            /// </summary>
            internal static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> Formatter;

            static FormatterCache()
            {
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                if (f != null)
                {
                    Formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        private static class GeneratedMessagePackResolverGetFormatterHelper
        {
            /// <summary>
            /// Maps each supported type to a case number of the switch in GetFormatter;
            /// LANDiscoveryMsg, as case 0, is the only entry.
            /// </summary>
            private static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup;

            static GeneratedMessagePackResolverGetFormatterHelper()
            {
                lookup = new global::System.Collections.Generic.Dictionary<Type, int>(1)
                {
                    { typeof(global::Welbelio.Glow.Base.Discovery.LANDiscoveryMsg), 0 },
                };
            }

            internal static object GetFormatter(Type t)
            {
                int key;
                // Unknown types return null before the switch is reached.
                if (!lookup.TryGetValue(t, out key)) return null;

                switch (key)
                {
                    case 0: return new Welbelio.Glow.Base.Discovery.LANDiscoveryMsgFormatter();
                    default: return null;
                }
            }
        }

        /// <summary>
        /// These nested classes mirror the namespace path, so the unqualified name
        /// Welbelio.Glow.Base.Discovery.LANDiscoveryMsgFormatter used in GetFormatter binds to the
        /// formatter nested here rather than to the namespace.
        /// </summary>
        internal class Welbelio
        {
            internal class Glow
            {
                internal class Base
                {
                    internal class Discovery
                    {
                        /// <summary>
                        /// Provides serialization and deserialization functionality for the <c>LANDiscoveryMsg</c> class
                        /// using MessagePack, a compact binary serialization format.
                        /// </summary>
                        /// <remarks>
                        /// Ensures efficient encoding and decoding of LAN Discovery messages, optimized for compatibility
                        /// and performance. You should not use it directly, it is resolved through GeneratedMessagePackResolver.
                        /// </remarks>
                        internal sealed class LANDiscoveryMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Base.Discovery.LANDiscoveryMsg>
                        {

                            /// <summary>
                            /// A null message becomes nil. Otherwise the fields go out as a
                            /// five-element array in key order 0 to 4. The strings pass through the
                            /// resolver's string formatter, so a null LANGroupKey or EntityType is
                            /// written as nil.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Base.Discovery.LANDiscoveryMsg value, MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                IFormatterResolver formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(5);
                                writer.Write(value.Id);
                                writer.Write(value.Flags);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LANGroupKey, options);
                                writer.Write(value.Port);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.EntityType, options);
                            }

                            /// <summary>
                            /// Reads the array by position: item i fills the property with key i.
                            /// An array of three items sets Id, Flags and LANGroupKey and leaves
                            /// Port at 0 and EntityType null, while any items past index 4 are
                            /// skipped.
                            /// </summary>
                            public global::Welbelio.Glow.Base.Discovery.LANDiscoveryMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep counts one nesting level against the depth limit in
                                // the security options; the decrement before returning undoes it.
                                options.Security.DepthStep(ref reader);
                                IFormatterResolver formatterResolver = options.Resolver;
                                int length = reader.ReadArrayHeader();
                                var ____result = new global::Welbelio.Glow.Base.Discovery.LANDiscoveryMsg();

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            ____result.Id = reader.ReadUInt32();
                                            break;
                                        case 1:
                                            ____result.Flags = reader.ReadUInt32();
                                            break;
                                        case 2:
                                            ____result.LANGroupKey = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            ____result.Port = reader.ReadInt32();
                                            break;
                                        case 4:
                                            ____result.EntityType = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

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

#endregion
