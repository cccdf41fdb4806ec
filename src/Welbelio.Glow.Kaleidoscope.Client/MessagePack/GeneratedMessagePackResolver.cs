/*
 * Supplies MessagePack formatters for a fixed set of message, collection and enum types through
 * one resolver. A caller asks GetFormatter<T>; the static FormatterCache<T> looks T up in
 * closedTypeLookup once, builds the matching formatter through the switch in GetFormatter(Type),
 * and keeps it for every later call, or keeps null when T is not listed. Most message formatters
 * write a fixed-length array whose slot order is the field order and read it back by slot index,
 * skipping unknown slots; the four Hello formatters write string-keyed maps instead. Nested fields
 * go through options.Resolver, so every field type must be resolvable from the options passed in.
 */
using MessagePack;
using MessagePack.Formatters;
using System;

#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace MessagePack
{
    /// <summary>
    /// Answers GetFormatter&lt;T&gt; only for the types listed in closedTypeLookup and returns null
    /// for everything else. Field types that are not listed, such as string, uint, byte[],
    /// List&lt;string&gt;, List&lt;uint&gt;, string[], long?, object and TimespanEx, are fetched by
    /// the formatters through options.Resolver, so that resolver has to be able to supply them from
    /// elsewhere or GetFormatterWithVerify throws during serialization.
    /// </summary>
    internal class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// The single shared instance. The resolver keeps no per-instance state because every built
        /// formatter is held in the static FormatterCache&lt;T&gt;, so one object can serve all
        /// callers and all threads.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        /// <summary>
        /// Private so that Instance is the only object of this class that can ever exist; there is
        /// nothing to initialise here because all state is static.
        /// </summary>
        private GeneratedMessagePackResolver()
        {
        }

        /// <summary>
        /// Reading FormatterCache&lt;T&gt;.Formatter triggers that class's static constructor the
        /// first time T is asked for, which performs the dictionary lookup and builds the
        /// formatter; every later call for the same T is a plain static field read with no lookup
        /// or allocation.
        /// </summary>
        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            // A null result is the resolver's way of saying it has no formatter for T. Example:
            // GetFormatter<int>() returns null because typeof(int) is not a key in
            // closedTypeLookup, while GetFormatter<QueueMsgAck>() returns the QueueMsgAckFormatter
            // built for key 27.
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// Generic static class used as a per-type cache: the runtime creates a separate closed
        /// class, with its own static field and its own static constructor run, for each T that is
        /// ever requested. The runtime guarantees that static constructor runs once per closed
        /// type, even when several threads ask for the same T at the same moment.
        /// </summary>
        private static class FormatterCache<T>
        {
            /// <summary>
            /// Set only inside the static constructor and readonly afterwards, so the formatter
            /// chosen for T never changes for the life of the process. It stays null when T has no
            /// entry in the lookup table.
            /// </summary>
            internal static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> Formatter;

            /// <summary>
            /// Runs once per closed FormatterCache&lt;T&gt;. If it throws, for example because a
            /// cast fails, the runtime remembers the failure and every later access to this T
            /// raises TypeInitializationException instead of retrying.
            /// </summary>
            static FormatterCache()
            {
                // The helper works on System.Type and returns object, because a single switch must
                // produce formatters of many unrelated generic types; the cast to the typed
                // interface happens below.
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                // Skips the cast for unlisted types, leaving Formatter at its default null value
                // rather than attempting to cast a null reference.
                if (f != null)
                {
                    // The cast succeeds only if the switch case for a key builds a formatter for
                    // exactly the type registered under that key in closedTypeLookup. If the two
                    // tables drift apart, the cast throws InvalidCastException inside the static
                    // constructor and the type becomes unusable for the rest of the process.
                    Formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        /// <summary>
        /// Holds the type-to-formatter mapping as two parallel tables: closedTypeLookup turns a
        /// Type into a small integer, and GetFormatter switches on that integer to construct the
        /// formatter. Both tables must be edited together whenever a type is added or removed.
        /// </summary>
        private static class GeneratedMessagePackResolverGetFormatterHelper
        {
            /// <summary>
            /// Maps each supported closed type to a case number. The capacity of 62 equals the
            /// number of entries, numbered 0 to 61 without gaps. Keys are compared by full type
            /// identity, so the two different QueueMsgFlags types at 6 and 9 stay distinct. A
            /// duplicate key would make the collection initializer throw ArgumentException when the
            /// helper class is first initialised.
            /// </summary>
            private static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> closedTypeLookup = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(62)
            {
                { typeof(global::System.Collections.Generic.Dictionary<global::Welbelio.Glow.Kaleidoscope.ClientUID, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo>), 0 },
                { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo>), 1 },
                { typeof(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>), 2 },
                { typeof(global::System.Collections.Generic.Dictionary<string, uint>), 3 },
                { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate>), 4 },
                { typeof(global::System.Collections.Generic.List<global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo>), 5 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlags), 6 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags), 7 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes), 8 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags), 9 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Client.QueueTypes), 10 },
                { typeof(global::Welbelio.SPChannel.StreamingDirection), 11 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate), 12 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo), 13 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo), 14 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo), 15 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo), 16 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.ReplyInfo), 17 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.GenericResponse), 18 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg), 19 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsgResult), 20 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Request), 21 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Response), 22 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg), 23 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck), 24 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.LANDiscoveryMsg), 25 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg), 26 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAck), 27 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAckBatch), 28 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgBatch), 29 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult), 30 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResultBatch), 31 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.RequestCancelationMsg), 32 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg), 33 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeRequest), 34 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeResponse), 35 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsRequest), 36 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsResponse), 37 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Request), 38 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Response), 39 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Request), 40 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Response), 41 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Request), 42 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response), 43 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Request), 44 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response), 45 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Request), 46 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Response), 47 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer.SubscribeToQueueRequest), 48 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Request), 49 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Response), 50 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamRequest), 51 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamResponse), 52 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelAnswer), 53 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelRequest), 54 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Tunnel.OpenTunnel.Request), 55 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelRequest), 56 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelResponse), 57 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelAnswer), 58 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelRequest), 59 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.ClientUID), 60 },
                { typeof(global::Welbelio.Glow.Kaleidoscope.KaleidoscopeUID), 61 },
            };

            /// <summary>
            /// Returns a newly constructed formatter for a listed type, or null. Because
            /// FormatterCache&lt;T&gt; calls this only once per T, each case allocates at most one
            /// formatter per type for the whole process, and that instance is reused for every
            /// later serialize and deserialize call of that type.
            /// </summary>
            internal static object GetFormatter(Type t)
            {
                int key;
                // TryGetValue avoids an exception for unlisted types; those fall to the else
                // branch and yield null, which the caller treats as "not handled here".
                if (closedTypeLookup.TryGetValue(t, out key))
                {
                    // Each case number must match the number given to the same type in
                    // closedTypeLookup; for example key 23 is registered for ExchangeMsg and case
                    // 23 builds ExchangeMsgFormatter, so renumbering one table without the other
                    // hands a formatter to the wrong type.
                    switch (key)
                    {
                        // Library dictionary formatter for ClientUID-keyed routing data. It
                        // resolves its key and value formatters from options.Resolver at run time,
                        // which leads back to case 60 for the keys and case 14 for the values when
                        // this resolver is part of options.Resolver.
                        case 0: return new global::MessagePack.Formatters.DictionaryFormatter<global::Welbelio.Glow.Kaleidoscope.ClientUID, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo>();
                        // Dictionary keyed by string whose values use the formatter of case 15;
                        // this is the type of the RoutingTargets field read and written by the
                        // GetRoutingTargets response formatter.
                        case 1: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo>();
                        // Dictionary keyed by string whose values use case 16; the
                        // RoutingKeyTargetInfo formatter uses this one type for both its
                        // SharedQueues and BroadcastQueues fields.
                        case 2: return new global::MessagePack.Formatters.DictionaryFormatter<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>();
                        // Dictionary from string to uint used for the RoutingKeys field of the
                        // GetRoutingTargets request; neither string nor uint is listed here, so
                        // both element formatters must come from elsewhere in options.Resolver.
                        case 3: return new global::MessagePack.Formatters.DictionaryFormatter<string, uint>();
                        // List formatter for status updates; each element is written and read by
                        // the formatter of case 12, so a list of three updates becomes an array of
                        // three seven-slot arrays on the wire.
                        case 4: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate>();
                        // List formatter for client entries; each element goes through case 13,
                        // whose Deserialize throws on nil, so a nil element inside the list makes
                        // the whole read fail.
                        case 5: return new global::MessagePack.Formatters.ListFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo>();
                        // Flags enum of the peer-to-peer QueueMsg. It has the same simple name as
                        // the one at case 9 but is a different type, so it has its own one-byte
                        // formatter.
                        case 6: return new Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlagsFormatter();
                        // One-byte formatter for the flags carried in slot 2 of an ExchangeMsg.
                        case 7: return new Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlagsFormatter();
                        // One-byte formatter for the ErrorCode slot of an ExchangeMsgAck.
                        case 8: return new Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodesFormatter();
                        // One-byte formatter for the flags carried in slot 1 of the server-side
                        // QueueMsg.
                        case 9: return new Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlagsFormatter();
                        // Queue type enum, written as a 32-bit integer rather than a byte, unlike
                        // the flag and error-code enums above.
                        case 10: return new Welbelio.Glow.Kaleidoscope.Client.QueueTypesFormatter();
                        // Streaming direction enum, also written as a 32-bit integer.
                        case 11: return new Welbelio.SPChannel.StreamingDirectionFormatter();
                        // From here on each case builds one of the nested formatter classes
                        // declared further down in this resolver. The class names are written
                        // without global::, so they bind to the nested copies of the namespace
                        // path rather than to the message types themselves.
                        case 12: return new Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdateFormatter();
                        // Element formatter for the client list; it has no nil handling on write
                        // and throws on nil when reading.
                        case 13: return new Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfoFormatter();
                        case 14: return new Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfoFormatter();
                        case 15: return new Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfoFormatter();
                        case 16: return new Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfoFormatter();
                        // Formatter for the reply address embedded in ExchangeMsg, QueueMsg and
                        // RequestCancelationMsg; like case 13 it rejects nil on read.
                        case 17: return new Welbelio.Glow.Kaleidoscope.ReplyInfoFormatter();
                        case 18: return new Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.GenericResponseFormatter();
                        // Peer-to-peer QueueMsg formatter, distinct from the server-side
                        // QueueMsgFormatter built at case 26 even though both classes share the
                        // simple name.
                        case 19: return new Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsgFormatter();
                        case 20: return new Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsgResultFormatter();
                        // Peer-to-peer Hello request formatter, which writes a nine-entry
                        // string-keyed map rather than an array.
                        case 21: return new Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.RequestFormatter();
                        // Peer-to-peer Hello response formatter, a six-entry string-keyed map.
                        case 22: return new Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.ResponseFormatter();
                        case 23: return new Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgFormatter();
                        case 24: return new Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAckFormatter();
                        case 25: return new Welbelio.Glow.Kaleidoscope.Messages.LANDiscoveryMsgFormatter();
                        // Server-side QueueMsg formatter; it is also reached indirectly for every
                        // non-null slot of a QueueMsgBatch (case 29).
                        case 26: return new Welbelio.Glow.Kaleidoscope.Messages.QueueMsgFormatter();
                        case 27: return new Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAckFormatter();
                        case 28: return new Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAckBatchFormatter();
                        case 29: return new Welbelio.Glow.Kaleidoscope.Messages.QueueMsgBatchFormatter();
                        case 30: return new Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResultFormatter();
                        // Batch of up to four QueueMsgResult values; each slot is encoded by the
                        // formatter of case 30.
                        case 31: return new Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResultBatchFormatter();
                        case 32: return new Welbelio.Glow.Kaleidoscope.Messages.RequestCancelationMsgFormatter();
                        case 33: return new Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsgFormatter();
                        case 34: return new Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeRequestFormatter();
                        case 35: return new Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeResponseFormatter();
                        case 36: return new Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsRequestFormatter();
                        case 37: return new Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsResponseFormatter();
                        case 38: return new Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.RequestFormatter();
                        case 39: return new Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.ResponseFormatter();
                        case 40: return new Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.RequestFormatter();
                        case 41: return new Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.ResponseFormatter();
                        case 42: return new Welbelio.Glow.Kaleidoscope.Messages.GetClients.RequestFormatter();
                        case 43: return new Welbelio.Glow.Kaleidoscope.Messages.GetClients.ResponseFormatter();
                        case 44: return new Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.RequestFormatter();
                        case 45: return new Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.ResponseFormatter();
                        // Hello request formatter for the server handshake, an eleven-entry
                        // string-keyed map.
                        case 46: return new Welbelio.Glow.Kaleidoscope.Messages.Hello.RequestFormatter();
                        // Hello response formatter for the server handshake, a five-entry
                        // string-keyed map.
                        case 47: return new Welbelio.Glow.Kaleidoscope.Messages.Hello.ResponseFormatter();
                        case 48: return new Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer.SubscribeToQueueRequestFormatter();
                        case 49: return new Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.RequestFormatter();
                        case 50: return new Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.ResponseFormatter();
                        case 51: return new Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamRequestFormatter();
                        case 52: return new Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamResponseFormatter();
                        case 53: return new Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelAnswerFormatter();
                        case 54: return new Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelRequestFormatter();
                        case 55: return new Welbelio.Glow.Kaleidoscope.Messages.Tunnel.OpenTunnel.RequestFormatter();
                        case 56: return new Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelRequestFormatter();
                        case 57: return new Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelResponseFormatter();
                        case 58: return new Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelAnswerFormatter();
                        case 59: return new Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelRequestFormatter();
                        // The global:: prefix makes this bind to a formatter in the client ID
                        // type's own namespace instead of to the nested class tree of this
                        // resolver, where no formatter of that name is declared. Every ClientUID
                        // field in the formatters below ends up here when this resolver is part of
                        // options.Resolver.
                        case 60: return new global::Welbelio.Glow.Kaleidoscope.ClientUIDFormatter();
                        // Same pattern as case 60, for the ID type returned in the server Hello
                        // response.
                        case 61: return new global::Welbelio.Glow.Kaleidoscope.KaleidoscopeUIDFormatter();
                        // Unreachable while every key in closedTypeLookup has a case; it returns
                        // null so that a key without a case behaves like an unlisted type instead
                        // of throwing.
                        default: return null;
                    }
                }
                else
                {
                    // The type is not in the table, so the resolver declines it and the cached
                    // formatter for that T stays null.
                    return null;
                }
            }
        }

        /// <summary>
        /// The nested classes below mirror the dotted namespace path of the message types, so a
        /// formatter for a type sits at the same relative path as the type itself. This is why the
        /// switch above can refer to them with names that look like the message namespaces.
        /// </summary>
        internal class Welbelio
        {
            internal class Glow
            {
                internal class Kaleidoscope
                {
                    internal class Messages
                    {
                        internal class RequestStatusUpdateMsg
                        {
                            /// <summary>
                            /// Encodes one status update as a seven-slot array in which slot 2
                            /// carries no field. The reader has no case for that slot, so whatever
                            /// value stands there is skipped, which keeps SeqNo, Progress, State
                            /// and Status at slots 3 to 6.
                            /// </summary>
                            internal sealed class RequestStatusUpdateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate>
                            {
                                /// <summary>
                                /// Writes nil for a null update so that a null element inside an
                                /// Updates list survives a round trip as null.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate value, MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver is needed only for the Status string; every
                                    // other field is written with a primitive writer overload.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // The header count must equal the number of values that
                                    // follow, including the nil placeholder; with seven declared
                                    // and seven written, a reader expecting more or fewer still
                                    // walks the array by its own header count.
                                    writer.WriteArrayHeader(7);
                                    // ComponentId is read back with ReadUInt32 and CorrelationId
                                    // with ReadUInt64, so the writer's compact integer encoding
                                    // must decode into those widths.
                                    writer.Write(value.ComponentId);
                                    writer.Write(value.CorrelationId);
                                    // Placeholder for slot 2. The reader has no case 2, so the nil
                                    // falls into the default branch and is skipped; removing this
                                    // write would shift SeqNo into slot 2, where it would be
                                    // skipped, and every later field would land one slot early.
                                    writer.WriteNil();
                                    // SeqNo, Progress and State are read back with ReadByte, which
                                    // rejects integers outside 0 to 255, so each must fit in one
                                    // unsigned byte on the wire.
                                    writer.Write(value.SeqNo);
                                    writer.Write(value.Progress);
                                    writer.Write(value.State);
                                    // Status goes through the string formatter from
                                    // options.Resolver, which handles a null string by writing nil
                                    // and reading nil back as null.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Status, options);
                                }

                                /// <summary>
                                /// Reads an update from the array produced above; a nil in place of
                                /// the array returns null rather than an object.
                                /// </summary>
                                public global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // DepthStep increments reader.Depth and throws once it passes
                                    // the maximum object graph depth set in the options' security
                                    // settings, which bounds recursion on deeply nested input; the
                                    // Depth decrement before returning undoes it.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    // The element count comes from the stream, not from the writer
                                    // above: a shorter array leaves the remaining properties at
                                    // their constructor defaults, and a longer one has its extra
                                    // slots skipped.
                                    var length = reader.ReadArrayHeader();
                                    // The object is created up front and filled slot by slot.
                                    // Example: a three-element array [5, 9, nil] sets ComponentId
                                    // 5 and CorrelationId 9, skips the nil in slot 2, and leaves
                                    // SeqNo, Progress, State and Status unset.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate();

                                    // The loop index is the slot position, so the meaning of a
                                    // value depends only on its position in the array; this is the
                                    // contract that the Serialize order above has to keep.
                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                ____result.ComponentId = reader.ReadUInt32();
                                                break;
                                            case 1:
                                                ____result.CorrelationId = reader.ReadUInt64();
                                                break;
                                            // Slot 2 has no case on purpose, matching the nil
                                            // placeholder written in Serialize.
                                            case 3:
                                                ____result.SeqNo = reader.ReadByte();
                                                break;
                                            case 4:
                                                ____result.Progress = reader.ReadByte();
                                                break;
                                            case 5:
                                                ____result.State = reader.ReadByte();
                                                break;
                                            case 6:
                                                // Status is read through the resolver's string
                                                // formatter, so a nil slot yields a null Status.
                                                ____result.Status = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            // Unknown or unused slots, including slot 2 and any
                                            // slot beyond 6, are consumed whole by Skip, nested
                                            // content included, so the reader stays aligned for
                                            // the next slot.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Restores the depth counter raised by DepthStep so sibling
                                    // values read after this one start from the same depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        internal class GetClients
                        {
                            internal class Response
                            {
                                /// <summary>
                                /// Encodes a client entry as a four-slot array. Serialize has no
                                /// null branch, and a nil read throws instead of producing a value,
                                /// so this formatter never represents "no client" on the wire.
                                /// </summary>
                                internal sealed class ClientInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo>
                                {

                                    /// <summary>
                                    /// Always writes exactly four slots: client ID, IP, the P2P
                                    /// enabled flag and the P2P port.
                                    /// </summary>
                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo value, MessagePackSerializerOptions options)
                                    {
                                        global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                        writer.WriteArrayHeader(4);
                                        // ClientId is delegated to the formatter options.Resolver
                                        // returns for ClientUID, which is case 60 when this
                                        // resolver is in use.
                                        formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                        // IP is a plain resolver-provided string, not an interned
                                        // one, so a null IP is written as nil.
                                        formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.IP, options);
                                        // Read back with ReadBoolean, which accepts only the
                                        // MessagePack true and false codes.
                                        writer.Write(value.IsP2PEnabled);
                                        // Read back with ReadInt32, so the port has to fit a
                                        // signed 32-bit integer on the wire.
                                        writer.Write(value.P2PPort);
                                    }

                                    public global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // A nil here throws InvalidOperationException. Because
                                        // ListFormatter reads list elements through this method, a
                                        // single nil entry in GetClients.Response.Clients aborts
                                        // the whole response.
                                        if (reader.TryReadNil())
                                        {
                                            throw new InvalidOperationException("typecode is null, struct not supported");
                                        }

                                        // Raises the reader's depth for the duration of this
                                        // entry; the matching decrement comes after the loop.
                                        options.Security.DepthStep(ref reader);
                                        var formatterResolver = options.Resolver;
                                        var length = reader.ReadArrayHeader();
                                        // The entry is created first and filled per slot; slots
                                        // missing from a short array keep their default values,
                                        // for example P2PPort stays 0 if only three slots arrive.
                                        var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo();

                                        for (int i = 0; i < length; i++)
                                        {
                                            switch (i)
                                            {
                                                case 0:
                                                    // ClientId is read through the same resolver
                                                    // formatter used in Serialize, so both directions
                                                    // agree on the encoding of the ID.
                                                    ____result.ClientId = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                    break;
                                                case 1:
                                                    ____result.IP = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                    break;
                                                case 2:
                                                    // A non-boolean value in slot 2 makes ReadBoolean
                                                    // throw.
                                                    ____result.IsP2PEnabled = reader.ReadBoolean();
                                                    break;
                                                case 3:
                                                    ____result.P2PPort = reader.ReadInt32();
                                                    break;
                                                // Slots beyond index 3 are skipped, which lets a
                                                // longer entry from a sender with extra fields still
                                                // be read.
                                                default:
                                                    reader.Skip();
                                                    break;
                                            }
                                        }

                                        // Undoes the DepthStep taken at the top of this method.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }
                            }

                            /// <summary>
                            /// Encodes the client-list request as a one-slot array holding only
                            /// KnownSetHashCode.
                            /// </summary>
                            internal sealed class RequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Request>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Request value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil and read back as null by
                                    // Deserialize.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // A single slot; nothing here needs the resolver, so none is
                                    // fetched.
                                    writer.WriteArrayHeader(1);
                                    // Read back with ReadUInt32, so the hash code travels as an
                                    // unsigned 32-bit value.
                                    writer.Write(value.KnownSetHashCode);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Request Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil becomes a null request rather than an empty one.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Bounds nesting depth even for this flat message; paired with
                                    // the decrement after the loop.
                                    options.Security.DepthStep(ref reader);
                                    var length = reader.ReadArrayHeader();
                                    // With an empty array the request comes back with
                                    // KnownSetHashCode at its default.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Request();

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 is the only recognised slot; anything after
                                                // it is skipped by the default branch.
                                                ____result.KnownSetHashCode = reader.ReadUInt32();
                                                break;
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Restores the reader depth raised at entry.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the client-list response as four slots: IsSuccess,
                            /// NotModified, the Clients list and ClientSetHashCode. On read the
                            /// values are gathered into locals and copied into a new object only
                            /// after the loop.
                            /// </summary>
                            internal sealed class ResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response>
                            {
                                /// <summary>
                                /// Null responses are written as nil.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response value, MessagePackSerializerOptions options)
                                {
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver is needed for the Clients list only.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Four slots; the reader depends on this order, with the list
                                    // always in slot 2.
                                    writer.WriteArrayHeader(4);
                                    // IsSuccess and NotModified are adjacent booleans, so swapping
                                    // their writes would silently swap their meaning on the
                                    // reading side.
                                    writer.Write(value.IsSuccess);
                                    writer.Write(value.NotModified);
                                    // The list goes through ListFormatter (case 5), which writes
                                    // nil for a null list and otherwise an array of four-slot
                                    // client entries.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo>>().Serialize(ref writer, value.Clients, options);
                                    // ClientSetHashCode is the last slot and is read with
                                    // ReadUInt32.
                                    writer.Write(value.ClientSetHashCode);
                                }

                                /// <summary>
                                /// Reads the four slots into locals first, so the response object
                                /// is created only once every available slot has been consumed.
                                /// </summary>
                                public global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil returns null and consumes the nil token.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises the nesting depth before the list, whose entries add
                                    // their own levels.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals start at default values, which is what the response
                                    // receives for any slot missing from a short array.
                                    var __IsSuccess__ = default(bool);
                                    var __NotModified__ = default(bool);
                                    var __Clients__ = default(global::System.Collections.Generic.List<global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo>);
                                    var __ClientSetHashCode__ = default(uint);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 holds IsSuccess and slot 1 holds
                                                // NotModified; both must be booleans or ReadBoolean
                                                // throws.
                                                __IsSuccess__ = reader.ReadBoolean();
                                                break;
                                            case 1:
                                                __NotModified__ = reader.ReadBoolean();
                                                break;
                                            case 2:
                                                // A nil list gives a null Clients property, not an
                                                // empty list.
                                                __Clients__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response.ClientInfo>>().Deserialize(ref reader, options);
                                                break;
                                            case 3:
                                                // Read with ReadUInt32; an out-of-range or negative
                                                // value makes the read throw.
                                                __ClientSetHashCode__ = reader.ReadUInt32();
                                                break;
                                            // Any fifth or later slot is skipped without failing
                                            // the read.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // The object is built after the loop, so its properties are
                                    // assigned once each with the final local values.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetClients.Response();
                                    ____result.IsSuccess = __IsSuccess__;
                                    ____result.NotModified = __NotModified__;
                                    ____result.Clients = __Clients__;
                                    ____result.ClientSetHashCode = __ClientSetHashCode__;
                                    // Restores the reader depth before handing the response back.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        internal class GetRoutingTargets
                        {
                            internal class Response
                            {
                                /// <summary>
                                /// Encodes the per-client routing entry as a one-slot array with
                                /// P2PRoutingKeyCode. There is no null branch on write, and a nil
                                /// on read throws.
                                /// </summary>
                                internal sealed class RoutingKeyTargetClientInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo value, MessagePackSerializerOptions options)
                                    {
                                        // Always a single slot, read back with ReadUInt32.
                                        writer.WriteArrayHeader(1);
                                        writer.Write(value.P2PRoutingKeyCode);
                                    }

                                    public global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // Throws on nil because this type is never represented by
                                        // nil on the wire; a nil dictionary value in the routing
                                        // data therefore fails the read.
                                        if (reader.TryReadNil())
                                        {
                                            throw new InvalidOperationException("typecode is null, struct not supported");
                                        }

                                        // Depth guard for the innermost level of the routing tree:
                                        // response, then routing-key dictionary, then queue
                                        // dictionary, then client dictionary, then this entry.
                                        options.Security.DepthStep(ref reader);
                                        var length = reader.ReadArrayHeader();
                                        // Created first and filled in place; with an empty array
                                        // the code stays at its default.
                                        var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo();

                                        for (int i = 0; i < length; i++)
                                        {
                                            switch (i)
                                            {
                                                case 0:
                                                    // The only recognised slot; anything else is
                                                    // skipped.
                                                    ____result.P2PRoutingKeyCode = reader.ReadUInt32();
                                                    break;
                                                default:
                                                    reader.Skip();
                                                    break;
                                            }
                                        }

                                        // Restores the reader depth raised at entry.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }

                                /// <summary>
                                /// Encodes the routing information for one routing key as four
                                /// slots: NoModification, SharedQueues, BroadcastQueues and
                                /// HashCode. There is no null branch on write and nil is rejected
                                /// on read.
                                /// </summary>
                                internal sealed class RoutingKeyTargetInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo value, MessagePackSerializerOptions options)
                                    {
                                        // The resolver supplies the dictionary formatter for both
                                        // queue maps.
                                        global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                        // Four slots in a fixed order that the reader relies on.
                                        writer.WriteArrayHeader(4);
                                        // NoModification travels as a boolean in slot 0.
                                        writer.Write(value.NoModification);
                                        // SharedQueues and BroadcastQueues share one dictionary
                                        // type and one formatter, so only their slot positions, 1
                                        // and 2, tell them apart; reordering these two writes
                                        // would swap the maps on the reading side without any
                                        // error.
                                        formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>>().Serialize(ref writer, value.SharedQueues, options);
                                        formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>>().Serialize(ref writer, value.BroadcastQueues, options);
                                        // HashCode is the last slot and is read as an unsigned
                                        // 32-bit integer.
                                        writer.Write(value.HashCode);
                                    }

                                    public global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // A nil entry in the RoutingTargets dictionary throws here
                                        // instead of becoming a default value.
                                        if (reader.TryReadNil())
                                        {
                                            throw new InvalidOperationException("typecode is null, struct not supported");
                                        }

                                        // Raises depth before descending into the queue
                                        // dictionaries.
                                        options.Security.DepthStep(ref reader);
                                        var formatterResolver = options.Resolver;
                                        var length = reader.ReadArrayHeader();
                                        // Locals are filled during the loop and copied to the
                                        // object afterwards; missing slots leave them at default,
                                        // so both maps are null if the array is shorter than
                                        // three.
                                        var __NoModification__ = default(bool);
                                        var __SharedQueues__ = default(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>);
                                        var __BroadcastQueues__ = default(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>);
                                        var __HashCode__ = default(uint);

                                        for (int i = 0; i < length; i++)
                                        {
                                            switch (i)
                                            {
                                                case 0:
                                                    __NoModification__ = reader.ReadBoolean();
                                                    break;
                                                case 1:
                                                    // Slot 1 is SharedQueues; a nil here yields a null
                                                    // dictionary.
                                                    __SharedQueues__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>>().Deserialize(ref reader, options);
                                                    break;
                                                case 2:
                                                    // Slot 2 is BroadcastQueues, decoded by the same
                                                    // formatter as slot 1.
                                                    __BroadcastQueues__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>>().Deserialize(ref reader, options);
                                                    break;
                                                case 3:
                                                    __HashCode__ = reader.ReadUInt32();
                                                    break;
                                                // Any fifth or later slot is skipped.
                                                default:
                                                    reader.Skip();
                                                    break;
                                            }
                                        }

                                        // The object receives all four values after the loop ends.
                                        var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo();
                                        ____result.NoModification = __NoModification__;
                                        ____result.SharedQueues = __SharedQueues__;
                                        ____result.BroadcastQueues = __BroadcastQueues__;
                                        ____result.HashCode = __HashCode__;
                                        // Restores the reader depth for the caller.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }

                                /// <summary>
                                /// Encodes the queue level of the routing tree as a one-slot array
                                /// holding a dictionary from client ID to per-client routing entry.
                                /// Nil is rejected on read.
                                /// </summary>
                                internal sealed class RoutingKeyTargetQueueInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo value, MessagePackSerializerOptions options)
                                    {
                                        // The resolver supplies the ClientUID-keyed dictionary
                                        // formatter registered as case 0.
                                        global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                        writer.WriteArrayHeader(1);
                                        // The dictionary's keys are written by the ClientUID
                                        // formatter and its values by
                                        // RoutingKeyTargetClientInfoFormatter, one map entry per
                                        // client.
                                        formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::Welbelio.Glow.Kaleidoscope.ClientUID, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo>>().Serialize(ref writer, value.Clients, options);
                                    }

                                    public global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // Throws on nil, so a nil queue entry inside SharedQueues
                                        // or BroadcastQueues fails the whole read.
                                        if (reader.TryReadNil())
                                        {
                                            throw new InvalidOperationException("typecode is null, struct not supported");
                                        }

                                        // Raises depth before reading the client dictionary.
                                        options.Security.DepthStep(ref reader);
                                        var formatterResolver = options.Resolver;
                                        var length = reader.ReadArrayHeader();
                                        // Created up front; if the array is empty, Clients keeps
                                        // its default value.
                                        var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo();

                                        for (int i = 0; i < length; i++)
                                        {
                                            switch (i)
                                            {
                                                case 0:
                                                    // A nil map yields a null Clients dictionary.
                                                    ____result.Clients = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::Welbelio.Glow.Kaleidoscope.ClientUID, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetClientInfo>>().Deserialize(ref reader, options);
                                                    break;
                                                default:
                                                    reader.Skip();
                                                    break;
                                            }
                                        }

                                        // Restores the reader depth.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }
                            }

                            /// <summary>
                            /// Encodes a routing-target request as two slots: the exchange name,
                            /// read back through a string-interning formatter, and a dictionary
                            /// from routing key to uint.
                            /// </summary>
                            internal sealed class RequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Request>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Request value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver is needed only for the RoutingKeys dictionary;
                                    // the exchange name uses the formatter held in a field.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Two slots; the reader expects the name first and the
                                    // dictionary second.
                                    writer.WriteArrayHeader(2);
                                    // Written through the interning formatter held by this
                                    // instance, which encodes an ordinary string; interning
                                    // affects only the read side.
                                    __ExchangeNameCustomFormatter__.Serialize(ref writer, value.ExchangeName, options);
                                    // RoutingKeys uses the Dictionary<string, uint> formatter of
                                    // case 3 and is written as nil when null.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, uint>>().Serialize(ref writer, value.RoutingKeys, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Request Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before reading the dictionary.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Both values are gathered in locals and applied after the
                                    // loop; missing slots leave null.
                                    var __ExchangeName__ = default(string);
                                    var __RoutingKeys__ = default(global::System.Collections.Generic.Dictionary<string, uint>);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Reading through the interning formatter returns a
                                                // shared instance for equal exchange names, so
                                                // repeated messages naming the same exchange do not
                                                // each allocate a new string.
                                                __ExchangeName__ = __ExchangeNameCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // A nil map leaves RoutingKeys null.
                                                __RoutingKeys__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, uint>>().Deserialize(ref reader, options);
                                                break;
                                            // Slots beyond index 1 are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // The request object receives both values only after every
                                    // slot has been consumed.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Request();
                                    ____result.ExchangeName = __ExchangeName__;
                                    ____result.RoutingKeys = __RoutingKeys__;
                                    // Restores the reader depth before returning.
                                    reader.Depth--;
                                    return ____result;
                                }

                                /// <summary>
                                /// A per-instance interning formatter for ExchangeName. Because
                                /// FormatterCache keeps one RequestFormatter per process, this one
                                /// field serves every request this formatter reads or writes.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __ExchangeNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            }

                            /// <summary>
                            /// Encodes the routing-target response as two slots: IsSuccess and a
                            /// dictionary from routing key to RoutingKeyTargetInfo.
                            /// </summary>
                            internal sealed class ResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the string-keyed dictionary formatter
                                    // of case 1.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Two slots in fixed order: flag first, routing map second.
                                    writer.WriteArrayHeader(2);
                                    writer.Write(value.IsSuccess);
                                    // Each dictionary value is written by
                                    // RoutingKeyTargetInfoFormatter, which in turn writes the two
                                    // queue maps and their client maps.
                                    formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo>>().Serialize(ref writer, value.RoutingTargets, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth for the response; each nested map and entry
                                    // below raises it again.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals hold the decoded values until the loop has consumed
                                    // every slot.
                                    var __IsSuccess__ = default(bool);
                                    var __RoutingTargets__ = default(global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo>);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                __IsSuccess__ = reader.ReadBoolean();
                                                break;
                                            case 1:
                                                // A nil map leaves RoutingTargets null; a nil value
                                                // inside it throws in RoutingKeyTargetInfoFormatter.
                                                __RoutingTargets__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<string, global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response.RoutingKeyTargetInfo>>().Deserialize(ref reader, options);
                                                break;
                                            // Slots beyond index 1 are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // Built after the loop from the locals.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets.Response();
                                    ____result.IsSuccess = __IsSuccess__;
                                    ____result.RoutingTargets = __RoutingTargets__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Encodes an exchange message as a ten-slot array: exchange name, routing
                        /// key, flags, timeout, ToF, preferred consumer, reply address, message
                        /// type, serializer byte and payload bytes. The two names are read back
                        /// through string-interning formatters.
                        /// </summary>
                        internal sealed class ExchangeMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg>
                        {
                            /// <summary>
                            /// Interning formatter dedicated to exchange names; one instance per
                            /// cached formatter, so its use is shared across all messages this
                            /// formatter reads.
                            /// </summary>
                            private readonly global::MessagePack.Formatters.StringInterningFormatter __ExchangeNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            /// <summary>
                            /// Separate interning formatter for routing keys, used in slot 1.
                            /// </summary>
                            private readonly global::MessagePack.Formatters.StringInterningFormatter __RoutingKeyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg value, MessagePackSerializerOptions options)
                            {
                                // Null messages are written as nil; QueueMsgResult relies on this
                                // for a null Response.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver provides the flag and reply-address formatters.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Ten slots; the reader assigns meaning by position, so inserting
                                // a field in the middle shifts every later slot.
                                writer.WriteArrayHeader(10);
                                // Slot 0 is the exchange name, slot 1 the routing key, both
                                // written as ordinary strings.
                                __ExchangeNameCustomFormatter__.Serialize(ref writer, value.ExchangeName, options);
                                __RoutingKeyCustomFormatter__.Serialize(ref writer, value.RoutingKey, options);
                                // Flags go through the resolver to the one-byte enum formatter of
                                // case 7.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags>().Serialize(ref writer, value.Flags, options);
                                // Timeout is read with ReadInt32 and may be negative; ToF and
                                // PreferredConsumer that follow are read as unsigned 32-bit
                                // values.
                                writer.Write(value.Timeout);
                                writer.Write(value.ToF);
                                writer.Write(value.PreferredConsumer);
                                // ReplyTo goes through ReplyInfoFormatter (case 17), which writes
                                // a three-slot array and has no nil form, so a reply address is
                                // present in every serialized exchange message.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ReplyInfo>().Serialize(ref writer, value.ReplyTo, options);
                                // MsgType is read with ReadUInt32 and Serializer with ReadByte, so
                                // the serializer tag must fit in one byte.
                                writer.Write(value.MsgType);
                                writer.Write(value.Serializer);
                                // The payload is written as MessagePack binary; a null array is
                                // written as nil and comes back as null.
                                writer.Write(value.Payload);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null message.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth before reading the nested reply address.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // All ten values are collected in locals and assigned to the
                                // message after the loop; slots missing from a short array keep
                                // their defaults.
                                var __ExchangeName__ = default(string);
                                var __RoutingKey__ = default(string);
                                var __Flags__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags);
                                var __Timeout__ = default(int);
                                var __ToF__ = default(uint);
                                var __PreferredConsumer__ = default(uint);
                                var __ReplyTo__ = default(global::Welbelio.Glow.Kaleidoscope.ReplyInfo);
                                var __MsgType__ = default(uint);
                                var __Serializer__ = default(byte);
                                var __Payload__ = default(byte[]);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Slot 0 through the interning formatter, so equal
                                            // exchange names decoded from different messages share
                                            // one string instance.
                                            __ExchangeName__ = __ExchangeNameCustomFormatter__.Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // Slot 1 through the routing-key interning formatter.
                                            __RoutingKey__ = __RoutingKeyCustomFormatter__.Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            // Flags are decoded by the one-byte enum formatter;
                                            // any byte value comes back as the enum type even
                                            // without a named member.
                                            __Flags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            // Slot 3 is read as a signed 32-bit timeout.
                                            __Timeout__ = reader.ReadInt32();
                                            break;
                                        case 4:
                                            __ToF__ = reader.ReadUInt32();
                                            break;
                                        case 5:
                                            __PreferredConsumer__ = reader.ReadUInt32();
                                            break;
                                        case 6:
                                            // Slot 6 decodes the reply address; a nil here throws
                                            // inside ReplyInfoFormatter.
                                            __ReplyTo__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ReplyInfo>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            __MsgType__ = reader.ReadUInt32();
                                            break;
                                        case 8:
                                            // Slot 8 must fit in a single unsigned byte.
                                            __Serializer__ = reader.ReadByte();
                                            break;
                                        case 9:
                                            // ReadBytes returns null for nil and a byte sequence
                                            // otherwise; GetArrayFromNullableSequence turns that
                                            // into null or a byte array holding the payload.
                                            __Payload__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                            break;
                                        // Slots beyond index 9 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The message is created after the loop and receives all ten
                                // values at once.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg();
                                ____result.ExchangeName = __ExchangeName__;
                                ____result.RoutingKey = __RoutingKey__;
                                ____result.Flags = __Flags__;
                                ____result.Timeout = __Timeout__;
                                ____result.ToF = __ToF__;
                                ____result.PreferredConsumer = __PreferredConsumer__;
                                ____result.ReplyTo = __ReplyTo__;
                                ____result.MsgType = __MsgType__;
                                ____result.Serializer = __Serializer__;
                                ____result.Payload = __Payload__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes the acknowledgement of an exchange publish as five slots:
                        /// IsSuccess, two delivery counts, the list of queue names and an error
                        /// code.
                        /// </summary>
                        internal sealed class ExchangeMsgAckFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck>
                        {
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck value, MessagePackSerializerOptions options)
                            {
                                // Null acknowledgements are written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver supplies the string list formatter and the error
                                // code formatter.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Five slots in fixed order.
                                writer.WriteArrayHeader(5);
                                writer.Write(value.IsSuccess);
                                // Both counts are read back with ReadInt32, so each must fit a
                                // signed 32-bit integer.
                                writer.Write(value.DeliveredToQueuesCount);
                                writer.Write(value.DeliveredToConsumerEstimationCount);
                                // List<string> is not listed in closedTypeLookup, so its formatter
                                // must come from options.Resolver; a null list is written as nil.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Serialize(ref writer, value.DeliveredToQueues, options);
                                // The error code travels through the one-byte formatter of case 8.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes>().Serialize(ref writer, value.ErrorCode, options);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null acknowledgement.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth before reading the nested list.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Locals collect the five values; the acknowledgement is built
                                // after the loop.
                                var __IsSuccess__ = default(bool);
                                var __DeliveredToQueuesCount__ = default(int);
                                var __DeliveredToConsumerEstimationCount__ = default(int);
                                var __DeliveredToQueues__ = default(global::System.Collections.Generic.List<string>);
                                var __ErrorCode__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Slot 0 must be a boolean.
                                            __IsSuccess__ = reader.ReadBoolean();
                                            break;
                                        case 1:
                                            __DeliveredToQueuesCount__ = reader.ReadInt32();
                                            break;
                                        case 2:
                                            __DeliveredToConsumerEstimationCount__ = reader.ReadInt32();
                                            break;
                                        case 3:
                                            // A nil slot leaves DeliveredToQueues null.
                                            __DeliveredToQueues__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            // Any byte value is accepted and cast to the error
                                            // code enum.
                                            __ErrorCode__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes>().Deserialize(ref reader, options);
                                            break;
                                        // Slots beyond index 4 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built after the loop with the collected values.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck();
                                ____result.IsSuccess = __IsSuccess__;
                                ____result.DeliveredToQueuesCount = __DeliveredToQueuesCount__;
                                ____result.DeliveredToConsumerEstimationCount = __DeliveredToConsumerEstimationCount__;
                                ____result.DeliveredToQueues = __DeliveredToQueues__;
                                ____result.ErrorCode = __ErrorCode__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes a discovery message as three slots: Id, Flags and PublicKeyHash.
                        /// Flags here is a plain unsigned integer, not an enum with its own
                        /// formatter.
                        /// </summary>
                        internal sealed class LANDiscoveryMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.LANDiscoveryMsg>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.LANDiscoveryMsg value, MessagePackSerializerOptions options)
                            {
                                // Null messages are written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Three slots; Id and Flags are both unsigned 32-bit values, so
                                // only their positions tell them apart.
                                writer.WriteArrayHeader(3);
                                writer.Write(value.Id);
                                writer.Write(value.Flags);
                                // The hash is sent as a string through the resolver's string
                                // formatter, nil when null.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PublicKeyHash, options);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.LANDiscoveryMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null message.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth even for this flat message, paired with the
                                // decrement at the end.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Locals collect the three values before the message object is
                                // built.
                                var __Id__ = default(uint);
                                var __Flags__ = default(uint);
                                var __PublicKeyHash__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Slots 0 and 1 are both read with ReadUInt32.
                                            __Id__ = reader.ReadUInt32();
                                            break;
                                        case 1:
                                            __Flags__ = reader.ReadUInt32();
                                            break;
                                        case 2:
                                            // A nil hash gives a null PublicKeyHash.
                                            __PublicKeyHash__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        // Slots beyond index 2 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }

                                }

                                // Built after the loop from the locals.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.LANDiscoveryMsg();
                                ____result.Id = __Id__;
                                ____result.Flags = __Flags__;
                                ____result.PublicKeyHash = __PublicKeyHash__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes a server-side queue message as thirteen slots: delivery ID,
                        /// flags, producer client ID, three producer identity strings around a
                        /// 64-bit fence value, reply address, timeout, ToF, message type,
                        /// serializer byte and payload. The three producer strings are read back
                        /// through interning formatters.
                        /// </summary>
                        internal sealed class QueueMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>
                        {
                            /// <summary>
                            /// Interning formatter for the producer entity type in slot 3.
                            /// </summary>
                            private readonly global::MessagePack.Formatters.StringInterningFormatter __ProducerEntityTypeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            /// <summary>
                            /// Interning formatter for the producer entity ID in slot 4.
                            /// </summary>
                            private readonly global::MessagePack.Formatters.StringInterningFormatter __ProducerEntityIdCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                            /// <summary>
                            /// Interning formatter for the producer service name in slot 6.
                            /// </summary>
                            private readonly global::MessagePack.Formatters.StringInterningFormatter __ProducerServiceNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg value, MessagePackSerializerOptions options)
                            {
                                // A null message is written as nil, which is how an empty slot of
                                // a QueueMsgBatch appears on the wire.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver supplies the flag, client ID and reply address
                                // formatters.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Thirteen slots; the reader assigns them by position, so the
                                // order below is the wire contract.
                                writer.WriteArrayHeader(13);
                                // DeliveryId is read back with ReadUInt32.
                                writer.Write(value.DeliveryId);
                                // Flags use the one-byte formatter of case 9, not the peer-to-peer
                                // flag formatter of case 6.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags>().Serialize(ref writer, value.Flags, options);
                                // The producer client ID goes through the ClientUID formatter.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ProducerClientId, options);
                                __ProducerEntityTypeCustomFormatter__.Serialize(ref writer, value.ProducerEntityType, options);
                                __ProducerEntityIdCustomFormatter__.Serialize(ref writer, value.ProducerEntityId, options);
                                // The fence value sits between EntityId and ServiceName, in slot
                                // 5, and is read back with ReadInt64.
                                writer.Write(value.ProducerQuantumSpaceFence);
                                __ProducerServiceNameCustomFormatter__.Serialize(ref writer, value.ProducerServiceName, options);
                                // ReplyTo is always written as a three-slot array because
                                // ReplyInfoFormatter has no nil form.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ReplyInfo>().Serialize(ref writer, value.ReplyTo, options);
                                // Timeout is signed; ToF and MsgType that follow are unsigned
                                // 32-bit values.
                                writer.Write(value.Timeout);
                                writer.Write(value.ToF);
                                writer.Write(value.MsgType);
                                // The serializer tag must fit a single byte for ReadByte on the
                                // reading side.
                                writer.Write(value.Serializer);
                                // The payload is written as binary, or as nil when null.
                                writer.Write(value.Payload);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null message.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth before the nested client ID and reply address.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Thirteen locals collect the values; missing slots of a short
                                // array keep their defaults.
                                var __DeliveryId__ = default(uint);
                                var __Flags__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags);
                                var __ProducerClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                var __ProducerEntityType__ = default(string);
                                var __ProducerEntityId__ = default(string);
                                var __ProducerQuantumSpaceFence__ = default(long);
                                var __ProducerServiceName__ = default(string);
                                var __ReplyTo__ = default(global::Welbelio.Glow.Kaleidoscope.ReplyInfo);
                                var __Timeout__ = default(int);
                                var __ToF__ = default(uint);
                                var __MsgType__ = default(uint);
                                var __Serializer__ = default(byte);
                                var __Payload__ = default(byte[]);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __DeliveryId__ = reader.ReadUInt32();
                                            break;
                                        case 1:
                                            // Slot 1 is decoded as a one-byte enum.
                                            __Flags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            // Slot 2 is decoded by the ClientUID formatter.
                                            __ProducerClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            // Slots 3, 4 and 6 go through their own interning
                                            // formatters, so repeated producer names share string
                                            // instances.
                                            __ProducerEntityType__ = __ProducerEntityTypeCustomFormatter__.Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __ProducerEntityId__ = __ProducerEntityIdCustomFormatter__.Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            // Slot 5 is a signed 64-bit value.
                                            __ProducerQuantumSpaceFence__ = reader.ReadInt64();
                                            break;
                                        case 6:
                                            __ProducerServiceName__ = __ProducerServiceNameCustomFormatter__.Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            // Slot 7 decodes the reply address; a nil there
                                            // throws.
                                            __ReplyTo__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ReplyInfo>().Deserialize(ref reader, options);
                                            break;
                                        case 8:
                                            // Slot 8 is the signed timeout.
                                            __Timeout__ = reader.ReadInt32();
                                            break;
                                        case 9:
                                            __ToF__ = reader.ReadUInt32();
                                            break;
                                        case 10:
                                            __MsgType__ = reader.ReadUInt32();
                                            break;
                                        case 11:
                                            // Slot 11 must fit one unsigned byte.
                                            __Serializer__ = reader.ReadByte();
                                            break;
                                        case 12:
                                            // Slot 12 becomes a byte array, or null when the slot
                                            // holds nil.
                                            __Payload__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                            break;
                                        // Slots beyond index 12 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The message object is built after the loop and receives every
                                // collected value.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg();
                                ____result.DeliveryId = __DeliveryId__;
                                ____result.Flags = __Flags__;
                                ____result.ProducerClientId = __ProducerClientId__;
                                ____result.ProducerEntityType = __ProducerEntityType__;
                                ____result.ProducerEntityId = __ProducerEntityId__;
                                ____result.ProducerQuantumSpaceFence = __ProducerQuantumSpaceFence__;
                                ____result.ProducerServiceName = __ProducerServiceName__;
                                ____result.ReplyTo = __ReplyTo__;
                                ____result.Timeout = __Timeout__;
                                ____result.ToF = __ToF__;
                                ____result.MsgType = __MsgType__;
                                ____result.Serializer = __Serializer__;
                                ____result.Payload = __Payload__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes a queue message acknowledgement as a one-slot array carrying
                        /// IsSuccess.
                        /// </summary>
                        internal sealed class QueueMsgAckFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAck>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAck value, MessagePackSerializerOptions options)
                            {
                                // Null acknowledgements are written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // One boolean slot; no resolver is needed.
                                writer.WriteArrayHeader(1);
                                writer.Write(value.IsSuccess);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAck Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null acknowledgement.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth, paired with the decrement after the loop.
                                options.Security.DepthStep(ref reader);
                                var length = reader.ReadArrayHeader();
                                // Created first; with an empty array IsSuccess stays false.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAck();

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Slot 0 must be a boolean.
                                            ____result.IsSuccess = reader.ReadBoolean();
                                            break;
                                        // Extra slots are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes a batch of acknowledgements as a one-slot array holding a list
                        /// of delivery IDs.
                        /// </summary>
                        internal sealed class QueueMsgAckBatchFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAckBatch>
                        {
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAckBatch value, MessagePackSerializerOptions options)
                            {
                                // Null batches are written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(1);
                                // List<uint> is not in closedTypeLookup, so its formatter must
                                // come from options.Resolver; a null list becomes nil.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<uint>>().Serialize(ref writer, value.DeliveryIds, options);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAckBatch Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null batch.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth before the nested list.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Held in a local and assigned after the loop.
                                var __DeliveryIds__ = default(global::System.Collections.Generic.List<uint>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // A nil slot leaves DeliveryIds null.
                                            __DeliveryIds__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<uint>>().Deserialize(ref reader, options);
                                            break;
                                        // Slots beyond index 0 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }

                                }

                                // The batch is built after the loop.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgAckBatch();
                                ____result.DeliveryIds = __DeliveryIds__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes a batch of up to four server-side queue messages as a fixed
                        /// four-slot array M0 to M3. Empty slots travel as nil and come back as
                        /// null, so the array always has four slots regardless of how many messages
                        /// are present.
                        /// </summary>
                        internal sealed class QueueMsgBatchFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgBatch>
                        {
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgBatch value, MessagePackSerializerOptions options)
                            {
                                // A null batch is written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // Every slot uses the same QueueMsg formatter from the resolver,
                                // case 26 when this resolver is in use.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Always four slots, even when some of M0 to M3 are null.
                                writer.WriteArrayHeader(4);
                                // Each slot is a complete thirteen-slot queue message or nil; slot
                                // position alone identifies M0, M1, M2 and M3.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>().Serialize(ref writer, value.M0, options);
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>().Serialize(ref writer, value.M1, options);
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>().Serialize(ref writer, value.M2, options);
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>().Serialize(ref writer, value.M3, options);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgBatch Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null batch.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth for the batch; each nested message raises it again.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Four locals default to null, which is what missing or nil slots
                                // leave in place.
                                var __M0__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg);
                                var __M1__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg);
                                var __M2__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg);
                                var __M3__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Slot 0 is M0; the remaining cases follow the same
                                            // slot-to-member mapping.
                                            __M0__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __M1__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __M2__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __M3__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg>().Deserialize(ref reader, options);
                                            break;
                                        // A fifth or later slot is skipped, so a batch never holds
                                        // more than four messages after a read.
                                        default:
                                            reader.Skip();
                                            break;
                                    }

                                }

                                // The batch is built after the loop with the four decoded
                                // messages.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgBatch();
                                ____result.M0 = __M0__;
                                ____result.M1 = __M1__;
                                ____result.M2 = __M2__;
                                ____result.M3 = __M3__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes the outcome of a queue delivery as three slots: DeliveryId, a
                        /// one-byte StatusCode and an optional ExchangeMsg response.
                        /// </summary>
                        internal sealed class QueueMsgResultFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>
                        {
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult value, MessagePackSerializerOptions options)
                            {
                                // Null results are written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver supplies the ExchangeMsg formatter for the nested
                                // response.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Three slots in fixed order.
                                writer.WriteArrayHeader(3);
                                writer.Write(value.DeliveryId);
                                // StatusCode is read back with ReadByte, so it must fit in one
                                // unsigned byte.
                                writer.Write(value.StatusCode);
                                // A null Response is written as nil by ExchangeMsgFormatter, and a
                                // present one as its full ten-slot array.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg>().Serialize(ref writer, value.Response, options);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null result.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth before the nested exchange message.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Locals collect the three values before the object is built.
                                var __DeliveryId__ = default(uint);
                                var __StatusCode__ = default(byte);
                                var __Response__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __DeliveryId__ = reader.ReadUInt32();
                                            break;
                                        case 1:
                                            // Slot 1 must fit a single byte.
                                            __StatusCode__ = reader.ReadByte();
                                            break;
                                        case 2:
                                            // A nil slot leaves Response null.
                                            __Response__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg>().Deserialize(ref reader, options);
                                            break;
                                        // Slots beyond index 2 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }

                                }

                                // Built after the loop.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult();
                                ____result.DeliveryId = __DeliveryId__;
                                ____result.StatusCode = __StatusCode__;
                                ____result.Response = __Response__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes a batch of up to four delivery results as a fixed four-slot
                        /// array M0 to M3, each slot being a QueueMsgResult or nil.
                        /// </summary>
                        internal sealed class QueueMsgResultBatchFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResultBatch>
                        {
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResultBatch value, MessagePackSerializerOptions options)
                            {
                                // A null batch is written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // All four slots share the resolver's QueueMsgResult formatter.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Always four slots, with nil standing in for absent results.
                                writer.WriteArrayHeader(4);
                                // Slot order is the only thing that distinguishes M0 through M3.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>().Serialize(ref writer, value.M0, options);
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>().Serialize(ref writer, value.M1, options);
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>().Serialize(ref writer, value.M2, options);
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>().Serialize(ref writer, value.M3, options);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResultBatch Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null batch.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth; each nested result and its optional exchange
                                // message add further levels.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Locals default to null for absent slots.
                                var __M0__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult);
                                var __M1__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult);
                                var __M2__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult);
                                var __M3__ = default(global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Slot 0 fills M0; the following cases map slots 1 to
                                            // 3 onto M1 to M3.
                                            __M0__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __M1__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __M2__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __M3__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResult>().Deserialize(ref reader, options);
                                            break;
                                        // Extra slots beyond four are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }

                                }

                                // Built after the loop from the four locals.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsgResultBatch();
                                ____result.M0 = __M0__;
                                ____result.M1 = __M1__;
                                ____result.M2 = __M2__;
                                ____result.M3 = __M3__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes a cancellation as three slots: the consumer's client ID, its
                        /// component ID and the reply address of the request being cancelled.
                        /// </summary>
                        internal sealed class RequestCancelationMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.RequestCancelationMsg>
                        {
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.RequestCancelationMsg value, MessagePackSerializerOptions options)
                            {
                                // Null cancellations are written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver supplies the client ID and reply address
                                // formatters.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(3);
                                // Slot 0 is the consumer client ID, through the ClientUID
                                // formatter.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ConsumerClientId, options);
                                // The component ID is read back as an unsigned 32-bit value.
                                writer.Write(value.ConsumerComponentId);
                                // The reply address always occupies slot 2 as a three-slot array.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ReplyInfo>().Serialize(ref writer, value.ReplyTo, options);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.RequestCancelationMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null cancellation.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth before the nested values.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Locals collect the three values before the object is built.
                                var __ConsumerClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                var __ConsumerComponentId__ = default(uint);
                                var __ReplyTo__ = default(global::Welbelio.Glow.Kaleidoscope.ReplyInfo);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __ConsumerClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __ConsumerComponentId__ = reader.ReadUInt32();
                                            break;
                                        case 2:
                                            // A nil reply address throws in ReplyInfoFormatter.
                                            __ReplyTo__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ReplyInfo>().Deserialize(ref reader, options);
                                            break;
                                        // Slots beyond index 2 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }

                                }

                                // Built after the loop.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.RequestCancelationMsg();
                                ____result.ConsumerClientId = __ConsumerClientId__;
                                ____result.ConsumerComponentId = __ConsumerComponentId__;
                                ____result.ReplyTo = __ReplyTo__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Encodes a batch of status updates as four slots: consumer client ID,
                        /// consumer component ID, producer client ID and the list of updates.
                        /// </summary>
                        internal sealed class RequestStatusUpdateMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg>
                        {
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg value, MessagePackSerializerOptions options)
                            {
                                // Null messages are written as nil.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver supplies the client ID formatter and the update
                                // list formatter.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(4);
                                // Consumer and producer client IDs share one formatter, so their
                                // slots, 0 and 2, are the only thing telling them apart.
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ConsumerClientId, options);
                                // The consumer component ID sits between the two client IDs in
                                // slot 1.
                                writer.Write(value.ConsumerComponentId);
                                formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ProducerClientId, options);
                                // The updates go through ListFormatter (case 4), which writes each
                                // element with RequestStatusUpdateFormatter's seven-slot layout
                                // and writes nil for a null list.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate>>().Serialize(ref writer, value.Updates, options);
                            }

                            public global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                // nil yields a null message.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises depth before the nested list and its elements.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Locals hold the four values until the loop ends.
                                var __ConsumerClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                var __ConsumerComponentId__ = default(uint);
                                var __ProducerClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                var __Updates__ = default(global::System.Collections.Generic.List<global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __ConsumerClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __ConsumerComponentId__ = reader.ReadUInt32();
                                            break;
                                        case 2:
                                            // Slot 2 is the producer, decoded by the same
                                            // formatter as the consumer in slot 0.
                                            __ProducerClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            // A nil list leaves Updates null.
                                            __Updates__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg.RequestStatusUpdate>>().Deserialize(ref reader, options);
                                            break;
                                        // Slots beyond index 3 are skipped.
                                        default:
                                            reader.Skip();
                                            break;
                                    }

                                }

                                // Built after the loop.
                                var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.RequestStatusUpdateMsg();
                                ____result.ConsumerClientId = __ConsumerClientId__;
                                ____result.ConsumerComponentId = __ConsumerComponentId__;
                                ____result.ProducerClientId = __ProducerClientId__;
                                ____result.Updates = __Updates__;
                                // Restores the reader depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Container mirroring the namespace of the exchange management messages.
                        /// </summary>
                        internal class Exchanges
                        {
                            /// <summary>
                            /// Encodes an exchange declaration as three slots: exchange name,
                            /// routing keys to bind and the queue to bind them to. The two single
                            /// names are read back through interning formatters.
                            /// </summary>
                            internal sealed class DeclareExchangeRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeRequest>
                            {
                                /// <summary>
                                /// Interning formatter for the exchange name in slot 0.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __ExchangeNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Interning formatter for the queue name in slot 2.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __BindQueueNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeRequest value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the string array formatter.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Three slots; the array of routing keys sits between the two
                                    // names.
                                    writer.WriteArrayHeader(3);
                                    __ExchangeNameCustomFormatter__.Serialize(ref writer, value.ExchangeName, options);
                                    // string[] is not in closedTypeLookup, so options.Resolver
                                    // must provide it; a null array is written as nil.
                                    formatterResolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.BindRoutingKeys, options);
                                    __BindQueueNameCustomFormatter__.Serialize(ref writer, value.BindQueueName, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeRequest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested array.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect the three values.
                                    var __ExchangeName__ = default(string);
                                    var __BindRoutingKeys__ = default(string[]);
                                    var __BindQueueName__ = default(string);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Equal exchange names decoded in different requests
                                                // share one interned string.
                                                __ExchangeName__ = __ExchangeNameCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // A nil slot leaves BindRoutingKeys null; the
                                                // array's strings are not interned.
                                                __BindRoutingKeys__ = formatterResolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                                break;
                                            case 2:
                                                // The queue name goes through its own interning
                                                // formatter.
                                                __BindQueueName__ = __BindQueueNameCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            // Slots beyond index 2 are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeRequest();
                                    ____result.ExchangeName = __ExchangeName__;
                                    ____result.BindRoutingKeys = __BindRoutingKeys__;
                                    ____result.BindQueueName = __BindQueueName__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the declaration reply as a one-slot array with IsSuccess.
                            /// </summary>
                            internal sealed class DeclareExchangeResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeResponse>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeResponse value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // One boolean slot; no resolver is needed.
                                    writer.WriteArrayHeader(1);
                                    writer.Write(value.IsSuccess);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeResponse Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement below.
                                    options.Security.DepthStep(ref reader);
                                    var length = reader.ReadArrayHeader();
                                    // Created first; with an empty array IsSuccess stays false.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeclareExchangeResponse();

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                ____result.IsSuccess = reader.ReadBoolean();
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes a binding removal with the same three-slot layout as the
                            /// declaration request: exchange name, routing keys and queue name. The
                            /// bytes alone do not say which of the two messages they hold; the
                            /// caller's choice of type decides.
                            /// </summary>
                            internal sealed class DeleteBindingsRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsRequest>
                            {
                                /// <summary>
                                /// Interning formatter for the exchange name.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __ExchangeNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Interning formatter for the queue name.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __BindQueueNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsRequest value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the string array formatter.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Three slots in the same order as the declaration request.
                                    writer.WriteArrayHeader(3);
                                    __ExchangeNameCustomFormatter__.Serialize(ref writer, value.ExchangeName, options);
                                    // The routing keys come from the resolver's string[] formatter
                                    // and are nil when null.
                                    formatterResolver.GetFormatterWithVerify<string[]>().Serialize(ref writer, value.BindRoutingKeys, options);
                                    __BindQueueNameCustomFormatter__.Serialize(ref writer, value.BindQueueName, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsRequest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested array.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect the three values.
                                    var __ExchangeName__ = default(string);
                                    var __BindRoutingKeys__ = default(string[]);
                                    var __BindQueueName__ = default(string);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0, interned.
                                                __ExchangeName__ = __ExchangeNameCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // Slot 1, the routing key array, possibly null.
                                                __BindRoutingKeys__ = formatterResolver.GetFormatterWithVerify<string[]>().Deserialize(ref reader, options);
                                                break;
                                            case 2:
                                                // Slot 2, interned.
                                                __BindQueueName__ = __BindQueueNameCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsRequest();
                                    ____result.ExchangeName = __ExchangeName__;
                                    ____result.BindRoutingKeys = __BindRoutingKeys__;
                                    ____result.BindQueueName = __BindQueueName__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the binding removal reply as a one-slot IsSuccess array, the
                            /// same layout as the declaration reply.
                            /// </summary>
                            internal sealed class DeleteBindingsResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsResponse>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsResponse value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // One boolean slot.
                                    writer.WriteArrayHeader(1);
                                    writer.Write(value.IsSuccess);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsResponse Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement below.
                                    options.Security.DepthStep(ref reader);
                                    var length = reader.ReadArrayHeader();
                                    // Created first and filled in place.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Exchanges.DeleteBindingsResponse();

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                ____result.IsSuccess = reader.ReadBoolean();
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Container mirroring the namespace of the freeze and thaw messages.
                        /// </summary>
                        internal class FreezeThaw
                        {
                            /// <summary>
                            /// Encodes the freeze or thaw request as a one-slot array whose boolean
                            /// Freeze selects the direction.
                            /// </summary>
                            internal sealed class RequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Request>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Request value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // One boolean slot, no resolver needed.
                                    writer.WriteArrayHeader(1);
                                    writer.Write(value.Freeze);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Request Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement below.
                                    options.Security.DepthStep(ref reader);
                                    var length = reader.ReadArrayHeader();
                                    // With an empty array Freeze stays false.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Request();

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                ____result.Freeze = reader.ReadBoolean();
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the freeze or thaw reply as a one-slot IsSuccess array.
                            /// </summary>
                            internal sealed class ResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Response>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Response value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // One boolean slot.
                                    writer.WriteArrayHeader(1);
                                    writer.Write(value.IsSuccess);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Response Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement below.
                                    options.Security.DepthStep(ref reader);
                                    var length = reader.ReadArrayHeader();
                                    // Created first; missing slot leaves IsSuccess false.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw.Response();

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                ____result.IsSuccess = reader.ReadBoolean();
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Container mirroring the namespace of the peer connection lookup
                        /// messages.
                        /// </summary>
                        internal class GetClientP2PInfo
                        {
                            /// <summary>
                            /// Encodes the lookup request as a one-slot array holding the client ID
                            /// to look up.
                            /// </summary>
                            internal sealed class RequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Request>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Request value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the ClientUID formatter.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    writer.WriteArrayHeader(1);
                                    // The only slot; its encoding is whatever the ClientUID
                                    // formatter produces.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Request Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested client ID.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Held in a local and applied after the loop.
                                    var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Decoded by the same ClientUID formatter used when
                                                // writing.
                                                __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Request();
                                    ____result.ClientId = __ClientId__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the peer connection details as ten slots: IsSuccess, entity
                            /// ID, entity type, a 64-bit fence value, service name, public key
                            /// bytes, IP string, port, signature bytes and the signature's Unix
                            /// timestamp. The three identity strings are read back through
                            /// interning formatters.
                            /// </summary>
                            internal sealed class ResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Response>
                            {
                                /// <summary>
                                /// Interning formatter for the entity ID in slot 1.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __EntityIdCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Interning formatter for the entity type in slot 2.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __EntityTypeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Interning formatter for the service name in slot 4.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __ServiceNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Response value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver is needed only for the IP string.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Ten slots in a fixed order that the reader relies on.
                                    writer.WriteArrayHeader(10);
                                    // IsSuccess comes first so the reader sees it before any
                                    // detail fields.
                                    writer.Write(value.IsSuccess);
                                    __EntityIdCustomFormatter__.Serialize(ref writer, value.EntityId, options);
                                    __EntityTypeCustomFormatter__.Serialize(ref writer, value.EntityType, options);
                                    // The fence value sits in slot 3, between the entity type and
                                    // the service name, and is read with ReadInt64.
                                    writer.Write(value.QuantumSpaceFence);
                                    __ServiceNameCustomFormatter__.Serialize(ref writer, value.ServiceName, options);
                                    // PublicKey is written as binary, nil when null.
                                    writer.Write(value.PublicKey);
                                    // IP is an ordinary resolver string, not interned.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.IP, options);
                                    // Port is read back as a signed 32-bit integer.
                                    writer.Write(value.Port);
                                    // The signature is binary in slot 8 and its timestamp a signed
                                    // 64-bit value in slot 9.
                                    writer.Write(value.ConnectionRequestSignature);
                                    writer.Write(value.ConnectionRequestSignatureUnixTimestamp);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Response Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement after the loop.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Ten locals collect the values; missing trailing slots leave
                                    // defaults such as a null signature and a zero timestamp.
                                    var __IsSuccess__ = default(bool);
                                    var __EntityId__ = default(string);
                                    var __EntityType__ = default(string);
                                    var __QuantumSpaceFence__ = default(long);
                                    var __ServiceName__ = default(string);
                                    var __PublicKey__ = default(byte[]);
                                    var __IP__ = default(string);
                                    var __Port__ = default(int);
                                    var __ConnectionRequestSignature__ = default(byte[]);
                                    var __ConnectionRequestSignatureUnixTimestamp__ = default(long);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                __IsSuccess__ = reader.ReadBoolean();
                                                break;
                                            case 1:
                                                // Slots 1, 2 and 4 use separate interning
                                                // formatters, so repeated identity strings share
                                                // instances.
                                                __EntityId__ = __EntityIdCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            case 2:
                                                __EntityType__ = __EntityTypeCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            case 3:
                                                // Slot 3 is a signed 64-bit value.
                                                __QuantumSpaceFence__ = reader.ReadInt64();
                                                break;
                                            case 4:
                                                __ServiceName__ = __ServiceNameCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            case 5:
                                                // Slot 5 becomes a byte array, or null for nil.
                                                __PublicKey__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                break;
                                            case 6:
                                                // Slot 6 is read through the resolver's string
                                                // formatter.
                                                __IP__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            case 7:
                                                // Slot 7 is read as a signed 32-bit port.
                                                __Port__ = reader.ReadInt32();
                                                break;
                                            case 8:
                                                // Slot 8 becomes a byte array, or null for nil.
                                                __ConnectionRequestSignature__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                break;
                                            case 9:
                                                // Slot 9 is the signed 64-bit timestamp.
                                                __ConnectionRequestSignatureUnixTimestamp__ = reader.ReadInt64();
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // Built after the loop with all ten values.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo.Response();
                                    ____result.IsSuccess = __IsSuccess__;
                                    ____result.EntityId = __EntityId__;
                                    ____result.EntityType = __EntityType__;
                                    ____result.QuantumSpaceFence = __QuantumSpaceFence__;
                                    ____result.ServiceName = __ServiceName__;
                                    ____result.PublicKey = __PublicKey__;
                                    ____result.IP = __IP__;
                                    ____result.Port = __Port__;
                                    ____result.ConnectionRequestSignature = __ConnectionRequestSignature__;
                                    ____result.ConnectionRequestSignatureUnixTimestamp = __ConnectionRequestSignatureUnixTimestamp__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Container for the server handshake formatters, both of which use
                        /// string-keyed maps instead of positional arrays.
                        /// </summary>
                        internal class Hello
                        {
                            /// <summary>
                            /// Encodes the server handshake request as an eleven-entry map keyed by
                            /// property name. Reading matches keys by length first and then by
                            /// content, so entries may arrive in any order, unknown keys are
                            /// skipped, and missing keys leave defaults.
                            /// </summary>
                            internal sealed class RequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Request>
                            {
                                /// <summary>
                                /// Interning formatter for the EntityId value.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __EntityIdCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Interning formatter for the EntityType value.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __EntityTypeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Interning formatter for the ServiceName value.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __ServiceNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Each GetSpan method returns a constant byte table holding a
                                /// complete MessagePack string, header byte first. Serialize copies
                                /// these verbatim as map keys, and Deserialize compares incoming
                                /// keys against the same tables with the first byte sliced off, so
                                /// one table serves both directions.
                                /// </summary>
                                private static System.ReadOnlySpan<byte> GetSpan_Version() { return new byte[] { 167, 86, 101, 114, 115, 105, 111, 110 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_QuantumSpaceId() { return new byte[] { 174, 81, 117, 97, 110, 116, 117, 109, 83, 112, 97, 99, 101, 73, 100 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_ClientId() { return new byte[] { 168, 67, 108, 105, 101, 110, 116, 73, 100 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_EntityId() { return new byte[] { 168, 69, 110, 116, 105, 116, 121, 73, 100 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_EntityType() { return new byte[] { 170, 69, 110, 116, 105, 116, 121, 84, 121, 112, 101 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_AuthKeyId() { return new byte[] { 169, 65, 117, 116, 104, 75, 101, 121, 73, 100 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_AuthSignature() { return new byte[] { 173, 65, 117, 116, 104, 83, 105, 103, 110, 97, 116, 117, 114, 101 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_P2PPublicKey() { return new byte[] { 172, 80, 50, 80, 80, 117, 98, 108, 105, 99, 75, 101, 121 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_P2PPort() { return new byte[] { 167, 80, 50, 80, 80, 111, 114, 116 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_QuantumSpaceFence() { return new byte[] { 177, 81, 117, 97, 110, 116, 117, 109, 83, 112, 97, 99, 101, 70, 101, 110, 99, 101 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_ServiceName() { return new byte[] { 171, 83, 101, 114, 118, 105, 99, 101, 78, 97, 109, 101 }; }

                                /// <summary>
                                /// Writes the request as a map so that the reader can find fields
                                /// by key rather than by position.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Request value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the string and ClientUID formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // The map header declares eleven key and value pairs, which
                                    // must equal the number of WriteRaw and value write pairs
                                    // below; adding a field means raising this count as well.
                                    writer.WriteMapHeader(11);
                                    // WriteRaw copies the key table straight into the output
                                    // without re-encoding, so each table must already be a valid
                                    // encoded string.
                                    writer.WriteRaw(GetSpan_Version());
                                    // Version is written through the resolver's string formatter
                                    // and may be nil.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Version, options);
                                    writer.WriteRaw(GetSpan_QuantumSpaceId());
                                    // QuantumSpaceId is read back with ReadInt64.
                                    writer.Write(value.QuantumSpaceId);
                                    writer.WriteRaw(GetSpan_ClientId());
                                    // ClientId is written by the ClientUID formatter.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                    writer.WriteRaw(GetSpan_EntityId());
                                    // EntityId and EntityType are written through interning
                                    // formatters, which emit ordinary strings.
                                    __EntityIdCustomFormatter__.Serialize(ref writer, value.EntityId, options);
                                    writer.WriteRaw(GetSpan_EntityType());
                                    __EntityTypeCustomFormatter__.Serialize(ref writer, value.EntityType, options);
                                    writer.WriteRaw(GetSpan_AuthKeyId());
                                    // AuthKeyId and AuthSignature are plain resolver strings, not
                                    // interned.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AuthKeyId, options);
                                    writer.WriteRaw(GetSpan_AuthSignature());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AuthSignature, options);
                                    writer.WriteRaw(GetSpan_P2PPublicKey());
                                    // P2PPublicKey is binary, nil when null.
                                    writer.Write(value.P2PPublicKey);
                                    writer.WriteRaw(GetSpan_P2PPort());
                                    // P2PPort is read back as a signed 32-bit integer.
                                    writer.Write(value.P2PPort);
                                    writer.WriteRaw(GetSpan_QuantumSpaceFence());
                                    // QuantumSpaceFence is read back as a signed 64-bit integer.
                                    writer.Write(value.QuantumSpaceFence);
                                    writer.WriteRaw(GetSpan_ServiceName());
                                    // The last pair; the writer's key order does not matter to the
                                    // reader, which matches by key.
                                    __ServiceNameCustomFormatter__.Serialize(ref writer, value.ServiceName, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Request Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement after the loop.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    // The map's pair count comes from the stream, so a sender with
                                    // more or fewer fields is still read pair by pair.
                                    var length = reader.ReadMapHeader();
                                    // Eleven locals collect values by key; a key absent from the
                                    // map leaves its local at the default.
                                    var __Version__ = default(string);
                                    var __QuantumSpaceId__ = default(long);
                                    var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                    var __EntityId__ = default(string);
                                    var __EntityType__ = default(string);
                                    var __AuthKeyId__ = default(string);
                                    var __AuthSignature__ = default(string);
                                    var __P2PPublicKey__ = default(byte[]);
                                    var __P2PPort__ = default(int);
                                    var __QuantumSpaceFence__ = default(long);
                                    var __ServiceName__ = default(string);

                                    // Each iteration reads one key and then either one value for a
                                    // known key or a skip for an unknown one.
                                    for (int i = 0; i < length; i++)
                                    {
                                        // ReadStringSpan returns the key's raw bytes as a span, so
                                        // keys are compared as bytes without creating strings.
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Key length is a cheap first filter: only the candidate
                                        // keys of that length are compared further, and any other
                                        // length falls straight to the skip below.
                                        switch (stringKey.Length)
                                        {
                                            case 7:
                                                // Two known keys have this length. GetKey packs the
                                                // key bytes into a ulong, and since a seven-byte key
                                                // fits in one ulong, a single comparison identifies
                                                // the whole key.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    // The precomputed ulong for the key whose value
                                                    // fills Version.
                                                    case 31084746137298262UL:
                                                        __Version__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        // continue skips the reader.Skip at the end of the
                                                        // loop body, because the value has just been
                                                        // consumed.
                                                        continue;
                                                    // The precomputed ulong for the key whose value
                                                    // fills P2PPort.
                                                    case 32776919712805456UL:
                                                        __P2PPort__ = reader.ReadInt32();
                                                        continue;
                                                }
                                                // An unrecognised seven-byte key breaks out of the
                                                // switch and reaches reader.Skip, which discards its
                                                // value.
                                                break;
                                            case 8:
                                                // Two known keys have this length and each fits in
                                                // one ulong, so the packed value identifies the key
                                                // completely.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    // The precomputed ulong for the key whose value
                                                    // fills ClientId.
                                                    case 7226435094589303875UL:
                                                        __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                        continue;
                                                    // The precomputed ulong for the key whose value
                                                    // fills EntityId.
                                                    case 7226440617985076805UL:
                                                        __EntityId__ = __EntityIdCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                }
                                                // An unknown eight-byte key falls through to the
                                                // skip.
                                                break;
                                            case 9:
                                                // Only one known key has this length, so the key
                                                // bytes are compared directly with the AuthKeyId
                                                // table minus its leading header byte; a mismatch
                                                // breaks to the skip.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AuthKeyId().Slice(1))) break;
                                                __AuthKeyId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                continue;
                                            case 10:
                                                // Single candidate of this length; the bytes are
                                                // compared with the EntityType table after dropping
                                                // its header byte.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_EntityType().Slice(1))) break;
                                                __EntityType__ = __EntityTypeCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 11:
                                                // Single candidate of this length, compared with the
                                                // ServiceName table.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ServiceName().Slice(1))) break;
                                                __ServiceName__ = __ServiceNameCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 12:
                                                // Single candidate of this length; its value is
                                                // binary and becomes a byte array or null.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_P2PPublicKey().Slice(1))) break;
                                                __P2PPublicKey__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                continue;
                                            case 13:
                                                // Single candidate of this length, compared with the
                                                // AuthSignature table.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_AuthSignature().Slice(1))) break;
                                                __AuthSignature__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                continue;
                                            case 14:
                                                // Single candidate of this length; its value is read
                                                // with ReadInt64.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_QuantumSpaceId().Slice(1))) break;
                                                __QuantumSpaceId__ = reader.ReadInt64();
                                                continue;
                                            case 17:
                                                // Single candidate of this length, the longest key
                                                // in this request; its value is a signed 64-bit
                                                // integer.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_QuantumSpaceFence().Slice(1))) break;
                                                __QuantumSpaceFence__ = reader.ReadInt64();
                                                continue;
                                        }

                                        // Reached only when no case matched and continued: the key
                                        // has already been read, so Skip discards the value that
                                        // belongs to it and keeps the reader aligned on the next
                                        // key.
                                        reader.Skip();
                                    }

                                    // Built after the loop. A key that occurs twice overwrites the
                                    // earlier local, so the last occurrence wins.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Request();
                                    ____result.Version = __Version__;
                                    ____result.QuantumSpaceId = __QuantumSpaceId__;
                                    ____result.ClientId = __ClientId__;
                                    ____result.EntityId = __EntityId__;
                                    ____result.EntityType = __EntityType__;
                                    ____result.AuthKeyId = __AuthKeyId__;
                                    ____result.AuthSignature = __AuthSignature__;
                                    ____result.P2PPublicKey = __P2PPublicKey__;
                                    ____result.P2PPort = __P2PPort__;
                                    ____result.QuantumSpaceFence = __QuantumSpaceFence__;
                                    ____result.ServiceName = __ServiceName__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the server handshake reply as a five-entry map: Version,
                            /// IsSuccess, Message, the entity ID of the answering side and its ID
                            /// value. Read by key, so order and unknown entries do not matter.
                            /// </summary>
                            internal sealed class ResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Response>
                            {
                                /// <summary>
                                /// Interning formatter for the answering side's entity ID.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __KaleidoscopeEntityIdCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                /// <summary>
                                /// Key tables, each a complete encoded string with a header byte;
                                /// the Version table holds the same bytes as the request's, so both
                                /// formatters share the same packed key for it.
                                /// </summary>
                                private static System.ReadOnlySpan<byte> GetSpan_Version() { return new byte[] { 167, 86, 101, 114, 115, 105, 111, 110 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_IsSuccess() { return new byte[] { 169, 73, 115, 83, 117, 99, 99, 101, 115, 115 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_Message() { return new byte[] { 167, 77, 101, 115, 115, 97, 103, 101 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_KaleidoscopeEntityId() { return new byte[] { 180, 75, 97, 108, 101, 105, 100, 111, 115, 99, 111, 112, 101, 69, 110, 116, 105, 116, 121, 73, 100 }; }
                                private static System.ReadOnlySpan<byte> GetSpan_KaleidoscopeId() { return new byte[] { 174, 75, 97, 108, 101, 105, 100, 111, 115, 99, 111, 112, 101, 73, 100 }; }

                                /// <summary>
                                /// Writes the reply as a map keyed by property name.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Response value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the string and ID formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Five pairs follow; this count must match the writes below.
                                    writer.WriteMapHeader(5);
                                    writer.WriteRaw(GetSpan_Version());
                                    // Version and Message are plain resolver strings, nil when
                                    // null.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Version, options);
                                    writer.WriteRaw(GetSpan_IsSuccess());
                                    // IsSuccess is a boolean value.
                                    writer.Write(value.IsSuccess);
                                    writer.WriteRaw(GetSpan_Message());
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Message, options);
                                    writer.WriteRaw(GetSpan_KaleidoscopeEntityId());
                                    // The entity ID is written through its interning formatter.
                                    __KaleidoscopeEntityIdCustomFormatter__.Serialize(ref writer, value.KaleidoscopeEntityId, options);
                                    writer.WriteRaw(GetSpan_KaleidoscopeId());
                                    // The ID value is written by the formatter for its type, case
                                    // 61 when this resolver is in use.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.KaleidoscopeUID>().Serialize(ref writer, value.KaleidoscopeId, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Response Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement after the loop.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    // The pair count comes from the stream.
                                    var length = reader.ReadMapHeader();
                                    // Locals collect values by key; missing keys leave defaults
                                    // such as IsSuccess false.
                                    var __Version__ = default(string);
                                    var __IsSuccess__ = default(bool);
                                    var __Message__ = default(string);
                                    var __KaleidoscopeEntityId__ = default(string);
                                    var __KaleidoscopeId__ = default(global::Welbelio.Glow.Kaleidoscope.KaleidoscopeUID);

                                    for (int i = 0; i < length; i++)
                                    {
                                        // Reads the key as raw bytes.
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        // Filters by key length; the case order in this switch has
                                        // no effect on the result.
                                        switch (stringKey.Length)
                                        {
                                            case 7:
                                                // Two seven-byte keys are distinguished by their
                                                // packed ulong.
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    // Same packed value as the Version key in the
                                                    // request formatter, since the key bytes are the
                                                    // same.
                                                    case 31084746137298262UL:
                                                        __Version__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                    // The packed value for the key whose value fills
                                                    // Message.
                                                    case 28542640894207309UL:
                                                        __Message__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                }
                                                // Unknown seven-byte keys fall through to the skip.
                                                break;
                                            case 9:
                                                // Single candidate of this length, compared with the
                                                // IsSuccess table minus its header.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_IsSuccess().Slice(1))) break;
                                                __IsSuccess__ = reader.ReadBoolean();
                                                continue;
                                            case 20:
                                                // Single candidate of this length, the longest key
                                                // in this reply.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_KaleidoscopeEntityId().Slice(1))) break;
                                                __KaleidoscopeEntityId__ = __KaleidoscopeEntityIdCustomFormatter__.Deserialize(ref reader, options);
                                                continue;
                                            case 14:
                                                // Single candidate of this length; the value is
                                                // decoded by the resolver's formatter for the ID
                                                // type.
                                                if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_KaleidoscopeId().Slice(1))) break;
                                                __KaleidoscopeId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.KaleidoscopeUID>().Deserialize(ref reader, options);
                                                continue;
                                        }

                                        // Discards the value of any key not matched above.
                                        reader.Skip();
                                    }

                                    // Built after the loop; duplicate keys leave the last value
                                    // read.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Hello.Response();
                                    ____result.Version = __Version__;
                                    ____result.IsSuccess = __IsSuccess__;
                                    ____result.Message = __Message__;
                                    ____result.KaleidoscopeEntityId = __KaleidoscopeEntityId__;
                                    ____result.KaleidoscopeId = __KaleidoscopeId__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Container mirroring the namespace of the queue consumer messages.
                        /// </summary>
                        internal class QueueConsumer
                        {
                            /// <summary>
                            /// Encodes a queue subscription as four slots: queue name, auto-delete
                            /// interval, queue type and P2P routing key code. The queue name is
                            /// read back through an interning formatter.
                            /// </summary>
                            internal sealed class SubscribeToQueueRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer.SubscribeToQueueRequest>
                            {
                                /// <summary>
                                /// Interning formatter for the queue name in slot 0.
                                /// </summary>
                                private readonly global::MessagePack.Formatters.StringInterningFormatter __QueueNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer.SubscribeToQueueRequest value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the interval and queue type
                                    // formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Four slots in fixed order.
                                    writer.WriteArrayHeader(4);
                                    // Slot 0 is the queue name as an ordinary string.
                                    __QueueNameCustomFormatter__.Serialize(ref writer, value.QueueName, options);
                                    // TimespanEx is not in closedTypeLookup, so options.Resolver
                                    // must provide its formatter.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.TimespanEx>().Serialize(ref writer, value.AutoDelete, options);
                                    // QueueType goes through the 32-bit enum formatter of case 10.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Client.QueueTypes>().Serialize(ref writer, value.QueueType, options);
                                    // The routing key code is read back as an unsigned 32-bit
                                    // value.
                                    writer.Write(value.P2PRoutingKeyCode);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer.SubscribeToQueueRequest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested interval.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect the four values.
                                    var __QueueName__ = default(string);
                                    var __AutoDelete__ = default(global::Welbelio.TimespanEx);
                                    var __QueueType__ = default(global::Welbelio.Glow.Kaleidoscope.Client.QueueTypes);
                                    var __P2PRoutingKeyCode__ = default(uint);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Equal queue names read in different requests share
                                                // one interned string.
                                                __QueueName__ = __QueueNameCustomFormatter__.Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // Decoded by the resolver's TimespanEx formatter.
                                                __AutoDelete__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.TimespanEx>().Deserialize(ref reader, options);
                                                break;
                                            case 2:
                                                // Any 32-bit value comes back cast to the enum,
                                                // named member or not.
                                                __QueueType__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Client.QueueTypes>().Deserialize(ref reader, options);
                                                break;
                                            case 3:
                                                __P2PRoutingKeyCode__ = reader.ReadUInt32();
                                                break;
                                            // Slots beyond index 3 are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.QueueConsumer.SubscribeToQueueRequest();
                                    ____result.QueueName = __QueueName__;
                                    ____result.AutoDelete = __AutoDelete__;
                                    ____result.QueueType = __QueueType__;
                                    ____result.P2PRoutingKeyCode = __P2PRoutingKeyCode__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Container mirroring the namespace of the connection signing messages.
                        /// </summary>
                        internal class SignP2PConnectionRequest
                        {
                            /// <summary>
                            /// Encodes the signing request as a one-slot array holding the target
                            /// client ID.
                            /// </summary>
                            internal sealed class RequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Request>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Request value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the ClientUID formatter.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    writer.WriteArrayHeader(1);
                                    // The single slot holds the client the connection is aimed at.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ToClientId, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Request Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested ID.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Held in a local and assigned after the loop.
                                    var __ToClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Decoded by the ClientUID formatter.
                                                __ToClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Request();
                                    ____result.ToClientId = __ToClientId__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the signing reply as four slots: IsSuccess, signature bytes,
                            /// the signature's Unix timestamp and an error message.
                            /// </summary>
                            internal sealed class ResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Response>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Response value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver is needed only for the error message string.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Four slots in fixed order.
                                    writer.WriteArrayHeader(4);
                                    writer.Write(value.IsSuccess);
                                    // The signature is binary, nil when null.
                                    writer.Write(value.Signature);
                                    // The timestamp is read back with ReadInt64.
                                    writer.Write(value.SignatureUnixTimestamp);
                                    // The error message is a plain resolver string, nil when null.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ErrorMessage, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Response Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement after the loop.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect the four values.
                                    var __IsSuccess__ = default(bool);
                                    var __Signature__ = default(byte[]);
                                    var __SignatureUnixTimestamp__ = default(long);
                                    var __ErrorMessage__ = default(string);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                __IsSuccess__ = reader.ReadBoolean();
                                                break;
                                            case 1:
                                                // Slot 1 becomes a byte array or null.
                                                __Signature__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                break;
                                            case 2:
                                                // Slot 2 is a signed 64-bit value.
                                                __SignatureUnixTimestamp__ = reader.ReadInt64();
                                                break;
                                            case 3:
                                                // Slot 3 is read through the resolver's string
                                                // formatter.
                                                __ErrorMessage__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest.Response();
                                    ____result.IsSuccess = __IsSuccess__;
                                    ____result.Signature = __Signature__;
                                    ____result.SignatureUnixTimestamp = __SignatureUnixTimestamp__;
                                    ____result.ErrorMessage = __ErrorMessage__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Container mirroring the namespace of the stream setup messages.
                        /// </summary>
                        internal class Streaming
                        {
                            /// <summary>
                            /// Encodes a stream activation as three slots: client ID, stream token
                            /// and an optional stream length.
                            /// </summary>
                            internal sealed class ActivateStreamRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamRequest>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamRequest value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the ID, string and nullable long
                                    // formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Three slots in fixed order.
                                    writer.WriteArrayHeader(3);
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                    // The token is a plain resolver string, nil when null.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.StreamToken, options);
                                    // long? is not in closedTypeLookup; the resolver's nullable
                                    // formatter writes nil when the length has no value.
                                    formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.StreamLength, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamRequest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before nested values.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect the three values.
                                    var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                    var __StreamToken__ = default(string);
                                    var __StreamLength__ = default(long?);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 decoded by the ClientUID formatter.
                                                __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // Slot 1 as a string, null for nil.
                                                __StreamToken__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            case 2:
                                                // Slot 2 gives a null length for nil and a number
                                                // otherwise.
                                                __StreamLength__ = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamRequest();
                                    ____result.ClientId = __ClientId__;
                                    ____result.StreamToken = __StreamToken__;
                                    ____result.StreamLength = __StreamLength__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the activation reply as a one-slot IsAccepted array.
                            /// </summary>
                            internal sealed class ActivateStreamResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamResponse>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamResponse value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // One boolean slot.
                                    writer.WriteArrayHeader(1);
                                    writer.Write(value.IsAccepted);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamResponse Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement below.
                                    options.Security.DepthStep(ref reader);
                                    var length = reader.ReadArrayHeader();
                                    // Created first; with an empty array IsAccepted stays false.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.ActivateStreamResponse();

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                ____result.IsAccepted = reader.ReadBoolean();
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the answer to a stream channel request as five slots:
                            /// IsAccepted, a free-form UserResponse object, client ID, stream token
                            /// and optional stream length.
                            /// </summary>
                            internal sealed class OpenStreamChannelAnswerFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelAnswer>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelAnswer value, MessagePackSerializerOptions options)
                                {
                                    // Null answers are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the object, ID, string and nullable
                                    // long formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Five slots in fixed order.
                                    writer.WriteArrayHeader(5);
                                    writer.Write(value.IsAccepted);
                                    // UserResponse goes through the resolver's formatter for
                                    // object, so what is written depends on its runtime value, and
                                    // what comes back depends on how that object formatter
                                    // decodes; it need not have the sender's runtime type.
                                    formatterResolver.GetFormatterWithVerify<object>().Serialize(ref writer, value.UserResponse, options);
                                    // Slots 2 to 4 repeat the client ID, token and length layout
                                    // of the channel request.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.StreamToken, options);
                                    formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.StreamLength, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelAnswer Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null answer.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested values.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect the five values.
                                    var __IsAccepted__ = default(bool);
                                    var __UserResponse__ = default(object);
                                    var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                    var __StreamToken__ = default(string);
                                    var __StreamLength__ = default(long?);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                __IsAccepted__ = reader.ReadBoolean();
                                                break;
                                            case 1:
                                                // Slot 1 is decoded by the object formatter; nil
                                                // gives null.
                                                __UserResponse__ = formatterResolver.GetFormatterWithVerify<object>().Deserialize(ref reader, options);
                                                break;
                                            case 2:
                                                // Slot 2 decoded by the ClientUID formatter.
                                                __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                break;
                                            case 3:
                                                // Slot 3 as a string.
                                                __StreamToken__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            case 4:
                                                // Slot 4 as a nullable long.
                                                __StreamLength__ = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }

                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelAnswer();
                                    ____result.IsAccepted = __IsAccepted__;
                                    ____result.UserResponse = __UserResponse__;
                                    ____result.ClientId = __ClientId__;
                                    ____result.StreamToken = __StreamToken__;
                                    ____result.StreamLength = __StreamLength__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes a stream channel request as four slots: client ID, stream
                            /// token, the requester's direction and an optional stream length.
                            /// </summary>
                            internal sealed class OpenStreamChannelRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelRequest>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelRequest value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the ID, string, direction and nullable
                                    // long formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Four slots in fixed order.
                                    writer.WriteArrayHeader(4);
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.StreamToken, options);
                                    // The direction travels through the 32-bit enum formatter of
                                    // case 11.
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.SPChannel.StreamingDirection>().Serialize(ref writer, value.RequesterDirection, options);
                                    // The length is nil when it has no value.
                                    formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.StreamLength, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelRequest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested values.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect the four values.
                                    var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                    var __StreamToken__ = default(string);
                                    var __RequesterDirection__ = default(global::Welbelio.SPChannel.StreamingDirection);
                                    var __StreamLength__ = default(long?);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 decoded by the ClientUID formatter.
                                                __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // Slot 1 as a string.
                                                __StreamToken__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            case 2:
                                                // Slot 2 as the direction enum; undefined values are
                                                // kept as they are.
                                                __RequesterDirection__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.SPChannel.StreamingDirection>().Deserialize(ref reader, options);
                                                break;
                                            case 3:
                                                // Slot 3 as a nullable long.
                                                __StreamLength__ = formatterResolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Streaming.OpenStreamChannelRequest();
                                    ____result.ClientId = __ClientId__;
                                    ____result.StreamToken = __StreamToken__;
                                    ____result.RequesterDirection = __RequesterDirection__;
                                    ____result.StreamLength = __StreamLength__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Container mirroring the namespace path of the tunnel opening message.
                        /// </summary>
                        internal class Tunnel
                        {
                            /// <summary>
                            /// Second level of that mirrored path.
                            /// </summary>
                            internal class OpenTunnel
                            {
                                /// <summary>
                                /// Encodes a tunnel opening request as a one-slot array with a
                                /// UserData string.
                                /// </summary>
                                internal sealed class RequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Tunnel.OpenTunnel.Request>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Tunnel.OpenTunnel.Request value, MessagePackSerializerOptions options)
                                    {
                                        // Null requests are written as nil.
                                        if (value == null)
                                        {
                                            writer.WriteNil();
                                            return;
                                        }

                                        // The resolver supplies the string formatter.
                                        global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                        // One slot; UserData is nil when null.
                                        writer.WriteArrayHeader(1);
                                        formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.UserData, options);
                                    }

                                    public global::Welbelio.Glow.Kaleidoscope.Messages.Tunnel.OpenTunnel.Request Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // nil yields a null request.
                                        if (reader.TryReadNil())
                                        {
                                            return null;
                                        }

                                        // Raises depth, paired with the decrement after the loop.
                                        options.Security.DepthStep(ref reader);
                                        var formatterResolver = options.Resolver;
                                        var length = reader.ReadArrayHeader();
                                        // Held in a local and assigned after the loop.
                                        var __UserData__ = default(string);

                                        for (int i = 0; i < length; i++)
                                        {
                                            switch (i)
                                            {
                                                case 0:
                                                    // Slot 0 as a string, null for nil.
                                                    __UserData__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                    break;
                                                // Extra slots are skipped.
                                                default:
                                                    reader.Skip();
                                                    break;
                                            }

                                        }

                                        // Built after the loop.
                                        var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Tunnel.OpenTunnel.Request();
                                        ____result.UserData = __UserData__;
                                        // Restores the reader depth.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }
                            }
                        }

                        /// <summary>
                        /// Container mirroring the namespace of the tunnel setup messages.
                        /// </summary>
                        internal class Tunneling
                        {
                            /// <summary>
                            /// Encodes a tunnel activation as two slots: client ID and tunnel
                            /// token.
                            /// </summary>
                            internal sealed class ActivateTunnelRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelRequest>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelRequest value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the ID and string formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Two slots, ID first and token second.
                                    writer.WriteArrayHeader(2);
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                    // The token is a plain resolver string, nil when null.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TunnelToken, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelRequest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested ID.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect both values.
                                    var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                    var __TunnelToken__ = default(string);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 decoded by the ClientUID formatter.
                                                __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // Slot 1 as a string.
                                                __TunnelToken__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelRequest();
                                    ____result.ClientId = __ClientId__;
                                    ____result.TunnelToken = __TunnelToken__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the tunnel activation reply as a one-slot IsAccepted array.
                            /// </summary>
                            internal sealed class ActivateTunnelResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelResponse>
                            {

                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelResponse value, MessagePackSerializerOptions options)
                                {
                                    // Null responses are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // One boolean slot.
                                    writer.WriteArrayHeader(1);
                                    writer.Write(value.IsAccepted);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelResponse Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null response.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth, paired with the decrement below.
                                    options.Security.DepthStep(ref reader);
                                    var length = reader.ReadArrayHeader();
                                    // Created first; an empty array leaves IsAccepted false.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.ActivateTunnelResponse();

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                ____result.IsAccepted = reader.ReadBoolean();
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes the answer to a tunnel request as four slots: IsAccepted, a
                            /// free-form UserResponse object, client ID and tunnel token, the same
                            /// layout as the stream answer without the length.
                            /// </summary>
                            internal sealed class OpenTunnelAnswerFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelAnswer>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelAnswer value, MessagePackSerializerOptions options)
                                {
                                    // Null answers are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the object, ID and string formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Four slots in fixed order.
                                    writer.WriteArrayHeader(4);
                                    writer.Write(value.IsAccepted);
                                    // UserResponse is written by the resolver's object formatter,
                                    // and the decoded value need not have the sender's runtime
                                    // type.
                                    formatterResolver.GetFormatterWithVerify<object>().Serialize(ref writer, value.UserResponse, options);
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                    // Slots 2 and 3 carry the same ID and token as the tunnel
                                    // request.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TunnelToken, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelAnswer Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null answer.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested values.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect the four values.
                                    var __IsAccepted__ = default(bool);
                                    var __UserResponse__ = default(object);
                                    var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                    var __TunnelToken__ = default(string);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 must be a boolean.
                                                __IsAccepted__ = reader.ReadBoolean();
                                                break;
                                            case 1:
                                                // Slot 1 decoded by the object formatter; nil gives
                                                // null.
                                                __UserResponse__ = formatterResolver.GetFormatterWithVerify<object>().Deserialize(ref reader, options);
                                                break;
                                            case 2:
                                                // Slot 2 decoded by the ClientUID formatter.
                                                __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                break;
                                            case 3:
                                                // Slot 3 as a string.
                                                __TunnelToken__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelAnswer();
                                    ____result.IsAccepted = __IsAccepted__;
                                    ____result.UserResponse = __UserResponse__;
                                    ____result.ClientId = __ClientId__;
                                    ____result.TunnelToken = __TunnelToken__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            /// <summary>
                            /// Encodes a tunnel request as two slots, client ID then tunnel token;
                            /// the bytes have the same shape as a tunnel activation, so the target
                            /// type is chosen by the caller.
                            /// </summary>
                            internal sealed class OpenTunnelRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelRequest>
                            {
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelRequest value, MessagePackSerializerOptions options)
                                {
                                    // Null requests are written as nil.
                                    if (value == null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    // The resolver supplies the ID and string formatters.
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    // Two slots in fixed order.
                                    writer.WriteArrayHeader(2);
                                    formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                    // The token is nil when null.
                                    formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TunnelToken, options);
                                }

                                public global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelRequest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    // nil yields a null request.
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    // Raises depth before the nested ID.
                                    options.Security.DepthStep(ref reader);
                                    var formatterResolver = options.Resolver;
                                    var length = reader.ReadArrayHeader();
                                    // Locals collect both values.
                                    var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                    var __TunnelToken__ = default(string);

                                    for (int i = 0; i < length; i++)
                                    {
                                        switch (i)
                                        {
                                            case 0:
                                                // Slot 0 decoded by the ClientUID formatter.
                                                __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                break;
                                            case 1:
                                                // Slot 1 as a string.
                                                __TunnelToken__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                break;
                                            // Extra slots are skipped.
                                            default:
                                                reader.Skip();
                                                break;
                                        }
                                    }

                                    // Built after the loop.
                                    var ____result = new global::Welbelio.Glow.Kaleidoscope.Messages.Tunneling.OpenTunnelRequest();
                                    ____result.ClientId = __ClientId__;
                                    ____result.TunnelToken = __TunnelToken__;
                                    // Restores the reader depth.
                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }

                        /// <summary>
                        /// Container for the enum formatter nested under the ExchangeMsg path.
                        /// </summary>
                        internal class ExchangeMsg
                        {
                            /// <summary>
                            /// Stores the exchange flags as one unsigned byte integer with no array
                            /// or map around it.
                            /// </summary>
                            internal sealed class ExchangeMsgFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags>
                            {

                                /// <summary>
                                /// Enum formatters have no null case because an enum value can
                                /// never be null.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags value, MessagePackSerializerOptions options)
                                {
                                    // The cast to byte keeps only the low eight bits of the enum's
                                    // value, and the writer then picks the smallest integer
                                    // encoding for it.
                                    writer.Write((Byte) value);
                                }

                                /// <summary>
                                /// ReadByte rejects integers that do not fit 0 to 255, and the cast
                                /// back to the enum accepts any byte, even one with no named
                                /// member.
                                /// </summary>
                                public global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    return (global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsg.ExchangeMsgFlags) reader.ReadByte();
                                }
                            }
                        }

                        /// <summary>
                        /// Container for the error code formatter nested under the ExchangeMsgAck
                        /// path.
                        /// </summary>
                        internal class ExchangeMsgAck
                        {
                            /// <summary>
                            /// Stores the acknowledgement error code as a single unsigned byte.
                            /// </summary>
                            internal sealed class ErrorCodesFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes>
                            {

                                /// <summary>
                                /// No null case; the value is a plain enum.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes value, MessagePackSerializerOptions options)
                                {
                                    // Written as a byte; values above 255 are not representable in
                                    // this encoding.
                                    writer.Write((Byte) value);
                                }

                                /// <summary>
                                /// Any byte read back is cast to the error code enum without
                                /// checking that the value is defined.
                                /// </summary>
                                public global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    return (global::Welbelio.Glow.Kaleidoscope.Messages.ExchangeMsgAck.ErrorCodes) reader.ReadByte();
                                }
                            }
                        }

                        /// <summary>
                        /// Container for the flag formatter nested under the server-side QueueMsg
                        /// path.
                        /// </summary>
                        internal class QueueMsg
                        {
                            /// <summary>
                            /// Stores the server-side queue message flags as a single unsigned
                            /// byte.
                            /// </summary>
                            internal sealed class QueueMsgFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags>
                            {

                                /// <summary>
                                /// No null case for an enum value.
                                /// </summary>
                                public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags value, MessagePackSerializerOptions options)
                                {
                                    // Written as one byte, like the exchange flags.
                                    writer.Write((Byte) value);
                                }

                                /// <summary>
                                /// The read value is cast back without validation, so unknown flag
                                /// bits survive a round trip.
                                /// </summary>
                                public global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                {
                                    return (global::Welbelio.Glow.Kaleidoscope.Messages.QueueMsg.QueueMsgFlags) reader.ReadByte();
                                }
                            }
                        }
                    }

                    /// <summary>
                    /// Encodes a reply address as three slots: client ID, component ID and
                    /// correlation ID. Serialize has no nil form and Deserialize throws on nil, so
                    /// a reply address is present on the wire wherever a message embeds one.
                    /// </summary>
                    internal sealed class ReplyInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.ReplyInfo>
                    {

                        /// <summary>
                        /// Writes all three slots unconditionally; there is no null check here.
                        /// </summary>
                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.ReplyInfo value, MessagePackSerializerOptions options)
                        {
                            // The resolver supplies the ClientUID formatter.
                            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                            // Three slots in fixed order.
                            writer.WriteArrayHeader(3);
                            // The client that should receive the reply, written by the ClientUID
                            // formatter.
                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                            // The component ID is read back as an unsigned 32-bit value and the
                            // correlation ID after it as an unsigned 64-bit value.
                            writer.Write(value.ComponentId);
                            writer.Write(value.CorrelationId);
                        }

                        /// <summary>
                        /// Reads the three-slot array written above.
                        /// </summary>
                        public global::Welbelio.Glow.Kaleidoscope.ReplyInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // A nil reply address throws, which aborts the read of any
                            // ExchangeMsg, QueueMsg or RequestCancelationMsg that carries it.
                            if (reader.TryReadNil())
                            {
                                throw new InvalidOperationException("typecode is null, struct not supported");
                            }

                            // Raises depth before the nested ID.
                            options.Security.DepthStep(ref reader);
                            var formatterResolver = options.Resolver;
                            var length = reader.ReadArrayHeader();
                            // Created first and filled in place; a short array leaves trailing
                            // values at their defaults.
                            var ____result = new global::Welbelio.Glow.Kaleidoscope.ReplyInfo();

                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // Slot 0 decoded by the ClientUID formatter.
                                        ____result.ClientId = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        // Slot 1 as an unsigned 32-bit value.
                                        ____result.ComponentId = reader.ReadUInt32();
                                        break;
                                    case 2:
                                        // Slot 2 as an unsigned 64-bit value.
                                        ____result.CorrelationId = reader.ReadUInt64();
                                        break;
                                    // Extra slots are skipped.
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // Restores the reader depth.
                            reader.Depth--;
                            return ____result;
                        }
                    }

                    /// <summary>
                    /// Container mirroring the client-side namespace path of the peer-to-peer
                    /// message types.
                    /// </summary>
                    internal class Client
                    {
                        /// <summary>
                        /// Second level of the mirrored peer-to-peer path.
                        /// </summary>
                        internal class P2P
                        {
                            /// <summary>
                            /// Third level; the peer-to-peer formatters below sit under it.
                            /// </summary>
                            internal class Messages
                            {
                                /// <summary>
                                /// Encodes the generic peer-to-peer reply as two slots: IsSuccess
                                /// and Message.
                                /// </summary>
                                internal sealed class GenericResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.GenericResponse>
                                {

                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.GenericResponse value, MessagePackSerializerOptions options)
                                    {
                                        // Null replies are written as nil.
                                        if (value == null)
                                        {
                                            writer.WriteNil();
                                            return;
                                        }

                                        // The resolver is needed only for the message string.
                                        global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                        // Two slots, flag first.
                                        writer.WriteArrayHeader(2);
                                        writer.Write(value.IsSuccess);
                                        // Message is nil when null.
                                        formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Message, options);
                                    }

                                    public global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.GenericResponse Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // nil yields a null reply.
                                        if (reader.TryReadNil())
                                        {
                                            return null;
                                        }

                                        // Raises depth, paired with the decrement after the loop.
                                        options.Security.DepthStep(ref reader);
                                        var formatterResolver = options.Resolver;
                                        var length = reader.ReadArrayHeader();
                                        // Created first and filled in place.
                                        var ____result = new global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.GenericResponse();

                                        for (int i = 0; i < length; i++)
                                        {
                                            switch (i)
                                            {
                                                case 0:
                                                    // Slot 0 must be a boolean.
                                                    ____result.IsSuccess = reader.ReadBoolean();
                                                    break;
                                                case 1:
                                                    // Slot 1 as a string, null for nil.
                                                    ____result.Message = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                    break;
                                                // Extra slots are skipped.
                                                default:
                                                    reader.Skip();
                                                    break;
                                            }
                                        }

                                        // Restores the reader depth.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }

                                /// <summary>
                                /// Encodes a peer-to-peer queue message as seven slots: routing key
                                /// code, the producer component to reply to, correlation ID, flags,
                                /// message type, serializer byte and payload. It carries no
                                /// exchange or producer identity fields, unlike the server-side
                                /// QueueMsg.
                                /// </summary>
                                internal sealed class QueueMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg>
                                {
                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg value, MessagePackSerializerOptions options)
                                    {
                                        // Null messages are written as nil.
                                        if (value == null)
                                        {
                                            writer.WriteNil();
                                            return;
                                        }

                                        // The resolver is needed only for the flags formatter.
                                        global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                        // Seven slots in fixed order.
                                        writer.WriteArrayHeader(7);
                                        // The routing key code and reply component ID are both
                                        // unsigned 32-bit values, so only their positions tell
                                        // them apart.
                                        writer.Write(value.P2PRoutingKeyCode);
                                        writer.Write(value.ReplyToProducerComponentId);
                                        // The correlation ID is read back as an unsigned 64-bit
                                        // value.
                                        writer.Write(value.CorrelationId);
                                        // Flags use the peer-to-peer one-byte formatter of case 6.
                                        formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlags>().Serialize(ref writer, value.Flags, options);
                                        // MsgType is unsigned 32-bit and Serializer must fit one
                                        // byte.
                                        writer.Write(value.MsgType);
                                        writer.Write(value.Serializer);
                                        // The payload is binary, nil when null.
                                        writer.Write(value.Payload);
                                    }

                                    public global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // nil yields a null message.
                                        if (reader.TryReadNil())
                                        {
                                            return null;
                                        }

                                        // Raises depth, paired with the decrement after the loop.
                                        options.Security.DepthStep(ref reader);
                                        var formatterResolver = options.Resolver;
                                        var length = reader.ReadArrayHeader();
                                        // Locals collect the seven values; missing trailing slots
                                        // leave defaults, for example a null payload.
                                        var __P2PRoutingKeyCode__ = default(uint);
                                        var __ReplyToProducerComponentId__ = default(uint);
                                        var __CorrelationId__ = default(ulong);
                                        var __Flags__ = default(global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlags);
                                        var __MsgType__ = default(uint);
                                        var __Serializer__ = default(byte);
                                        var __Payload__ = default(byte[]);

                                        for (int i = 0; i < length; i++)
                                        {
                                            switch (i)
                                            {
                                                case 0:
                                                    // Slot 0 as an unsigned 32-bit value.
                                                    __P2PRoutingKeyCode__ = reader.ReadUInt32();
                                                    break;
                                                case 1:
                                                    // Slot 1 as an unsigned 32-bit value.
                                                    __ReplyToProducerComponentId__ = reader.ReadUInt32();
                                                    break;
                                                case 2:
                                                    // Slot 2 as an unsigned 64-bit value.
                                                    __CorrelationId__ = reader.ReadUInt64();
                                                    break;
                                                case 3:
                                                    // Slot 3 decoded by the peer-to-peer flag formatter.
                                                    __Flags__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlags>().Deserialize(ref reader, options);
                                                    break;
                                                case 4:
                                                    __MsgType__ = reader.ReadUInt32();
                                                    break;
                                                case 5:
                                                    // Slot 5 must fit one unsigned byte.
                                                    __Serializer__ = reader.ReadByte();
                                                    break;
                                                case 6:
                                                    // Slot 6 becomes a byte array or null.
                                                    __Payload__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                    break;
                                                // Extra slots are skipped.
                                                default:
                                                    reader.Skip();
                                                    break;
                                            }

                                        }

                                        // Built after the loop.
                                        var ____result = new global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg();
                                        ____result.P2PRoutingKeyCode = __P2PRoutingKeyCode__;
                                        ____result.ReplyToProducerComponentId = __ReplyToProducerComponentId__;
                                        ____result.CorrelationId = __CorrelationId__;
                                        ____result.Flags = __Flags__;
                                        ____result.MsgType = __MsgType__;
                                        ____result.Serializer = __Serializer__;
                                        ____result.Payload = __Payload__;
                                        // Restores the reader depth.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }

                                /// <summary>
                                /// Encodes a peer-to-peer delivery result as seven slots of
                                /// primitives only: delivery ID, status code, reply component ID,
                                /// correlation ID, message type, serializer byte and payload. No
                                /// resolver is needed in either direction.
                                /// </summary>
                                internal sealed class QueueMsgResultFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsgResult>
                                {
                                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsgResult value, MessagePackSerializerOptions options)
                                    {
                                        // Null results are written as nil.
                                        if (value == null)
                                        {
                                            writer.WriteNil();
                                            return;
                                        }

                                        // Seven slots in fixed order.
                                        writer.WriteArrayHeader(7);
                                        // DeliveryId is unsigned 32-bit; StatusCode after it must
                                        // fit one byte.
                                        writer.Write(value.DeliveryId);
                                        writer.Write(value.StatusCode);
                                        // The reply component ID and correlation ID let the
                                        // receiver match this result to the QueueMsg slots 1 and 2
                                        // it answers.
                                        writer.Write(value.ReplyToProducerComponentId);
                                        writer.Write(value.CorrelationId);
                                        writer.Write(value.MsgType);
                                        writer.Write(value.Serializer);
                                        // The payload is binary, nil when null.
                                        writer.Write(value.Payload);
                                    }

                                    public global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsgResult Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                    {
                                        // nil yields a null result.
                                        if (reader.TryReadNil())
                                        {
                                            return null;
                                        }

                                        // Raises depth, paired with the decrement after the loop.
                                        options.Security.DepthStep(ref reader);
                                        var length = reader.ReadArrayHeader();
                                        // Locals collect the seven values.
                                        var __DeliveryId__ = default(uint);
                                        var __StatusCode__ = default(byte);
                                        var __ReplyToProducerComponentId__ = default(uint);
                                        var __CorrelationId__ = default(ulong);
                                        var __MsgType__ = default(uint);
                                        var __Serializer__ = default(byte);
                                        var __Payload__ = default(byte[]);

                                        for (int i = 0; i < length; i++)
                                        {
                                            switch (i)
                                            {
                                                case 0:
                                                    // Slot 0 as an unsigned 32-bit value.
                                                    __DeliveryId__ = reader.ReadUInt32();
                                                    break;
                                                case 1:
                                                    // Slot 1 must fit one byte.
                                                    __StatusCode__ = reader.ReadByte();
                                                    break;
                                                case 2:
                                                    // Slot 2 as an unsigned 32-bit value.
                                                    __ReplyToProducerComponentId__ = reader.ReadUInt32();
                                                    break;
                                                case 3:
                                                    // Slot 3 as an unsigned 64-bit value.
                                                    __CorrelationId__ = reader.ReadUInt64();
                                                    break;
                                                case 4:
                                                    __MsgType__ = reader.ReadUInt32();
                                                    break;
                                                case 5:
                                                    // Slot 5 must fit one byte.
                                                    __Serializer__ = reader.ReadByte();
                                                    break;
                                                case 6:
                                                    // Slot 6 becomes a byte array or null.
                                                    __Payload__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                    break;
                                                // Extra slots are skipped.
                                                default:
                                                    reader.Skip();
                                                    break;
                                            }

                                        }

                                        // Built after the loop.
                                        var ____result = new global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsgResult();
                                        ____result.DeliveryId = __DeliveryId__;
                                        ____result.StatusCode = __StatusCode__;
                                        ____result.ReplyToProducerComponentId = __ReplyToProducerComponentId__;
                                        ____result.CorrelationId = __CorrelationId__;
                                        ____result.MsgType = __MsgType__;
                                        ____result.Serializer = __Serializer__;
                                        ____result.Payload = __Payload__;
                                        // Restores the reader depth.
                                        reader.Depth--;
                                        return ____result;
                                    }
                                }

                                /// <summary>
                                /// Container for the peer-to-peer handshake formatters, which, like
                                /// the server handshake, use string-keyed maps.
                                /// </summary>
                                internal class Hello
                                {
                                    /// <summary>
                                    /// Encodes the peer handshake request as a nine-entry map.
                                    /// Compared with the server request it adds TargetClientId and
                                    /// a signature with its timestamp, and has no auth or space ID
                                    /// fields. Reading matches keys by length and content, skips
                                    /// unknown keys and leaves defaults for missing ones.
                                    /// </summary>
                                    internal sealed class RequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Request>
                                    {
                                        /// <summary>
                                        /// Interning formatter for EntityId.
                                        /// </summary>
                                        private readonly global::MessagePack.Formatters.StringInterningFormatter __EntityIdCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                        /// <summary>
                                        /// Interning formatter for EntityType.
                                        /// </summary>
                                        private readonly global::MessagePack.Formatters.StringInterningFormatter __EntityTypeCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                        /// <summary>
                                        /// Interning formatter for ServiceName.
                                        /// </summary>
                                        private readonly global::MessagePack.Formatters.StringInterningFormatter __ServiceNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                        /// <summary>
                                        /// Key tables, each a complete encoded string with a
                                        /// leading header byte, used verbatim when writing and
                                        /// without the header when matching.
                                        /// </summary>
                                        private static System.ReadOnlySpan<byte> GetSpan_Version() { return new byte[] { 167, 86, 101, 114, 115, 105, 111, 110 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_ClientId() { return new byte[] { 168, 67, 108, 105, 101, 110, 116, 73, 100 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_TargetClientId() { return new byte[] { 174, 84, 97, 114, 103, 101, 116, 67, 108, 105, 101, 110, 116, 73, 100 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_EntityId() { return new byte[] { 168, 69, 110, 116, 105, 116, 121, 73, 100 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_EntityType() { return new byte[] { 170, 69, 110, 116, 105, 116, 121, 84, 121, 112, 101 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_QuantumSpaceFence() { return new byte[] { 177, 81, 117, 97, 110, 116, 117, 109, 83, 112, 97, 99, 101, 70, 101, 110, 99, 101 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_ServiceName() { return new byte[] { 171, 83, 101, 114, 118, 105, 99, 101, 78, 97, 109, 101 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_Signature() { return new byte[] { 169, 83, 105, 103, 110, 97, 116, 117, 114, 101 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_SignatureUnixTimestamp() { return new byte[] { 182, 83, 105, 103, 110, 97, 116, 117, 114, 101, 85, 110, 105, 120, 84, 105, 109, 101, 115, 116, 97, 109, 112 }; }

                                        /// <summary>
                                        /// Writes the request as a map keyed by property name.
                                        /// </summary>
                                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Request value, MessagePackSerializerOptions options)
                                        {
                                            // Null requests are written as nil.
                                            if (value == null)
                                            {
                                                writer.WriteNil();
                                                return;
                                            }

                                            // The resolver supplies the string and ClientUID
                                            // formatters.
                                            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                            // Nine pairs follow; the count must match the writes
                                            // below.
                                            writer.WriteMapHeader(9);
                                            writer.WriteRaw(GetSpan_Version());
                                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Version, options);
                                            writer.WriteRaw(GetSpan_ClientId());
                                            // ClientId and TargetClientId share one formatter and
                                            // are told apart only by their map keys.
                                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                            writer.WriteRaw(GetSpan_TargetClientId());
                                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.TargetClientId, options);
                                            writer.WriteRaw(GetSpan_EntityId());
                                            // EntityId and EntityType are written as ordinary
                                            // strings.
                                            __EntityIdCustomFormatter__.Serialize(ref writer, value.EntityId, options);
                                            writer.WriteRaw(GetSpan_EntityType());
                                            __EntityTypeCustomFormatter__.Serialize(ref writer, value.EntityType, options);
                                            writer.WriteRaw(GetSpan_QuantumSpaceFence());
                                            // QuantumSpaceFence is read back with ReadInt64.
                                            writer.Write(value.QuantumSpaceFence);
                                            writer.WriteRaw(GetSpan_ServiceName());
                                            __ServiceNameCustomFormatter__.Serialize(ref writer, value.ServiceName, options);
                                            writer.WriteRaw(GetSpan_Signature());
                                            // Signature is binary, nil when null.
                                            writer.Write(value.Signature);
                                            writer.WriteRaw(GetSpan_SignatureUnixTimestamp());
                                            // The signature timestamp is read back with ReadInt64.
                                            writer.Write(value.SignatureUnixTimestamp);
                                        }

                                        public global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Request Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                        {
                                            // nil yields a null request.
                                            if (reader.TryReadNil())
                                            {
                                                return null;
                                            }

                                            // Raises depth, paired with the decrement after the
                                            // loop.
                                            options.Security.DepthStep(ref reader);
                                            var formatterResolver = options.Resolver;
                                            // The pair count comes from the stream.
                                            var length = reader.ReadMapHeader();
                                            // Locals collect values by key; missing keys leave
                                            // defaults.
                                            var __Version__ = default(string);
                                            var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                            var __TargetClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                            var __EntityId__ = default(string);
                                            var __EntityType__ = default(string);
                                            var __QuantumSpaceFence__ = default(long);
                                            var __ServiceName__ = default(string);
                                            var __Signature__ = default(byte[]);
                                            var __SignatureUnixTimestamp__ = default(long);

                                            for (int i = 0; i < length; i++)
                                            {
                                                // Reads the key as raw bytes.
                                                var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                                // Filters by key length before comparing content.
                                                switch (stringKey.Length)
                                                {
                                                    case 7:
                                                        // Only one seven-byte key is known here, so a single
                                                        // packed-value comparison decides; any other
                                                        // seven-byte key breaks to the skip.
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 31084746137298262UL) break;
                                                        __Version__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 8:
                                                        // Two eight-byte keys, each fully identified by its
                                                        // packed ulong.
                                                        switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                        {
                                                            // The packed value for the key whose value fills
                                                            // ClientId.
                                                            case 7226435094589303875UL:
                                                                __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                                continue;
                                                            // The packed value for the key whose value fills
                                                            // EntityId.
                                                            case 7226440617985076805UL:
                                                                __EntityId__ = __EntityIdCustomFormatter__.Deserialize(ref reader, options);
                                                                continue;
                                                        }
                                                        // Unknown eight-byte keys fall through to the skip.
                                                        break;
                                                    case 9:
                                                        // Only one nine-byte key is known here, compared
                                                        // byte for byte with its table minus the header.
                                                        if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_Signature().Slice(1))) break;
                                                        __Signature__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                        continue;
                                                    case 10:
                                                        // Single candidate of this length.
                                                        if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_EntityType().Slice(1))) break;
                                                        __EntityType__ = __EntityTypeCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    case 11:
                                                        // Single candidate of this length.
                                                        if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ServiceName().Slice(1))) break;
                                                        __ServiceName__ = __ServiceNameCustomFormatter__.Deserialize(ref reader, options);
                                                        continue;
                                                    case 14:
                                                        // Single candidate of this length; its value is the
                                                        // target client ID.
                                                        if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_TargetClientId().Slice(1))) break;
                                                        __TargetClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 17:
                                                        // Single candidate of this length; its value is a
                                                        // signed 64-bit integer.
                                                        if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_QuantumSpaceFence().Slice(1))) break;
                                                        __QuantumSpaceFence__ = reader.ReadInt64();
                                                        continue;
                                                    case 22:
                                                        // Single candidate of this length, the longest key
                                                        // in this request.
                                                        if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_SignatureUnixTimestamp().Slice(1))) break;
                                                        __SignatureUnixTimestamp__ = reader.ReadInt64();
                                                        continue;
                                                }

                                                // Discards the value of any key not matched above.
                                                reader.Skip();
                                            }

                                            // Built after the loop; duplicate keys leave the last
                                            // value read.
                                            var ____result = new global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Request();
                                            ____result.Version = __Version__;
                                            ____result.ClientId = __ClientId__;
                                            ____result.TargetClientId = __TargetClientId__;
                                            ____result.EntityId = __EntityId__;
                                            ____result.EntityType = __EntityType__;
                                            ____result.QuantumSpaceFence = __QuantumSpaceFence__;
                                            ____result.ServiceName = __ServiceName__;
                                            ____result.Signature = __Signature__;
                                            ____result.SignatureUnixTimestamp = __SignatureUnixTimestamp__;
                                            // Restores the reader depth.
                                            reader.Depth--;
                                            return ____result;
                                        }
                                    }

                                    /// <summary>
                                    /// Encodes the peer handshake reply as a six-entry map:
                                    /// Version, IsSuccess, Message, ClientId, Signature and
                                    /// SignatureUnixTimestamp.
                                    /// </summary>
                                    internal sealed class ResponseFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Response>
                                    {
                                        /// <summary>
                                        /// Key tables used verbatim for writing and without their
                                        /// header byte for matching.
                                        /// </summary>
                                        private static System.ReadOnlySpan<byte> GetSpan_Version() { return new byte[] { 167, 86, 101, 114, 115, 105, 111, 110 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_IsSuccess() { return new byte[] { 169, 73, 115, 83, 117, 99, 99, 101, 115, 115 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_Message() { return new byte[] { 167, 77, 101, 115, 115, 97, 103, 101 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_ClientId() { return new byte[] { 168, 67, 108, 105, 101, 110, 116, 73, 100 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_Signature() { return new byte[] { 169, 83, 105, 103, 110, 97, 116, 117, 114, 101 }; }
                                        private static System.ReadOnlySpan<byte> GetSpan_SignatureUnixTimestamp() { return new byte[] { 182, 83, 105, 103, 110, 97, 116, 117, 114, 101, 85, 110, 105, 120, 84, 105, 109, 101, 115, 116, 97, 109, 112 }; }

                                        /// <summary>
                                        /// Writes the reply as a map keyed by property name.
                                        /// </summary>
                                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Response value, MessagePackSerializerOptions options)
                                        {
                                            // Null replies are written as nil.
                                            if (value == null)
                                            {
                                                writer.WriteNil();
                                                return;
                                            }

                                            // The resolver supplies the string and ClientUID
                                            // formatters.
                                            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                            // Six pairs follow; the count must match the writes
                                            // below.
                                            writer.WriteMapHeader(6);
                                            writer.WriteRaw(GetSpan_Version());
                                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Version, options);
                                            writer.WriteRaw(GetSpan_IsSuccess());
                                            // IsSuccess is a boolean.
                                            writer.Write(value.IsSuccess);
                                            writer.WriteRaw(GetSpan_Message());
                                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Message, options);
                                            writer.WriteRaw(GetSpan_ClientId());
                                            // ClientId is written by the ClientUID formatter.
                                            formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Serialize(ref writer, value.ClientId, options);
                                            writer.WriteRaw(GetSpan_Signature());
                                            // Signature is binary, nil when null.
                                            writer.Write(value.Signature);
                                            writer.WriteRaw(GetSpan_SignatureUnixTimestamp());
                                            // The timestamp is read back with ReadInt64.
                                            writer.Write(value.SignatureUnixTimestamp);
                                        }

                                        public global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Response Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                        {
                                            // nil yields a null reply.
                                            if (reader.TryReadNil())
                                            {
                                                return null;
                                            }

                                            // Raises depth, paired with the decrement after the
                                            // loop.
                                            options.Security.DepthStep(ref reader);
                                            var formatterResolver = options.Resolver;
                                            // The pair count comes from the stream.
                                            var length = reader.ReadMapHeader();
                                            // Locals collect values by key.
                                            var __Version__ = default(string);
                                            var __IsSuccess__ = default(bool);
                                            var __Message__ = default(string);
                                            var __ClientId__ = default(global::Welbelio.Glow.Kaleidoscope.ClientUID);
                                            var __Signature__ = default(byte[]);
                                            var __SignatureUnixTimestamp__ = default(long);

                                            for (int i = 0; i < length; i++)
                                            {
                                                // Reads the key as raw bytes.
                                                var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                                // Filters by key length before comparing content.
                                                switch (stringKey.Length)
                                                {
                                                    case 7:
                                                        // Two seven-byte keys, distinguished by their packed
                                                        // ulong.
                                                        switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                        {
                                                            case 31084746137298262UL:
                                                                __Version__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                                continue;
                                                            // The packed value for the key whose value fills
                                                            // Message.
                                                            case 28542640894207309UL:
                                                                __Message__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                                                continue;
                                                        }
                                                        // Unknown seven-byte keys fall through to the skip.
                                                        break;
                                                    case 8:
                                                        // Single eight-byte candidate, decided by one
                                                        // packed-value comparison.
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) != 7226435094589303875UL) break;
                                                        __ClientId__ = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.Kaleidoscope.ClientUID>().Deserialize(ref reader, options);
                                                        continue;
                                                    case 9:
                                                        // Two nine-byte keys. GetKey takes the span by ref,
                                                        // packs its first eight bytes into the ulong and
                                                        // advances the span past them, so one byte is left
                                                        // in stringKey for a further check.
                                                        switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                        {
                                                            // Packed value of the first eight bytes of the key
                                                            // whose value fills IsSuccess.
                                                            case 8315161565830804297UL:
                                                                // Compares the remaining ninth byte; without this
                                                                // check a key that differed only in its last byte
                                                                // would still match.
                                                                if (stringKey[0] != 115) break;
                                                                __IsSuccess__ = reader.ReadBoolean();
                                                                continue;
                                                            // Packed value of the first eight bytes of the key
                                                            // whose value fills Signature.
                                                            case 8247626254411852115UL:
                                                                // The ninth-byte check for this key; a mismatch
                                                                // breaks to the skip.
                                                                if (stringKey[0] != 101) break;
                                                                __Signature__ = global::MessagePack.Internal.CodeGenHelpers.GetArrayFromNullableSequence(reader.ReadBytes());
                                                                continue;
                                                        }
                                                        // Unknown nine-byte keys fall through to the skip.
                                                        break;
                                                    case 22:
                                                        // Single candidate of this length, compared with the
                                                        // full table minus its header.
                                                        if (!System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_SignatureUnixTimestamp().Slice(1))) break;
                                                        __SignatureUnixTimestamp__ = reader.ReadInt64();
                                                        continue;
                                                }

                                                // Discards the value of any key not matched above.
                                                reader.Skip();
                                            }

                                            // Built after the loop; duplicate keys leave the last
                                            // value read.
                                            var ____result = new global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello.Response();
                                            ____result.Version = __Version__;
                                            ____result.IsSuccess = __IsSuccess__;
                                            ____result.Message = __Message__;
                                            ____result.ClientId = __ClientId__;
                                            ____result.Signature = __Signature__;
                                            ____result.SignatureUnixTimestamp = __SignatureUnixTimestamp__;
                                            // Restores the reader depth.
                                            reader.Depth--;
                                            return ____result;
                                        }
                                    }
                                }

                                /// <summary>
                                /// Container for the flag formatter nested under the peer-to-peer
                                /// QueueMsg path.
                                /// </summary>
                                internal class QueueMsg
                                {
                                    /// <summary>
                                    /// Stores the peer-to-peer queue message flags as a single
                                    /// unsigned byte.
                                    /// </summary>
                                    internal sealed class QueueMsgFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlags>
                                    {

                                        /// <summary>
                                        /// No null case for an enum value.
                                        /// </summary>
                                        public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlags value, MessagePackSerializerOptions options)
                                        {
                                            // Written as one byte with the smallest integer
                                            // encoding.
                                            writer.Write((Byte) value);
                                        }

                                        /// <summary>
                                        /// ReadByte rejects integers outside 0 to 255; the cast
                                        /// accepts any byte as a flag value.
                                        /// </summary>
                                        public global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlags Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                                        {
                                            return (global::Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.QueueMsg.QueueMsgFlags) reader.ReadByte();
                                        }
                                    }
                                }
                            }
                        }

                        /// <summary>
                        /// Stores the queue type as a signed 32-bit integer instead of a byte.
                        /// </summary>
                        internal sealed class QueueTypesFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.Kaleidoscope.Client.QueueTypes>
                        {

                            /// <summary>
                            /// No null case for an enum value.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Welbelio.Glow.Kaleidoscope.Client.QueueTypes value, MessagePackSerializerOptions options)
                            {
                                // The cast to Int32 lets the writer choose the smallest integer
                                // encoding, so small values still take a single byte on the wire.
                                writer.Write((Int32) value);
                            }

                            /// <summary>
                            /// ReadInt32 accepts any integer encoding that fits 32 bits, and the
                            /// cast back keeps values that have no named member.
                            /// </summary>
                            public global::Welbelio.Glow.Kaleidoscope.Client.QueueTypes Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                            {
                                return (global::Welbelio.Glow.Kaleidoscope.Client.QueueTypes) reader.ReadInt32();
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Container mirroring the namespace path of the streaming direction enum.
            /// </summary>
            internal class SPChannel
            {
                /// <summary>
                /// Stores the streaming direction as a signed 32-bit integer, like the queue type.
                /// </summary>
                internal sealed class StreamingDirectionFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.SPChannel.StreamingDirection>
                {

                    /// <summary>
                    /// No null case for an enum value.
                    /// </summary>
                    public void Serialize(ref MessagePackWriter writer, global::Welbelio.SPChannel.StreamingDirection value, MessagePackSerializerOptions options)
                    {
                        // Written as a 32-bit integer in its most compact encoding.
                        writer.Write((Int32) value);
                    }

                    /// <summary>
                    /// Read with ReadInt32 and cast back without checking that the value is
                    /// defined.
                    /// </summary>
                    public global::Welbelio.SPChannel.StreamingDirection Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                    {
                        return (global::Welbelio.SPChannel.StreamingDirection) reader.ReadInt32();
                    }
                }
            }
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 612
#pragma warning restore 618
