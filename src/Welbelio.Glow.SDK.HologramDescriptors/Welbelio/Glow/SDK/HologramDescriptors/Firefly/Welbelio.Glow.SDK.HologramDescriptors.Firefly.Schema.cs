/*
 * Top-level payload bundling service descriptors, an app-settings string and feature flags keyed
 * by string, serialized as a MessagePack map.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public sealed class Schema
    {
        [Key("Services")]
        public List<ServiceDescriptor>? Services { get; set; }

        [Key("AppSettings")]
        public string? AppSettings { get; set; }

        [Key("AppFeatureFlags")]
        public Dictionary<string, AppFeatureFlagDescriptor>? AppFeatureFlags { get; set; }
    }
}
