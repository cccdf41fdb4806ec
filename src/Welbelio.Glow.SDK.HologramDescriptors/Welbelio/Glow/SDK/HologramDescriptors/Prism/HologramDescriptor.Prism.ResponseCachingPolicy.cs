/*
 * Holds a nullable Enabled switch for response caching, keyed by name.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism {

	[MessagePackObject]
	public class ResponseCachingPolicy {
		[Key(nameof(Enabled))]
		public bool? Enabled { get; set; }
	}
}
