/*
 * Describes one feature flag as a MessagePack map keyed by the strings in each Key attribute.
 * Those wire names, not the property names, must stay stable for old payloads to read back. Most
 * text fields go through the interning formatter. On deserialization it hands back a shared
 * instance for repeated equal strings, such as categories or groups that many flags share.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public sealed class AppFeatureFlagDescriptor
    {
        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Key")]
        public string? Key { get; set; }

        /// <summary>
        /// The wire key is Type while the property is Kind, so renaming the property is safe but
        /// changing the key string is not.
        /// </summary>
        [Key("Type")]
        public AppFeatureFlagKinds Kind { get; set; }

        [Key("Scope")]
        public GlowAppScope Scope { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Title")]
        public string? Title { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Description")]
        public string? Description { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Category")]
        public string? Category { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Group")]
        public string? Group { get; set; }

        [Key("Order")]
        public int Order { get; set; }

        /// <summary>
        /// Default, minimum, maximum and current values are all held as strings, whatever the
        /// flag's Kind.
        /// </summary>
        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("DefaultValue")]
        public string? DefaultValue { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("MinValue")]
        public string? MinValue { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("MaxValue")]
        public string? MaxValue { get; set; }

        [Key("Lines")]
        public int Lines { get; set; }

        [Key("ExtraData")]
        public string? ExtraData { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("CurrentValue")]
        public string? CurrentValue { get; set; }

        [Key("CurrentValueEditDate")]
        public DateTime CurrentValueEditDate { get; set; }
    }
}
