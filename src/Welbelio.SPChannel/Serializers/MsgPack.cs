using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MessagePack;
using MessagePack.Resolvers;

namespace Welbelio.SPChannel.Serializers
{
    /// <summary>
    /// The two MessagePack serializers every connection knows (intrinsic serializer ids 3 and 4).
    /// Serializer also handles types without MessagePack attributes (members by name);
    /// Serializer_Index only types annotated with [MessagePackObject]/[Key(n)] (members by index).
    /// Both consult the resolvers registered in Welbelio.Extensions.GeneratedResolvers first.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class MsgPack
    {
        public static readonly ISerializer Serializer = new MsgPackSerializer("MsgPack", ContractlessStandardResolver.Instance);
        public static readonly ISerializer Serializer_Index = new MsgPackSerializer("MsgPack_Index", StandardResolver.Instance);
    }

    /// <summary>
    /// MessagePack serializer over the registered generated resolvers plus a fallback resolver.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MsgPackSerializer : ISerializer
    {
        private readonly IFormatterResolver fallback;
        private MessagePackSerializerOptions? options;
        private int optionsVersion = -1;

        public string Name { get; }

        public MsgPackSerializer(string Name, IFormatterResolver fallback)
        {
            this.Name = Name;
            this.fallback = fallback;
        }

        /// <summary>Options over the currently registered resolvers (rebuilt when more get registered).</summary>
        private MessagePackSerializerOptions Options
        {
            get
            {
                var version = Welbelio.Extensions.GeneratedResolvers.Version;
                var o = options;
                if (o is not null && optionsVersion == version)
                    return o;
                var resolvers = Welbelio.Extensions.GeneratedResolvers.Registered.Append(fallback).ToArray();
                o = MessagePackSerializerOptions.Standard.WithResolver(CompositeResolver.Create(resolvers));
                options = o;
                optionsVersion = version;
                return o;
            }
        }

        public byte[] Pack(object obj) => MessagePackSerializer.Serialize(obj.GetType(), obj, Options);

        public async ValueTask Pack(object obj, Stream stream)
            => await MessagePackSerializer.SerializeAsync(obj.GetType(), stream, obj, Options).ConfigureAwait(false);

        public object Unpack(Type objType, ReadOnlyMemory<byte> buffer) => MessagePackSerializer.Deserialize(objType, buffer, Options);
    }
}
