/*
 * Describes one REST action route: owning service, module and action names, Method value, absolute
 * route and aliases, timeout and retry counts, flags, and optional settings for request size, rate
 * limiting, compression, tags, security, parameters and documentation. Every member is keyed by
 * property name for MessagePack, and repeated strings such as service and module names are
 * interned on read.
 */
using MessagePack;
using MessagePack.Formatters;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism {
	[MessagePackObject]
	public sealed class RestRoute {

		[System.Flags]
		public enum ActionFlags : long {
			None = 0,
			IsOperation = 1 << 0,

			NoRoutingCaching = 1 << 1,
			IsUpgradableConnection = 1 << 2,
			HasCacheControl = 1 << 3,
			RequiresAuthorization = 1 << 4,
		}

		[Key(nameof(ServiceName))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string ServiceName { get; set; }

		[Key(nameof(ModuleName))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string ModuleName { get; set; }

		[Key(nameof(ActionName))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string ActionName { get; set; }

		[Key(nameof(Timeout))]
		public int Timeout { get; set; }

		[Key(nameof(Retries))]
		public int Retries { get; set; }

		[Key(nameof(Flags))]
		public ActionFlags Flags { get; set; }

		[Key(nameof(AbsoluteRoute))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string AbsoluteRoute { get; set; }

		[Key(nameof(Method))]
		public Methods Method { get; set; }

		[Key(nameof(MaxClientLogs))]
		public int MaxClientLogs { get; set; }

		[Key(nameof(Aliases))]
		public List<string> Aliases { get; set; }

		/// <summary>
		/// Nullable, so a route can leave the size limit unset.
		/// </summary>
		[Key(nameof(RequestSizeLimit))]
		public long? RequestSizeLimit { get; set; }

		[Key(nameof(RateLimitPolicy))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string RateLimitPolicy { get; set; }

		[Key(nameof(ResponseCompressionPolicy))]
		public ResponseCompressionPolicy ResponseCompressionPolicy { get; set; }


		[Key(nameof(ServiceTags))]
		public HashSet<string> ServiceTags { get; set; }

		[Key(nameof(Security))]
		public ActionSecurityDescriptor Security { get; set; }

		[Key(nameof(Parameters))]
		public List<ActionParameterDescriptor> Parameters { get; set; }

		[Key(nameof(Documentation))]
		public DocumentationDescriptor Documentation { get; set; }
	}
}
