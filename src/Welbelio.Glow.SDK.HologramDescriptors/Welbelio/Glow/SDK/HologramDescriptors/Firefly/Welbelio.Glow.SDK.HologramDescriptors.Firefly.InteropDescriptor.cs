/*
 * Serializes a single interned name as a MessagePack map under the Name key.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public sealed class InteropDescriptor
    {
        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Name")]
        public string? Name { get; set; }
    }
}
