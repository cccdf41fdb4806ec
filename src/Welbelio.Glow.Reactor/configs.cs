/*
 * Holds one flat, mutable set of settings in two groups: first the reactor's own options, then
 * options under the Prism heading. Only Telemetry, DataPath, WebUI and ResponseCompression get
 * explicit defaults. All other properties start as false, null or an empty nullable.
 */
using static Welbelio.Glow.Lighthouse.Configs;
using static Welbelio.Glow.Prism.Configs;
using System.Collections.Generic;
using System.Reflection;  // Required for Obfuscation


namespace Welbelio.Glow.Reactor
{
	[Obfuscation(Exclude = true)]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class Configs
	{
		////reactor
        public bool AllowUnauthenticatedExternalDebuggers { get; set; }
        public bool AllowExternalDebuggers { get; set; }
        public bool Telemetry { get; set; } = true;
        /// <summary>
        /// The default keeps the literal %Home% token, and nothing here expands it, so whatever
        /// reads the path must do that.
        /// </summary>
        public string DataPath { get; set; } = "%Home%/.welbelio/glow/reactor";
        /// <summary>
        /// DefaultUser and Init start null, unlike WebUI, so readers must handle their absence.
        /// </summary>
        public DefaultUserInfo DefaultUser { get; set; }
		public InitInfo Init { get; set; }
		public WebUIInfo WebUI { get; set; } = new WebUIInfo();
		/// <summary>
		/// Nullable, so null (unset) stays distinct from an explicit false.
		/// </summary>
		public bool? LighthouseLocalhostOnly { get; set; }
		public bool ExposeRootUser { get; set; }

		////Prism
		public List<TCPReverseProxyConfigurations> TCP_ReverseProxies { get; set; }
		public SignalRConfigurations SignalR { get; set; }
		public SSLConfigurations SSL { get; set; }
        public ResponseCachingConfigurations ResponseCaching { get; set; }
        public List<int> HttpPort { get; set; }
		public List<int> HttpsPort { get; set; }
        public bool XForwardedFor { get; set; }
        public bool XForwardedProto { get; set; }
        public bool XForwardedHost { get; set; }
        public bool ResponseCompression { get; set; } = true;
        /// <summary>
        /// The default string comparer is case-sensitive, so header names differing only in case
        /// are both kept.
        /// </summary>
        public HashSet<string> ForwardedIP_Headers { get; set; }
        public string ResolveDomainFromHeader { get; set; }
        public string ResolveQuantumSpaceFromHeader { get; set; }
        public bool? PrismLocalhostOnly { get; set; }

    }
}
