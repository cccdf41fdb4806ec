/*
 * Holds per-action security settings as interned text, an X-Frame-Options value and a CORS scheme
 * name, referenced from RestRoute.Security.
 */
using MessagePack;
using MessagePack.Formatters;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism {
	[MessagePackObject]
	public sealed class ActionSecurityDescriptor {
		[Key(nameof(XFrameOptions))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string XFrameOptions { get; set; }

		[Key(nameof(CORS_Scheme))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string CORS_Scheme { get; set; }
	}
}
