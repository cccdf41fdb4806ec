/*
 * Groups a named module's actions and interop entries. Both lists are nullable, so an absent key
 * deserializes as null rather than empty.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public sealed class ModuleDescriptor
    {
        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Name")]
        public string? Name { get; set; }

        [Key("Actions")]
        public List<ActionDescriptor>? Actions { get; set; }

        [Key("Interops")]
        public List<InteropDescriptor>? Interops { get; set; }
    }
}
