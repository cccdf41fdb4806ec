/*
 * Describes a Prism module: name, aliases, REST routes, a map of API type routing entries and
 * flags keyed as "eFlags". ApiTypeRoutingInfo has no members, so each map value carries no data.
 */
using MessagePack;
using MessagePack.Formatters;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism {
	[MessagePackObject]
	public sealed class ModuleDescriptor {

		[System.Flags]
		public enum eFlags {
			NONE = 0,
			IsPushHub = 1 << 0,
			/// <summary>
			/// The PushHub options use bits 10 and 11 (1024 and 2048), leaving bits 1 to 9 unused.
			/// </summary>
			PushHub_RestrictToService = 1 << 10,
			PushHub_RequiresRegistration = 1 << 11,
		}

		[Key(nameof(eFlags))]
		public eFlags Flags { get; set; }

		[Key(nameof(Name))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string Name { get; set; }

		[Key(nameof(Aliases))]
		public List<string> Aliases { get; set; }

		[Key(nameof(RestRoutes))]
		public List<RestRoute> RestRoutes { get; set; }

		[Key(nameof(ApiTypeRoutings))]
		public Dictionary<string, ApiTypeRoutingInfo> ApiTypeRoutings { get; set; }

		[MessagePackObject]
		public sealed class ApiTypeRoutingInfo {
		}
	}
}
