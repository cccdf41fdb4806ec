/*
 * Serializes one action as a map whose Info key holds a route.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public sealed class ActionDescriptor
    {
        [Key("Info")]
        public Prism.RestRoute? Info { get; set; }
    }
}
