/*
 * Describes one configuration member as a string-keyed MessagePack map. It nests recursively: a
 * collection's element shape sits in CollectionItem and child members sit in Members, each itself
 * a ConfigEntry.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public sealed class ConfigEntry
    {
        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("MemberName")]
        public string? MemberName { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("DisplayName")]
        public string? DisplayName { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("DisplayDescription")]
        public string? DisplayDescription { get; set; }

        [Key("IsSensitive")]
        public bool IsSensitive { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Type")]
        public string? Type { get; set; }

        [Key("IsDirectValue")]
        public bool IsDirectValue { get; set; }

        [Key("Overwrite")]
        public bool Overwrite { get; set; }

        [Key("IsCollection")]
        public bool IsCollection { get; set; }

        /// <summary>
        /// A recursive reference, so the graph of entries must stay acyclic for serialization to
        /// finish.
        /// </summary>
        [Key("CollectionItem")]
        public ConfigEntry? CollectionItem { get; set; }

        /// <summary>
        /// Keyed by name. Nothing here ties a dictionary key to the child's own MemberName, so the
        /// two can differ.
        /// </summary>
        [Key("Members")]
        public Dictionary<string, ConfigEntry>? Members { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Value")]
        public string? Value { get; set; }
    }
}
