/*
 * Turns a merged set of schemas into read-only routing tables for one quantum space and answers
 * lookups against them. The lookups cover which service a path's leading segments name, which
 * module and version a request resolves to, which route an HTTP method and action map to, how a
 * URL is rewritten, and which static files a service serves. SetSchema stores a lighthouse schema
 * or a per-service schema under the deployment-id rules and then calls ReBuildFromSchema. That
 * method rebuilds every table under rebuildLocker and publishes each one with
 * Interlocked.Exchange. Lookup methods take no lock and read whichever frozen maps are published
 * at the time, so they keep working while a rebuild runs. ServiceInfo and ActionInfo also carry
 * request counters and duration samples, which AddRequestDurationSample and AddRequestStatusSample
 * update.
 */
#nullable enable
#pragma warning disable CS8601

using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.API.Internal.Fiber.Firefly;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Prism.SubSystems;
using Welbelio.Glow.Prism.Types;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

namespace Welbelio.Glow.Prism.REST {
    internal sealed partial class RESTRouter {
        /// <summary>
        /// Owning quantum space; the rebuild reads its name, id, deployment id, virtual flag,
        /// children, feature-flag service and service loggers from it.
        /// </summary>
        public readonly QuantumSpaceInfo qSpaceInfo;

        /// <summary>
        /// Keyed by the lowercased full service name, version suffix included, and compared
        /// case-insensitively; each rebuild replaces the whole map rather than changing it.
        /// </summary>
        private FrozenDictionary<string, ServiceInfo> Services = FrozenDictionary<string, ServiceInfo>.Empty;
        /// <summary>
        /// Keyed by service name without version; each entry holds the highest version found, its
        /// underscored form used to build names such as "shop.v1_2", the parsed Version used for
        /// comparing, and that version's ServiceInfo.
        /// </summary>
        private FrozenDictionary<string, (string version, string underscored, Version orderable, ServiceInfo Service)> LatestServiceVersions = FrozenDictionary<string, (string, string, Version, ServiceInfo)>.Empty;
        /// <summary>
        /// Lowercased API type name to the service and module that handle it; when two services
        /// declare the same type, the one processed later wins.
        /// </summary>
        private FrozenDictionary<string, ApiTypeRoutingInfo> ApiTypeRoutings = FrozenDictionary<string, ApiTypeRoutingInfo>.Empty;
        /// <summary>
        /// Exact rewrite rules: a normalized source path such as "/x/y" mapped to its target as
        /// written in the schema.
        /// </summary>
        private FrozenDictionary<string, string> UrlRewriteRules = FrozenDictionary<string, string>.Empty;
        /// <summary>
        /// Prefix rewrite rules built from keys ending in "*"; the matched prefix is replaced by
        /// the target and the rest of the path is kept.
        /// </summary>
        private FrozenDictionary<string, string> UrlRewriteRulesWildChar = FrozenDictionary<string, string>.Empty;
        /// <summary>
        /// Lowercased service name to that service's static files, which are keyed by lowercased
        /// relative path.
        /// </summary>
        public FrozenDictionary<string, FrozenDictionary<string, RESTRouter.StaticFileInfo>> Files = FrozenDictionary<string, FrozenDictionary<string, RESTRouter.StaticFileInfo>>.Empty;

        /// <summary>
        /// Root of a tree with one level per '/'-separated segment of each service name; it is null
        /// until the first rebuild, and ConsumeServiceNameFromArgs returns null while it is.
        /// </summary>
        private ServiceNameTreeNode ServiceNameTreeRoot;

        /// <summary>
        /// Serializes SetSchema and ReBuildFromSchema; both take it, and because lock statements
        /// are re-entrant, the nested lock in ReBuildFromSchema does not block the thread that
        /// already holds it.
        /// </summary>
        private object rebuildLocker = new object();

        /// <summary>
        /// JSON of the reverse-proxy descriptor last published; an equal string on the next rebuild
        /// reuses the parsed descriptor, so no proxy refresh is triggered.
        /// </summary>
        private string? prev_ReverseProxyDescriptorJson;
        public ReverseProxyDescriptor? ReverseProxyDescriptor;

        /// <summary>
        /// Null until a rebuild publishes a name; DefaultServiceName falls back to "default"
        /// meanwhile.
        /// </summary>
        private string? _DefaultServiceName;
        private ServiceInfo? _DefaultService;

        /// <summary>
        /// True when the published service map, child services included, has exactly one entry.
        /// </summary>
        public bool IsSingleServiceQSpace;
        /// <summary>
        /// Copied from the merged schema on each rebuild.
        /// </summary>
        public ulong? DeploymentVersionOverride;

        /// <summary>
        /// Per-service schemas of the current deployment, keyed case-insensitively; a key "default"
        /// also changes how the default service is chosen in ReBuildFromSchema.
        /// </summary>
        private DictionaryTS<string, Schema> serviceSchemas = new DictionaryTS<string, Schema>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Base schema, stored when SetSchema gets a null service name; each rebuild clones it
        /// before laying the per-service schemas over it.
        /// </summary>
        private Schema? lighthouseSchema;
        /// <summary>
        /// Highest deployment id accepted so far; it starts at 0, and SetSchema refuses schemas
        /// carrying a lower id.
        /// </summary>
        private long currentDeploymentId;
        private ulong currentDeploymentVersion;

        /// <summary>
        /// The enum value 0 is left out so that flag tests over this list only see real methods;
        /// alias names of one value (GET/Get) are kept once, so no "{method}:{action}" key repeats.
        /// </summary>
        public static readonly Methods[] SDKMethodsValues = Enum.GetValues<Methods>().Where(m => (long)m != 0).Distinct().ToArray();

        /// <summary>
        /// Tables start as empty frozen maps and the name tree as null until the first SetSchema.
        /// </summary>
        public RESTRouter( QuantumSpaceInfo qSpaceInfo ) {
            this.qSpaceInfo = qSpaceInfo;
        }

        public string DefaultServiceName {
            get {
                return this._DefaultServiceName ?? "default";
            }
        }

        public ServiceInfo? DefaultService {
            get {
                return this._DefaultService;
            }
        }

        /// <summary>
        /// Looks up the full stored name, version suffix included, so "shop" matches only a service
        /// registered under exactly that key; HasServiceWithoutVersion checks the unversioned form.
        /// </summary>
        public bool HasService( string ServiceName ) {
            return ServiceName != null ? ( this.Services?.ContainsKey( ServiceName ) ?? false ) : false;
        }

        public bool HasServiceWithoutVersion( string ServiceName ) {
            return ServiceName != null ? ( this.LatestServiceVersions?.ContainsKey( ServiceName ) ?? false ) : false;
        }

        /// <summary>
        /// A null name is looked up as the empty string, so the call returns false with srv null
        /// instead of passing null to the frozen map.
        /// </summary>
        public bool TryGetServiceInfo( string ServiceNameLower, out ServiceInfo? srv ) {
            srv = null;
            return this.Services?.TryGetValue( ServiceNameLower ?? string.Empty, out srv ) ?? false;
        }

        /// <summary>
        /// Reads leading path segments from args and dequeues exactly those that form the deepest
        /// service name matched; segments that match no named node stay queued.
        /// </summary>
        public string? ConsumeServiceNameFromArgs( ref StringSplitQueue.Reader args ) {
            return ConsumeServiceNameFromArgs_R( this.ServiceNameTreeRoot, ref args, 0 );
        }

        /// <summary>
        /// The index says how far past the queue head this call peeks, because nothing is dequeued
        /// until the recursion unwinds. Each frame that followed a child and got a name back
        /// dequeues one segment, so the number of dequeues equals the depth of the node whose name
        /// is returned. Example with services "api" and "api/v/users" and args api, v, x: the "v"
        /// node has no name and returns null, the "api" frame returns "api" without dequeuing, and
        /// the root frame dequeues one segment, leaving v, x.
        /// </summary>
        private static string? ConsumeServiceNameFromArgs_R( ServiceNameTreeNode node, ref StringSplitQueue.Reader args, int index ) {
            // Count does not change during the descent, so this check only stops on an empty
            // queue; deeper frames stop when TryPeek finds no segment at their index.
            if ( node == null || args.Count == 0 ) {
                return null;
            }

            if ( args.TryPeek( index, out var item ) && node.Children.TryGetValue( item, out var next ) ) {
                var resOfDeeperInvocation = ConsumeServiceNameFromArgs_R( next, ref args, index + 1 );
                // The deeper path names no service, so return this node's name without
                // dequeuing. The caller can then fall back to its own name when this is null.
                if ( resOfDeeperInvocation == null ) {
                    return node.ServiceName;
                }
                args.DequeueOrDefault();
                return resOfDeeperInvocation;
            }
            else {
                // No segment at this index, or no child for it: this node's name, possibly null,
                // is the answer and nothing is dequeued here.
                return node.ServiceName;
            }
        }

        /// <summary>
        /// Returns the published frozen map typed as IDictionary; its mutating members throw
        /// NotSupportedException.
        /// </summary>
        public IDictionary<string, ServiceInfo> GetServices() {
            return this.Services;
        }

        public ServiceInfo? GetServiceInfo( string? ServiceNameLower ) {
            return string.IsNullOrEmpty( ServiceNameLower )
                ? null
                : this.Services?.TryGetOrDefault( ServiceNameLower );
        }

        public bool HasModule( string ServiceNameLower, string ModuleName ) {
            return string.IsNullOrEmpty( ServiceNameLower )
                ? false
                : (
                    this.Services?.TryGetOrDefault( ServiceNameLower ) is { } srv
                    ? this.HasModule( srv, ModuleName )
                    : false
                );
        }

        /// <summary>
        /// Accepts either a full module name with version, found in Modules, or a name without
        /// version, found in LatestModuleVersions; both maps compare case-insensitively.
        /// </summary>
        public bool HasModule( ServiceInfo? srv, string ModuleName ) {
            return string.IsNullOrWhiteSpace( ModuleName )
                ? false
                : (
                    srv?.Modules?.ContainsKey( ModuleName ) == true || srv?.LatestModuleVersions?.ContainsKey( ModuleName ) == true
                );
        }

        /// <summary>
        /// Same order as the two-argument form: modInfo comes from Modules when the name is found
        /// there, otherwise from LatestModuleVersions.
        /// </summary>
        public bool HasModule( ServiceInfo? srv, string ModuleName, [NotNullWhen( true )] out ModuleInfo? modInfo ) {
            modInfo = null;
            return string.IsNullOrWhiteSpace( ModuleName )
                ? false
                : (
                    srv?.Modules?.TryGetValue( ModuleName, out modInfo ) == true || srv?.LatestModuleVersions?.TryGetValue( ModuleName, out modInfo ) == true
                );
        }

        /// <summary>
        /// HasDefaultModule is set during the rebuild when the service has a module named "default"
        /// in any case.
        /// </summary>
        public bool HasDefaultModule( string ServiceName ) {
            return string.IsNullOrEmpty( ServiceName )
                ? false
                : ( this.Services?.TryGetOrDefault( ServiceName )?.HasDefaultModule == true );
        }

        public bool IsAspService( string ServiceName ) {
            return string.IsNullOrEmpty( ServiceName )
                ? false
                : ( this.Services?.TryGetOrDefault( ServiceName )?.IsAsp == true );
        }

        public ApiTypeRoutingInfo? GetApiTypeRoutingInfo( string? apiTypeName ) {
            return string.IsNullOrEmpty( apiTypeName )
                ? null
                : this.ApiTypeRoutings?.TryGetOrDefault( apiTypeName );
        }

        /// <summary>
        /// Resolves the key under which a service is stored. It tries the name itself, then name +
        /// ".v" + the parsed input version, then the latest version's key, and finally returns the
        /// name unchanged even when no such service exists. A null name becomes DefaultServiceName.
        /// Example: with no service keyed "shop" and LatestServiceVersions mapping "shop" to
        /// underscored "1_2", GetServiceNameWithVersion("shop", null) returns "shop.v1_2".
        /// </summary>
        public string? GetServiceNameWithVersion( string? ServiceName, string? inputVersion ) {
            ServiceName = ServiceName ?? this.DefaultServiceName;

            // Each map is read once into a local, so it stays the same object across the checks
            // below even if a rebuild swaps the fields meanwhile.
            var Services = this.Services;
            var LatestServiceVersions = this.LatestServiceVersions;

            if ( Services.ContainsKey( ServiceName ) ) {
                return ServiceName;
            }
            // The literal "v0" is never tried as a version, and a string that Helpers.GetVersion
            // rejects skips this step.
            if ( inputVersion != null && inputVersion != "v0" && Helpers.GetVersion( inputVersion, out var version ) && Services.ContainsKey( ServiceName + ".v" + version ) ) {
                return ServiceName + ".v" + version;
            }
            if ( LatestServiceVersions != null && LatestServiceVersions.TryGetValue( ServiceName, out var latestService ) ) {
                return ServiceName + ".v" + latestService.underscored;
            }
            return ServiceName;
        }

        /// <summary>
        /// Looks the service up by its exact stored key, so unversioned names should go through
        /// GetServiceNameWithVersion first; the module is then resolved by the overload below.
        /// </summary>
        public string? GetModuleNameWithVersion( string? ServiceNameWithVersion, string? ModuleName, string? inputVersion ) {
            return string.IsNullOrEmpty( ServiceNameWithVersion )
                ? null
                : ( this.GetServiceInfo( ServiceNameWithVersion ) is { } srv
                    ? this.GetModuleNameWithVersion( srv, ModuleName, inputVersion )
                    : null
                );
        }

        /// <summary>
        /// Resolution order: exact module key, then module + ".v" + parsed input version, then a
        /// version picked by the module's app feature flag, then the latest module version, and
        /// otherwise the name as given. A null name means "Default", which matches a module
        /// "default" because Modules compares case-insensitively.
        /// </summary>
        public string? GetModuleNameWithVersion( ServiceInfo? srv, string? ModuleName, string? inputVersion ) {
            if ( srv == null ) {
                return null;
            }

            ModuleName = ModuleName ?? "Default";

            var LatestModuleVersions = srv.LatestModuleVersions;
            if ( srv.Modules.ContainsKey( ModuleName ) ) {
                return ModuleName;
            }
            if ( inputVersion != null && inputVersion != "v0" && Helpers.GetVersion( inputVersion, out var version ) && srv.Modules.ContainsKey( ModuleName + ".v" + version ) ) {
                return Helpers.WeakInternSafe( ModuleName + ".v" + version );
            }

            // A feature flag value other than null and "0" selects that version with dots turned
            // into underscores, so a value "2.1" for module Orders yields "Orders.v2_1".
            if ( ( srv.ModuleVersionFeatureFlags?.TryGetValue( ModuleName, out var featureFlag ) ) == true ) {
                var featureFlagValue = qSpaceInfo.AppFeatureFlagsService?.GetValueString( featureFlag );
                if ( featureFlagValue != null && featureFlagValue != "0" ) {
                    return Helpers.WeakInternSafe( ModuleName + ".v" + featureFlagValue.Replace( ".", "_" ) );
                }
            }

            // Latest versions are keyed by the name without version; UnderscoredVersion is the
            // dotted version with '.' replaced by '_'.
            if ( LatestModuleVersions != null && LatestModuleVersions.TryGetValue( ModuleName, out var latestModule ) ) {
                return Helpers.WeakInternSafe( ModuleName + ".v" + latestModule.UnderscoredVersion );
            }
            return ModuleName;
        }

        /// <summary>
        /// Per-route data computed once during the rebuild: the route descriptor, a logging
        /// category built from the service, module and action names, and the log level of the last
        /// logging filter that matched.
        /// </summary>
        public sealed class HookExtraInfo {
            public Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute Hook;
            public string? LoggingCategory;
            public LogLevel LogLevel;
        }

        /// <summary>
        /// Finds the route for an action in a module and checks the request method against it.
        /// Lookups go from most to least specific: method:action, then for GET also
        /// secondaryMethod:action, then a "*" entry, then method:default, then for GET
        /// secondaryMethod:default. A missing module falls back to the service's "default" module
        /// when it has one. mod and action keep what was found even when the method check then
        /// returns null.
        /// </summary>
        public RestRoute? GetHook( ServiceInfo? srv, string? ModuleName, string? ActionName, Methods Method, Methods secondaryMethod, out ModuleInfo? mod, out ActionInfo? action ) {
            mod = null;
            action = null;

            if ( srv == null
                || string.IsNullOrEmpty( ModuleName )
                || string.IsNullOrEmpty( ActionName )
                ) {
                return null;
            }
            if ( srv == null || srv.Modules == null ) {
                return null;
            }

            mod = srv.Modules.TryGetOrDefault( ModuleName );
            if ( mod == null ) {
                if ( srv.HasDefaultModule ) {
                    mod = srv.Modules.TryGetOrDefault( "default" );
                }
                if ( mod == null ) {
                    return null;
                }
            }

            // The key is the method's text with a colon, followed by the action name; the rebuild
            // writes keys as $"{m}:{name}" into a map that compares case-insensitively.
            var methodLower = Method.ToStringFastWithColon();
            var keyLower = Helpers.WeakInternSafe( methodLower + ( ActionName ?? "default" ) );
            action = mod.Actions?.TryGetOrDefault( keyLower );

            // If GET request doesn't have a hook defined, try HEAD
            // This also applies for HEAD requests, which will be transformed into GETs
            if ( action == null && Method == Methods.Get ) {
                var keyLower2 = Helpers.WeakInternSafe( secondaryMethod.ToStringFastWithColon() + ( ActionName ?? "default" ) );
                action = mod.Actions?.TryGetOrDefault( keyLower2 );
            }

            // A "*" entry, when the module has one, is tried before the method's default action.
            if ( action == null ) {
                action = mod.Actions?.TryGetOrDefault( "*" );
            }

            if ( action == null ) {
                action = mod.Actions?.TryGetOrDefault( methodLower + "default" );

                // If GET request doesn't have a hook defined, try HEAD
                // This also applies for HEAD requests, which will be transformed into GETs
                if ( action == null && Method == Methods.Get ) {
                    action = mod.Actions?.TryGetOrDefault( secondaryMethod.ToStringFastWithColon() + "default" );
                }
            }
            if ( action == null ) {
                return null;
            }

            // Allow only the predefined METHODS. For HEAD requests, allow the secondary method
            if ( Method != Methods.Get ) {
                if ( Method != Methods.Any || ( action.Hook.Method & Methods.V_MASK ) == Methods.None ) {
                    if ( ( action.Hook.Method & Method ) == Methods.None ) {
                        return null;
                    }
                }
            }

            return action.Hook;
        }

        public bool MatchesDynamicRule( string? ServiceNameLower, string? url ) {
            return string.IsNullOrEmpty( ServiceNameLower )
                ? false
                : (
                    this.Services?.TryGetOrDefault( ServiceNameLower ) is { } srv
                    ? this.MatchesDynamicRule( srv, url )
                    : false
                );
        }

        /// <summary>
        /// Rules were lowercased, prefixed with the service name forms and sorted longest first
        /// during the rebuild; the first prefix match is enough.
        /// </summary>
        public bool MatchesDynamicRule( ServiceInfo? srv, string? url ) {
            if ( string.IsNullOrEmpty( url ) ) {
                return false;
            }
            if ( ( srv?.DynamicRoutingRules?.Length ?? 0 ) == 0 ) {
                return false;
            }
            foreach ( var rule in srv!.DynamicRoutingRules! ) {
                if ( Welbelio.Extensions.StartsWith( url, rule, false ) ) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects (tag key, value) pairs from the request for each service tag that allowedTags
        /// permits. A value comes from query "tag:name", else header "tag:name", else header
        /// "srv-tag-name". Lookup errors are swallowed and blank values skipped, and each value
        /// passes through ServiceTagHelpers.FixTagValue. Returns null when no tag produced a value.
        /// </summary>
        public List<(string, string)>? GetTagForService( ServiceInfo? srv, Dictionary<string, StringValues>? Headers, Dictionary<string, StringValues>? Query, HashSet<string>? allowedTags ) {
            if ( srv == null || srv.Tags == null || srv.Tags.Count == 0 || allowedTags == null || allowedTags.Count == 0 ) {
                return null;
            }

            var totalLength = 0;
            List<(string, string)>? result = null;
            // Tags maps the lowercased tag name to the key written out, so each pair added holds
            // the descriptor's tag value, not the tag name.
            foreach ( var (tagName, tagKey) in srv.Tags ) {
                string? tagValue = null;
                if ( allowedTags.Contains( tagName ) ) {
                    try {
                        tagValue = Query?.TryGetOrDefault( "tag:" + tagName ).FirstOrDefault();
                    }
                    catch {
                        // ignored
                    }
                    if ( string.IsNullOrWhiteSpace( tagValue ) ) {
                        try {
                            tagValue = Headers?.TryGetOrDefault( "tag:" + tagName ).FirstOrDefault();
                        }
                        catch {
                            // ignored
                        }
                    }
                    if ( string.IsNullOrWhiteSpace( tagValue ) ) {
                        try {
                            tagValue = Headers?.TryGetOrDefault( "srv-tag-" + tagName ).FirstOrDefault();
                        }
                        catch {
                            // ignored
                        }
                    }

                    tagValue = tagValue?.Trim();
                    if ( !string.IsNullOrWhiteSpace( tagValue ) ) {
                        result ??= new List<(string, string)>();
                        var fixedValue = ServiceTagHelpers.FixTagValue( tagValue );
                        // Running size of all keys and values: the pair that would push it past
                        // 2048 characters is dropped and collection stops. Example: two pairs of
                        // 1000 characters each total 2000 and fit; a next pair of 60 would make
                        // 2060, so it ends the loop without being added.
                        totalLength += tagKey.Length + fixedValue.Length;
                        if ( totalLength > 2048 ) {
                            return result;
                        }
                        result.Add( (tagKey, fixedValue) );
                        // The count is checked after adding, so the list can hold 51 entries when
                        // it returns.
                        if ( result.Count > 50 ) {
                            return result;
                        }
                    }
                }
            }
            return result;
        }

        public bool HasUrlRewriteRules() {
            return ( this.UrlRewriteRules?.Count ?? 0 ) > 0 || ( this.UrlRewriteRulesWildChar?.Count ?? 0 ) > 0;
        }

        /// <summary>
        /// Normalizes the path, tries the exact rules, then the prefix rules, and returns the input
        /// unchanged when none match. Paths longer than two characters that start with '/' and
        /// don't end with '/' are used as they are. Others are trimmed of '/' and '\' and given one
        /// leading '/', so "old/page/" becomes "/old/page".
        /// </summary>
        public string? ApplyUrlRewriteRules( string? InputPath ) {
            if ( string.IsNullOrEmpty( InputPath ) ) {
                return null;
            }

            var path = InputPath.Length > 2 && InputPath[0] == '/' && InputPath[InputPath.Length - 1] != '/'
                ? InputPath
                : Helpers.WeakInternSafe( "/" + InputPath.Trim( '\\', '/' ) );

            var urlRewriteRules = this.UrlRewriteRules;
            // Exact keys were stored lowercased, but the map compares case-insensitively, so
            // "/Old/Page" still finds "/old/page".
            if ( urlRewriteRules != null && urlRewriteRules.Count > 0 && urlRewriteRules.TryGetValue( path, out var rewrittenPath ) ) {
                return rewrittenPath;
            }

            var urlRewriteRulesWildChar = this.UrlRewriteRulesWildChar;
            // Prefix rules are tried in the frozen map's enumeration order and the first match
            // wins. The part of the path after the matched key is appended to the rule's target,
            // so a key "/old/" with target "new/" turns "/old/a/b" into "new/a/b".
            if ( urlRewriteRulesWildChar != null && urlRewriteRulesWildChar.Count > 0 ) {
                foreach ( var kv in urlRewriteRulesWildChar ) {
                    if ( Welbelio.Extensions.StartsWith( path, kv.Key, false ) ) {
                        var remainder = path.Substring( kv.Key.Length );
                        return Helpers.WeakInternSafe( kv.Value + remainder );
                    }
                }
            }
            // No rule matched: the caller's original string comes back, not the normalized path.
            return InputPath;
        }

        /// <summary>
        /// One entry per method and name, aliases included, in a module's Actions; entries built
        /// from the same route share Hook and HookExtra.
        /// </summary>
        public sealed class ActionInfo {
            public string Name;
            public Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute Hook;
            public HookExtraInfo? HookExtra;
            public ModuleInfo? Module;
            public bool IsAlias;

            /// <summary>
            /// Per-action counters plus a duration sample window of up to 1024 values;
            /// HasMetricsData stays false until the request counter moves.
            /// </summary>
            public uint Metrics_RequestCounter;
            public readonly MetricsPercentileCalculator<uint> Metrics_RequestDuration = new MetricsPercentileCalculator<uint>() { MaxCount = 1024 };
            public uint Metrics_ResponseStatusCodes_000;
            public uint Metrics_ResponseStatusCodes_2xx;
            public uint Metrics_ResponseStatusCodes_4xx;
            public uint Metrics_ResponseStatusCodes_5xx;
            public bool HasMetricsData => this.Metrics_RequestCounter != 0;
        }

        /// <summary>
        /// DottedVersion and UnderscoredVersion come from the module name during the rebuild.
        /// NamesWithoutVersion lists the module's unversioned name and each alias's unversioned
        /// name, and each of these becomes a key in the service's LatestModuleVersions.
        /// </summary>
        public sealed class ModuleInfo {
            public string Name;
            public string? DottedVersion;
            public string? UnderscoredVersion;
            public bool IsPushHub;
            public bool IsPushHub_RestrictToService;
            public bool IsPushHub_RequiresRegistration;
            public readonly List<string> NamesWithoutVersion = new List<string>();
            /// <summary>
            /// Keys have the form "Method:actionname" and compare case-insensitively.
            /// </summary>
            public readonly DictionaryTS<string, ActionInfo> Actions = new DictionaryTS<string, ActionInfo>( StringComparer.OrdinalIgnoreCase, true );
        }

        public sealed class CORS_Policy {
            public string OriginLower { get; init; }
            public string[] Headers { get; init; }
            public int? MaxAge { get; init; }
            public Methods? Methods { get; init; }
            public bool? Credentials { get; init; }
            public string[] ExposedHeaders { get; init; }
            public FrozenSet<string> OriginsLower { get; init; }
            public List<(string lower1, string lower2)> WildOriginsLower { get; init; }
            public bool HasAllowAnyOrigin { get; init; }
            public bool HasAllowAnyHeader { get; init; }
        }

        /// <summary>
        /// Everything routing needs for one service of a deployment, built by ReBuildFromSchema.
        /// The next rebuild creates new instances, and the old ones' file providers are disposed
        /// unless the quantum space is virtual.
        /// </summary>
        public sealed class ServiceInfo {
            public ServiceDescriptor ServiceDescriptor;

            public long DeploymentId;
            public ulong DeploymentVersion;

            public QuantumSpaceInfo qSpaceInfo;
            public RESTRouter Router;

            public FrozenDictionary<string, CORS_Policy>? CORS_Schemes;
            public CORS_Policy? Default_CORS_Scheme;

            public FrozenDictionary<string, ServiceDescriptor.RateLimit_Descriptor>? RateLimit_Policies;
            public string? Default_RateLimit_Policy;

            public string? StaticFiles_RateLimit_DefaultPolicy;

            /// <summary>
            /// Tags and DynamicRoutingRules stay null unless the descriptor has entries, and
            /// ModuleVersionFeatureFlags stays null when the descriptor has none.
            /// </summary>
            public FrozenDictionary<string, string>? Tags;
            public string[]? DynamicRoutingRules;
            public FrozenDictionary<string, string>? ModuleVersionFeatureFlags;

            /// <summary>
            /// Modules are stored under their lowercased full names and under each alias.
            /// LatestModuleVersions holds the highest version per name without version, and
            /// ApiRoutings holds the module for each API type name.
            /// </summary>
            public readonly DictionaryTS<string, ModuleInfo> Modules = new DictionaryTS<string, ModuleInfo>( StringComparer.OrdinalIgnoreCase, true );
            public readonly DictionaryTS<string, ModuleInfo> LatestModuleVersions = new DictionaryTS<string, ModuleInfo>( StringComparer.OrdinalIgnoreCase, true );
            public readonly DictionaryTS<string, ModuleInfo> ApiRoutings = new DictionaryTS<string, ModuleInfo>( StringComparer.OrdinalIgnoreCase, true );
            /// <summary>
            /// Every distinct ActionInfo of all modules, aliases included.
            /// </summary>
            public readonly List<ActionInfo> Endpoints = new List<ActionInfo>();

            public IFileProvider? FileProvider;
            public string? StaticFilesRootDir;
            /// <summary>
            /// Length of StaticFilesRootDir, which always ends with the directory separator.
            /// </summary>
            public int StaticFilesRootDirNameSize;

            public ServiceLogger? Logger;

            public FrozenDictionary<string, StaticFileInfo>? Files;
            public FrozenDictionary<string, string>? StaticFileContentTypes;

            public bool HasIndexHtml;
            public StaticFileInfo IndexHtmlFileInfo;

            public string ExchangeName;
            public bool HasDefaultModule;

            public bool IsAsp;
            public bool IsBlazorWebAssembly;
            public bool IsStaticFilesService;
            public bool IsSelfHosted;
            public bool IgnoreDeploymentVersion;

            public string? MaintenancePageFile;
            public string? CACHED_MaintenancePageHTML;

            public string Name;
            public string NameLower;

            public ResourceNotFoundFallbackPolicy ResourceNotFoundFallbackPolicy;

            public bool DynamicRoutingForStaticFilesWwwroot;

            public string? TopicSharedRoutingKey;

            public List<ServiceDescriptor.LoggingFilter>? LoggingFilters;

            public uint Metrics_RequestCounter;
            /// <summary>
            /// Service-wide window of up to 16384 duration samples, against 1024 per action.
            /// </summary>
            public readonly MetricsPercentileCalculator<uint> Metrics_RequestDuration = new MetricsPercentileCalculator<uint>() { MaxCount = 16384 };
            public uint Metrics_ResponseStatusCodes_000;
            public uint Metrics_ResponseStatusCodes_2xx;
            public uint Metrics_ResponseStatusCodes_4xx;
            public uint Metrics_ResponseStatusCodes_5xx;
            public long Metrics_NetworkTx;
            public long Metrics_NetworkRx;
            /// <summary>
            /// Records the duration for the service and, when one is given, for the action; a
            /// duration of 0 is stored as 1.
            /// </summary>
            public void AddRequestDurationSample( ActionInfo? actionInfo, uint duration ) {
                duration = duration == 0 ? 1u : duration;
                this.Metrics_RequestDuration.AddSample( duration );
                if ( actionInfo != null ) {
                    actionInfo.Metrics_RequestDuration.AddSample( duration );
                }
            }

            public MetricsPercentiles1<uint> GetRequestDurationPercentiles() {
                return this.Metrics_RequestDuration.GetPercentiles1().GetValueOrDefault();
            }

            public void AddRequestStatusSample( ActionInfo? actionInfo, HttpStatusCode StatusCode ) {
                this.AddRequestStatusSample( actionInfo, (int)StatusCode );
            }
            /// <summary>
            /// Status codes fall into the 2xx, 4xx, 5xx or 000 bucket, so 1xx codes, 3xx codes such
            /// as 304, and out-of-range codes all count as 000. The same bucket is also updated on
            /// the action when one is given.
            /// </summary>
            public void AddRequestStatusSample( ActionInfo? actionInfo, int StatusCode ) {
                if ( StatusCode >= 200 && StatusCode <= 299 ) {
                    MathTools.ApproximatedCount( ref this.Metrics_ResponseStatusCodes_2xx );
                }
                else if ( StatusCode >= 400 && StatusCode <= 499 ) {
                    MathTools.ApproximatedCount( ref this.Metrics_ResponseStatusCodes_4xx );
                }
                else if ( StatusCode >= 500 && StatusCode <= 599 ) {
                    MathTools.ApproximatedCount( ref this.Metrics_ResponseStatusCodes_5xx );
                }
                else {
                    MathTools.ApproximatedCount( ref this.Metrics_ResponseStatusCodes_000 );
                }

                if ( actionInfo != null ) {
                    if ( StatusCode >= 200 && StatusCode <= 299 ) {
                        MathTools.ApproximatedCount( ref actionInfo.Metrics_ResponseStatusCodes_2xx );
                    }
                    else if ( StatusCode >= 400 && StatusCode <= 499 ) {
                        MathTools.ApproximatedCount( ref actionInfo.Metrics_ResponseStatusCodes_4xx );
                    }
                    else if ( StatusCode >= 500 && StatusCode <= 599 ) {
                        MathTools.ApproximatedCount( ref actionInfo.Metrics_ResponseStatusCodes_5xx );
                    }
                    else {
                        MathTools.ApproximatedCount( ref actionInfo.Metrics_ResponseStatusCodes_000 );
                    }
                }
            }

            /// <summary>
            /// Creates the provider once per ServiceInfo under a lock on the instance and returns
            /// the stored one afterwards. Inside the reactor, a PhysicalFileProvider over
            /// StaticFilesRootDir is wrapped in a ReactorFileProvider; otherwise a
            /// CachedPhysicalFileProvider is used.
            /// </summary>
            public IFileProvider CreateFileProvider() {
                lock ( this ) {
                    return this.FileProvider ??= Registry.IsRunningInReactor
                        ? new ReactorFileProvider( this, new PhysicalFileProvider( this.StaticFilesRootDir ) )
                        : new CachedPhysicalFileProvider( this.StaticFilesRootDir );
                }
            }
        }

        public sealed class ApiTypeRoutingInfo {
            public ServiceInfo Service;
            public ModuleInfo Module;
        }

        /// <summary>
        /// One static file of a service. Checksum is derived from FileHash, and the pre-compressed
        /// paths are set when a .br or .gz file sits next to the file or when a Brotli copy has
        /// been written for it.
        /// </summary>
        public sealed class StaticFileInfo {
            public string FileKey;
            public long FileSize;
            public string FileHash;
            public string PhysicalFilepath;
            public string Checksum;
            public string ContentType;
            public string CacheControl;
            public bool ResponseCompression;
            public string? PreCompressedFilepath_Brotli;
            public string? PreCompressedFilepath_GZip;
            public List<(string Key, string Value)>? Headers;
        }

        /// <summary>
        /// Children compare segments case-insensitively; a node's ServiceInfo and ServiceName stay
        /// null unless some service name ends at that node.
        /// </summary>
        private sealed class ServiceNameTreeNode {
            public ServiceInfo ServiceInfo;
            public string ServiceName;

            /// <summary>
            /// Replaced by a new frozen map each time a child is added, never changed in place.
            /// </summary>
            public FrozenDictionary<string, ServiceNameTreeNode> Children = FrozenDictionary<string, ServiceNameTreeNode>.Empty;
        }

        /// <summary>
        /// Stores one schema and rebuilds. A null serviceName sets the lighthouse schema, and a
        /// null schema removes that service's entry. deploymentId 0 skips the deployment check. A
        /// lower id than the current one is refused with false and nothing is stored. A higher id
        /// first clears the lighthouse and all service schemas and records the new id and version,
        /// so schemas of the previous deployment don't mix with the new one.
        /// </summary>
        public bool SetSchema( string? serviceName, long deploymentId, ulong deploymentVersion, Schema? schema ) {
            lock ( this.rebuildLocker ) {
                if ( deploymentId == -1 ) {
                    DebugEx.Assert( "Should not be here!" );
                }
                else if ( deploymentId != 0 ) {
                    if ( deploymentId < this.currentDeploymentId ) {
                        return false; // refresh cancelled due to older deployment
                    }
                    else if ( deploymentId > this.currentDeploymentId ) {
                        this.lighthouseSchema = null;
                        this.serviceSchemas.Clear();
                        this.currentDeploymentId = deploymentId;
                        this.currentDeploymentVersion = deploymentVersion;
                    }
                }

                if ( serviceName == null ) {
                    this.lighthouseSchema = schema;
                }
                else {
                    if ( schema == null ) {
                        this.serviceSchemas.Remove( serviceName );
                    }
                    else {
                        this.serviceSchemas[serviceName] = schema;
                    }
                }

                return this.ReBuildFromSchema();
            }
        }

        /// <summary>
        /// Builds every routing table from the stored schemas and publishes them; its only return
        /// statement returns true. Service schemas are laid over a clone of the lighthouse schema
        /// made by HologramTools.DeepClone. The steps run in this order: rewrite rules, services
        /// with their modules, routes and API type routings, latest module and service versions,
        /// static files, reverse proxy, child routers of a virtual space, the name tree,
        /// publishing, disposal of old file providers, and garbage collection.
        /// </summary>
        private bool ReBuildFromSchema() {
            lock ( this.rebuildLocker ) {
                var schema = HologramTools.DeepClone( this.lighthouseSchema ) ?? new Schema();

                foreach ( var kv in this.serviceSchemas ) {
                    schema.OverwriteWith( kv.Value );
                }
                // With no default service named in the merged schema, no service schema keyed
                // "default" and exactly one service schema, that schema's DefaultService is used,
                // which may itself be null.
                if ( schema?.DefaultService == null && !this.serviceSchemas.ContainsKey( "default" ) && this.serviceSchemas.Count == 1 ) {
                    schema.DefaultService = this.serviceSchemas.First().Value.DefaultService;
                }

                // Rebuild all
                void processChain( ServiceNameTreeNode node, ArraySegment<string> items, RESTRouter.ServiceInfo awr, string serviceName ) {
                    if ( items.Count == 0 ) {
                        node.ServiceInfo = awr;
                        node.ServiceName = serviceName;
                    }
                    else {
                        string item = items[0];
                        var next = node.Children.TryGetOrDefault( item );
                        if ( next == null ) {
                            // A frozen map can't be added to, so the children are copied, extended
                            // and frozen again with a case-insensitive comparer.
                            var children = node.Children.ToDictionaryEx();
                            children[item] = next = new ServiceNameTreeNode();
                            node.Children = children.ToFrozenEx( StringComparer.OrdinalIgnoreCase );
                        }
                        processChain( next, items.Slice( 1 ), awr, serviceName );
                    }
                }

                // url rewrites
                Dictionary<string, string>? urlRewriteRules = null;
                Dictionary<string, string>? urlRewriteRulesWildChar = null;
                if ( schema?.UrlRewriteRules != null ) {
                    urlRewriteRules = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
                    urlRewriteRulesWildChar = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );

                    foreach ( var kv in schema.UrlRewriteRules ) {
                        // Keys are lowercased, stripped of leading and trailing slashes and
                        // backslashes, and stored with one leading '/'; entries with a blank key
                        // or target are dropped.
                        var key = kv.Key?.ToLowerInvariant()?.Trim( '\\', '/' );
                        var val = kv.Value?.TrimStart( '\\', '/' );
                        if ( !string.IsNullOrWhiteSpace( key ) && !string.IsNullOrWhiteSpace( val ) ) {
                            if ( !key.EndsWith( "*" ) ) {
                                // Exact rules keep the target as written, leading slash included,
                                // while prefix rules store it with its leading slashes removed.
                                urlRewriteRules.Add( "/" + key, kv.Value );
                            }
                            else {
                                // A key ending in '*' becomes a prefix rule: RemoveLast is applied
                                // to the key, and also to the target when the target ends in '*'.
                                key = key.RemoveLast();
                                if ( val.EndsWith( "*" ) ) {
                                    val = val.RemoveLast();
                                }
                                urlRewriteRulesWildChar.Add( "/" + key, val );
                            }
                        }
                    }
                }

                // Both maps compare case-insensitively, and services.Add below throws when two
                // descriptors have names that differ only by case, which ends the rebuild before
                // anything is published.
                var services = new Dictionary<string, ServiceInfo>( StringComparer.OrdinalIgnoreCase );
                var apiTypeRoutings = new Dictionary<string, ApiTypeRoutingInfo>( StringComparer.OrdinalIgnoreCase );

                // service
                if ( schema?.Services != null ) {
                    foreach ( var mdt in schema.Services ) {
                        // c1, the lowercased name, is the service's key in every map and the first
                        // prefix used in its dynamic routing rules.
                        var c1 = Helpers.WeakInternSafe( mdt.Name?.ToLowerInvariant() );
                        var awk1 = new RESTRouter.ServiceInfo {
                            ServiceDescriptor = mdt,

                            DeploymentId = this.currentDeploymentId,
                            DeploymentVersion = this.currentDeploymentVersion,

                            qSpaceInfo = qSpaceInfo,
                            Router = this,

                            Name = Helpers.WeakInternSafe( mdt.Name ),
                            NameLower = Helpers.WeakInternSafe( mdt.Name.ToLower() ),

                            ExchangeName = Helpers.WeakInternSafe( NameConstructor.ExchangeName( mdt.Name ) ),

                            IsAsp = mdt.Flags.HasFlag( ServiceDescriptor.eFlags.IsAsp ),
                            IsBlazorWebAssembly = mdt.Flags.HasFlag( ServiceDescriptor.eFlags.IsBlazorWebAssembly ),
                            IsStaticFilesService = mdt.Flags.HasFlag( ServiceDescriptor.eFlags.IsStaticFiles ),
                            IsSelfHosted = mdt.Flags.HasFlag( ServiceDescriptor.eFlags.IsSelfHosted ),
                            IgnoreDeploymentVersion = mdt.Flags.HasFlag( ServiceDescriptor.eFlags.IgnoreDeploymentVersion ),

                            StaticFileContentTypes = mdt.StaticFileContentTypes?.ToFrozenEx( StringComparer.OrdinalIgnoreCase ),

                            ResourceNotFoundFallbackPolicy = mdt.ResourceNotFoundFallbackPolicy,

                            TopicSharedRoutingKey = Registry.SystemFiberMQ.BuildRoutingKey( this.currentDeploymentVersion, global::Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, false ),

                            LoggingFilters = mdt.LoggingFilters,

                            ModuleVersionFeatureFlags = mdt.ModuleVersionAppFeatureFlags?.ToFrozenEx( StringComparer.OrdinalIgnoreCase, true ),
                        };

                        // Tag names are lowercased and trimmed and map to the text of the tag
                        // value; blank names are skipped, and a repeated name keeps the last
                        // value.
                        if ( mdt.ServiceTags != null && mdt.ServiceTags.Count > 0 ) {
                            var tags = new Dictionary<string, string>();
                            foreach ( var kv in mdt.ServiceTags ) {
                                var (tagName, tagValue) = kv;
                                if ( !string.IsNullOrWhiteSpace( tagName ) ) {
                                    tags[Helpers.WeakInternSafe( tagName?.ToLowerInvariant()?.Trim() )] = Helpers.WeakInternSafe( tagValue.ToString() );
                                }
                            }
                            awk1.Tags = tags.ToFrozenEx();
                        }

                        if ( mdt.DynamicRoutingRules != null && mdt.DynamicRoutingRules.Count > 0 ) {
                            var dynamicRoutingRules = new List<string>();

                            NamingHelpers.GetVersionFromNamespace( mdt.Name, out var serviceVersion, out var serviceNameWithoutVersion );
                            serviceNameWithoutVersion = Helpers.WeakInternSafe( serviceNameWithoutVersion?.ToLowerInvariant() );

                            for ( var i = 0; i < mdt.DynamicRoutingRules.Count; i++ ) {
                                var rule = mdt.DynamicRoutingRules[i]?.ToLowerInvariant()?.Trim()?.Replace( '\\', '/' )?.TrimEnd( '*' );
                                if ( rule != null ) {
                                    if ( rule.Length == 0 || rule[0] != '/' ) {
                                        rule = "/" + rule;
                                    }

                                    dynamicRoutingRules.Add( "/" + c1 + rule );
                                    dynamicRoutingRules.Add( "/" + serviceNameWithoutVersion + rule );
                                    dynamicRoutingRules.Add( "/" + serviceNameWithoutVersion + "/v" + serviceVersion + rule );

                                    // Marks a service that has a rule of exactly "/wwwroot" or
                                    // "/wwwroot/".
                                    awk1.DynamicRoutingForStaticFilesWwwroot |= rule == "/wwwroot" || rule == "/wwwroot/";
                                }
                            }

                            // Blank and repeated entries are removed, and the longest rules come
                            // first.
                            awk1.DynamicRoutingRules = dynamicRoutingRules
                                ?.WhereNotNullOrWhitespace()
                                .GetUnique()
                                ?.OrderByDescending( t => t.Length )
                                ?.ToArray();
                        }

                        // CORS data is set up for the new ServiceInfo before it is published.
                        this.RebuildCORS( awk1 );

                        // The two default rate-limit policy names are copied only when the service
                        // declares a policy map.
                        if ( mdt.RateLimit_Policies != null ) {
                            awk1.RateLimit_Policies = mdt.RateLimit_Policies?.ToFrozenEx();
                            awk1.Default_RateLimit_Policy = mdt.RateLimit_DefaultPolicy;
                            awk1.StaticFiles_RateLimit_DefaultPolicy = mdt.StaticFiles_RateLimit_DefaultPolicy;
                        }

                        if ( mdt.Modules != null ) {
                            // Modules are registered under their lowercased name, version
                            // included; a second descriptor with the same name raises a debug
                            // assertion and is skipped, so the first one stays.
                            foreach ( var mi1 in mdt.Modules ) {
                                if ( mi1 != null ) {
                                    var mm1 = Helpers.WeakInternSafe( mi1.Name?.ToLowerInvariant() );
                                    var modInfo1 = awk1.Modules.TryGetOrDefault( mm1 );
                                    if ( modInfo1 != null ) {
                                        DebugEx.Assert( "Duplicate module descriptor detected for '" + mi1.Name + "'" );
                                    }
                                    else {
                                        modInfo1 = new RESTRouter.ModuleInfo {
                                            Name = Helpers.WeakInternSafe( mi1.Name ),

                                            IsPushHub = mi1.Flags.HasFlag( ModuleDescriptor.eFlags.IsPushHub ),
                                            IsPushHub_RestrictToService = mi1.Flags.HasFlag( ModuleDescriptor.eFlags.PushHub_RestrictToService ),
                                            IsPushHub_RequiresRegistration = mi1.Flags.HasFlag( ModuleDescriptor.eFlags.PushHub_RequiresRegistration )
                                        };
                                        // Version and unversioned name come from the lowercased
                                        // module name; UnderscoredVersion replaces dots with
                                        // underscores, so "1.2" becomes "1_2".
                                        NamingHelpers.GetVersionFromNamespace( mm1, out modInfo1.DottedVersion, out var mn1 );
                                        modInfo1.UnderscoredVersion = modInfo1.DottedVersion.Replace( ".", "_" );
                                        modInfo1.NamesWithoutVersion.Add( mn1 );
                                        awk1.Modules.Add( mm1, modInfo1 );

                                        // Each non-blank alias maps to the same ModuleInfo under
                                        // its lowercased text, and its unversioned form is added
                                        // to NamesWithoutVersion so it takes part in
                                        // latest-version resolution.
                                        if ( mi1.Aliases != null && mi1.Aliases.Count > 0 ) {
                                            foreach ( var alias in mi1.Aliases ) {
                                                if ( !string.IsNullOrWhiteSpace( alias ) ) {
                                                    var aliasLower = alias.ToLowerInvariant();
                                                    awk1.Modules.Add( aliasLower, modInfo1 );
                                                    NamingHelpers.GetVersionFromNamespace( aliasLower, out _, out var aliasNameWithoutVersion );
                                                    modInfo1.NamesWithoutVersion.Add( aliasNameWithoutVersion );
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // A route whose module is not registered raises a debug assertion and is
                        // left out.
                        if ( mdt.RestRoutes != null ) {
                            foreach ( var pb1 in mdt.RestRoutes ) {
                                if ( pb1 != null ) {
                                    var mm1 = Helpers.WeakInternSafe( pb1.ModuleName?.ToLowerInvariant() );
                                    var modInfo1 = awk1.Modules.TryGetOrDefault( mm1 );
                                    if ( modInfo1 == null ) {
                                        DebugEx.Assert( "Could not find module descriptor '" + pb1.ModuleName + "'" );
                                    }
                                    else {
                                        // The route's tag set is replaced on the descriptor object
                                        // itself by a case-insensitive copy.
                                        if ( pb1.ServiceTags != null ) {
                                            var tags = new HashSet<string>( StringComparer.OrdinalIgnoreCase );
                                            tags.AddFromSource( pb1.ServiceTags );
                                            pb1.ServiceTags = tags;
                                        }

                                        // Hook extra (just some stuff that we want to cache)
                                        var hookExtra = new RESTRouter.HookExtraInfo() {
                                            Hook = pb1,
                                            LoggingCategory = $"Welbelio.Glow.Prism.Http.{awk1.Name}.{modInfo1.Name}.{pb1.ActionName}",
                                        };
                                        // Filters are applied in their listed order and each match
                                        // overwrites LogLevel, so the last matching filter wins.
                                        // "**" matches every category, and other filters match by
                                        // prefix: "Welbelio.Glow.Prism.Http.Shop" covers all
                                        // actions of service Shop. With no match, LogLevel keeps
                                        // the enum's default value, Trace.
                                        if ( awk1.LoggingFilters != null ) { // Evaluate logging filters (in given order)
                                            foreach ( var filter in awk1.LoggingFilters ) {
                                                if ( filter.Filter == "**" || hookExtra.LoggingCategory.StartsWith( filter.Filter ) ) {
                                                    hookExtra.LogLevel = filter.LogLevel;
                                                }
                                            }
                                        }

                                        // Normal action
                                        var aiNameLower = Helpers.WeakInternSafe( pb1.ActionName?.ToLowerInvariant() );
                                        // One ActionInfo is added for each flag from
                                        // SDKMethodsValues set in the route's Method, keyed
                                        // "Method:actionname", so a route with two method flags
                                        // yields two entries sharing Hook and HookExtra.
                                        var actInfo = modInfo1.Actions.TryGetOrDefault( aiNameLower );
                                        if ( actInfo == null ) {
                                            foreach ( var m in SDKMethodsValues ) {
                                                if ( pb1.Method.HasFlag( m ) ) {
                                                    var compoundKeyLower = Helpers.WeakInternSafe( $"{m}:{aiNameLower}" );
                                                    modInfo1.Actions.Add( compoundKeyLower, actInfo = new RESTRouter.ActionInfo() {
                                                        Name = pb1.ActionName,
                                                        Hook = pb1,
                                                        HookExtra = hookExtra,
                                                        Module = modInfo1,
                                                    } );

                                                    // Add aliased hooks
                                                    if ( pb1.Aliases != null && pb1.Aliases.Count > 0 ) {
                                                        foreach ( var alias in pb1.Aliases ) {
                                                            if ( !string.IsNullOrWhiteSpace( alias ) ) {
                                                                var aliasLower = alias.ToLowerInvariant();
                                                                modInfo1.Actions.Add( $"{m}:{aliasLower}", actInfo = new RESTRouter.ActionInfo() {
                                                                    IsAlias = true,
                                                                    Name = alias,
                                                                    Hook = pb1,
                                                                    HookExtra = hookExtra,
                                                                    Module = modInfo1,
                                                                } );
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Add API Type routings
                        if ( mdt?.Modules != null ) {
                            // Each API type name declared on a module maps, lowercased, to that
                            // module both in the service's ApiRoutings and in the router-wide map,
                            // where a later service overwrites an earlier one with the same key.
                            foreach ( var md in mdt.Modules ) {
                                if ( md.ApiTypeRoutings != null ) {
                                    foreach ( var apiTypeRouting in md.ApiTypeRoutings ) {
                                        if ( md.Name != null && awk1.Modules.TryGetValue( md.Name.ToLowerInvariant(), out var modInfo1 ) && apiTypeRouting.Key != null ) {
                                            var key1 = Helpers.WeakInternSafe( apiTypeRouting.Key.ToLowerInvariant() );
                                            awk1.ApiRoutings[key1] = modInfo1;

                                            apiTypeRoutings[key1] = new RESTRouter.ApiTypeRoutingInfo {
                                                Service = awk1,
                                                Module = modInfo1,
                                            };
                                        }
                                    }
                                }
                            }
                        }

                        // A module named "default" in any case lets GetHook fall back to it for
                        // unknown module names.
                        awk1.HasDefaultModule = awk1.Modules?.ContainsKey( "default" ) ?? false;

                        // Modules holds the same ModuleInfo under its name and its aliases, so the
                        // gathered actions pass through GetUnique before filling Endpoints.
                        awk1.Endpoints.AddFromSource( awk1.Modules.ExpandAs<KeyValuePair<string, RESTRouter.ModuleInfo>, RESTRouter.ActionInfo>( m => m.Value.Actions.Values ).GetUnique() );
                        services.Add( c1, awk1 );
                    }
                }

                // Runs after all services are built: for every unversioned name of each module,
                // the highest version wins. Versions are compared as Version.Parse(dotted + ".0"),
                // so "1.2" reads as 1.2.0 and a missing version as 0.0.0.0. Because the test is
                // >=, an equal version met later replaces the earlier one.
                foreach ( var srvm in services.Values ) {
                    // Resolve latest module versions
                    if ( srvm.Modules != null && srvm.Modules.Count > 0 ) {
                        foreach ( var mv in srvm.Modules.Values ) {
                            foreach ( var mname in mv.NamesWithoutVersion ) {
                                var liv = srvm.LatestModuleVersions.TryGetOrDefault( mname );
                                if ( liv == null || Version.Parse( ( mv.DottedVersion ?? "0.0.0" ) + ".0" ) >= Version.Parse( ( liv.DottedVersion ?? "0.0.0" ) + ".0" ) ) {
                                    srvm.LatestModuleVersions[mname] = mv;
                                }
                            }
                        }
                    }
                }

                // Same idea for services, keyed by the unversioned name. Only names for which
                // GetVersionFromNamespace returns true take part, and with a strict > the first of
                // two equal versions stays.
                var latestServiceVersions = new Dictionary<string, (string version, string underscored, Version orderable, RESTRouter.ServiceInfo Service)>( StringComparer.OrdinalIgnoreCase );
                foreach ( var kv in services ) {
                    if ( NamingHelpers.GetVersionFromNamespace( kv.Key, out var serviceVersion, out var serviceNameWithoutVersion ) ) {
                        serviceNameWithoutVersion = Helpers.WeakInternSafe( serviceNameWithoutVersion );
                        // The default tuple has a null orderable, which marks a name seen for the
                        // first time.
                        var liv = latestServiceVersions.TryGetOrDefault( serviceNameWithoutVersion, ( null, null, null, null ) );
                        if ( liv.orderable == null || Version.Parse( ( serviceVersion ?? "0.0.0" ) + ".0" ) > liv.orderable ) {
                            latestServiceVersions[serviceNameWithoutVersion] = (serviceVersion, serviceVersion.Replace( ".", "_" ), Version.Parse( ( serviceVersion ?? "0.0.0" ) + ".0" ), kv.Value);
                        }
                    }
                }

                // Static files are collected only for the service descriptors of this schema;
                // child routers' file maps are merged later.
                var Files = new Dictionary<string, FrozenDictionary<string, StaticFileInfo>>( StringComparer.OrdinalIgnoreCase );
                if ( schema?.Services != null && qSpaceInfo.Name != null ) {
                    foreach ( var srvd in schema.Services ) {
                        // Indexed by the descriptor's name as written; the services map compares
                        // case-insensitively, so it finds the lowercased key.
                        var srvInfo = services[srvd.Name];
                        var filesRootDir = (string?)null;

                        // Inside the reactor, with an assembly directory set, files are served
                        // from there; otherwise they come from the deployment files directory of
                        // this quantum space and service.
                        if ( Registry.IsRunningInReactor && !string.IsNullOrWhiteSpace( srvd.ReactorAssemblyDirectory ) ) {
                            filesRootDir = EnvironmentEx.FixDirectorySeparator( srvd.ReactorAssemblyDirectory );
                        }
                        else {
                            filesRootDir = EnvironmentEx.FixDirectorySeparator( Registry.GetDirectory_DeploymentFiles( qSpaceInfo.Id, srvd.Name, qSpaceInfo.DeploymentId ) );
                        }

                        // The root always ends with exactly one directory separator and is created
                        // if missing; failures to create it or to create the file provider are
                        // ignored.
                        var filesRootDirWithSeparator = filesRootDir.TrimEnd( '/', '\\' ) + Path.DirectorySeparatorChar;
                        if ( !Directory.Exists( filesRootDirWithSeparator ) ) {
                            try {
                                Directory.CreateDirectory( filesRootDirWithSeparator );
                            }
                            catch {
                                // ignore
                            }
                        }
                        srvInfo.StaticFilesRootDir = filesRootDirWithSeparator;
                        srvInfo.StaticFilesRootDirNameSize = filesRootDirWithSeparator.Length;
                        try {
                            srvInfo.CreateFileProvider();
                        }
                        catch {
                            // ignore
                        }
                        srvInfo.Logger = qSpaceInfo.GetServiceLogger( srvd.Name, true );

                        var precompressionRequests = new List<Func<Task>>();
                        var srvFiles = new Dictionary<string, StaticFileInfo>( StringComparer.OrdinalIgnoreCase );
                        if ( srvd.Files != null ) {
                            // Files are handled in parallel, so the file map and the compression
                            // request list are each changed only under a lock on themselves.
                            Parallel.ForEach( srvd.Files, async fd => {
                                // The map key is the relative path with forward slashes,
                                // lowercased; FileKey keeps the filename as given.
                                var relativeFilename = Helpers.WeakInternSafe( fd.Filename.Replace( '\\', '/' ).ToLowerInvariant() );
                                var filenameOnDisk = EnvironmentEx.FixDirectorySeparator( EnvironmentEx.PathCombineSafe( filesRootDir, fd.Filename ) );

                                var filenameOnly = Path.GetFileName( filenameOnDisk );
                                var fileInfo = new RESTRouter.StaticFileInfo {
                                    FileKey = Helpers.WeakInternSafe( fd.Filename ),
                                    PhysicalFilepath = filenameOnDisk,
                                    FileSize = fd.FileSize,
                                    FileHash = Helpers.WeakInternSafe( fd.Hash ),
                                    ContentType = MimeTypes.GetMimeType( filenameOnDisk, "application/octet-stream", srvInfo.StaticFileContentTypes ),
                                    Checksum = Helpers.WeakInternSafe( fd.Hash.ComputeSimpleUHash64().ToStringInvariant() ),
                                    CacheControl = Helpers.WeakInternSafe( fd.CacheControl ),
                                    ResponseCompression = fd.Flags.HasFlag( Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlags.ResponseCompression )
                                };

                                // Without a Cache-Control value from the descriptor, index.html
                                // and service-worker.js in any folder get "no-cache", while other
                                // files keep null.
                                if ( fileInfo.CacheControl == null ) {
                                    if ( string.Equals( filenameOnly, "index.html", StringComparison.OrdinalIgnoreCase ) || string.Equals( filenameOnly, "service-worker.js", StringComparison.OrdinalIgnoreCase ) ) {
                                        fileInfo.CacheControl = "no-cache";
                                    }
                                }

                                if ( fd.Headers != null && fd.Headers.Count > 0 ) {
                                    fileInfo.Headers = fd.Headers.Select( kv => (Helpers.WeakInternSafe( kv.Key ), Helpers.WeakInternSafe( kv.Value )) ).ToList();
                                }
                                // Sibling files named like the file plus ".br" or ".gz" are taken
                                // as ready-made compressed copies.
                                var zipFile = EnvironmentEx.FixDirectorySeparator( EnvironmentEx.PathCombineSafe( filesRootDir, fd.Filename + ".br" ) );
                                if ( File.Exists( zipFile ) ) {
                                    fileInfo.PreCompressedFilepath_Brotli = zipFile;
                                }
                                var zipFile2 = EnvironmentEx.FixDirectorySeparator( EnvironmentEx.PathCombineSafe( filesRootDir, fd.Filename + ".gz" ) );
                                if ( File.Exists( zipFile2 ) ) {
                                    fileInfo.PreCompressedFilepath_GZip = zipFile2;
                                }

                                // For files marked for response compression outside the reactor
                                // and lacking both siblings, a job is queued that writes a Brotli
                                // copy at the smallest-size level next to the file and then
                                // records its path; a failing job leaves the path null.
                                if ( fileInfo.ResponseCompression && !Registry.IsRunningInReactor ) {
                                    if ( fileInfo.PreCompressedFilepath_Brotli == null && fileInfo.PreCompressedFilepath_GZip == null ) {
                                        Func<Task> precompressionRequest = async () => {
                                            try {
                                                var filenameFrom = EnvironmentEx.FixDirectorySeparator( EnvironmentEx.PathCombineSafe( filesRootDir, fd.Filename ) );
                                                var filenameTo = EnvironmentEx.FixDirectorySeparator( EnvironmentEx.PathCombineSafe( filesRootDir, fd.Filename + ".br" ) );

                                                await using ( var srcFileStream = new FileStream( filenameFrom, FileMode.Open, FileAccess.Read, FileShare.Read, 8192, FileOptions.SequentialScan ) )
                                                await using ( var dstFileStream = new FileStream( filenameTo, FileMode.Create, FileAccess.Write, FileShare.None, 8192, FileOptions.SequentialScan ) )
                                                await using ( var compressorStream = new BrotliStream( dstFileStream, CompressionLevel.SmallestSize ) ) {
                                                    await srcFileStream.CopyToAsync( compressorStream );
                                                }

                                                fileInfo.PreCompressedFilepath_Brotli = filenameTo;
                                            }
                                            catch {
                                                // ignored - not a fatal issue. Normal, non-compressed file versions will be 
                                                // served to client on the first request.
                                            }
                                        };
                                        lock ( precompressionRequests ) {
                                            precompressionRequests.Add( precompressionRequest );
                                        }
                                    }
                                }

                                lock ( srvFiles ) {
                                    srvFiles[Helpers.WeakInternSafe( relativeFilename )] = fileInfo;
                                }
                                lock ( srvFiles ) {
                                    // A file under "wwwroot/" is also stored under its lowercased
                                    // relative path minus that prefix, so "wwwroot/app.js" is also
                                    // found as "app.js".
                                    if ( relativeFilename.StartsWith( "wwwroot/", StringComparison.Ordinal ) ) {
                                        srvFiles[Helpers.WeakInternSafe( relativeFilename[( "wwwroot/".Length ).. ] )] = fileInfo;
                                    }
                                }
                            } );
                        }

                        // Queued jobs run in parallel and are waited on for at most 30 seconds. A
                        // job still running after that keeps going, and since it sets the path on
                        // the same StaticFileInfo object that ends up in the frozen map, its
                        // Brotli copy becomes visible once it finishes.
                        if ( precompressionRequests.Count > 0 ) {
                            try {
                                Parallel.ForEachAsync( precompressionRequests, async ( req, _ ) => {
                                    await req();
                                } ).Wait( 30_000 );
                            }
                            catch { }
                        }

                        // The frozen copy is stored on the service and in the router-wide map
                        // under the lowercased service name.
                        srvInfo.Files = srvFiles?.ToFrozenEx();
                        Files.Add( srvd.Name.ToLowerInvariant(), srvInfo.Files );

                        // The map compares case-insensitively, so this lookup and the index.html
                        // lookup below find the lowercased keys.
                        if ( srvFiles.ContainsKey( "wwwroot/Maintenance.html" ) ) {
                            srvInfo.MaintenancePageFile = "wwwroot/Maintenance.html";
                        }
                        srvInfo.HasIndexHtml = srvFiles.TryGetValue( "wwwroot/index.html", out srvInfo.IndexHtmlFileInfo );
                    }
                }

                ReverseProxyDescriptor? reverseProxyDescriptor = null;
                // An unchanged JSON string reuses the descriptor already published, so the
                // reference check below sees no change; a new string is parsed, and a missing JSON
                // gives null.
                if ( schema?.ReverseProxyJson != null ) {
                    if ( this.prev_ReverseProxyDescriptorJson == schema.ReverseProxyJson ) {
                        reverseProxyDescriptor = this.ReverseProxyDescriptor;
                    }
                    else {
                        reverseProxyDescriptor = schema.ReverseProxyJson.FromJSON<ReverseProxyDescriptor>( false );
                    }
                }
                // Any change, including going to or from null, makes YARPService.Update run after
                // publishing.
                var isReverseProxyChanged = !ReferenceEquals( reverseProxyDescriptor, this.ReverseProxyDescriptor );

                // Uses the schema's default service name, else "default";
                // serviceDefaultServiceInfo is null when no service has that name.
                var defaultServiceName = schema?.DefaultService ?? "default";
                var serviceDefaultServiceInfo = services.TryGetOrDefault( defaultServiceName ?? string.Empty );
                // A virtual space also serves its child spaces' routers: their rewrite rules,
                // services, latest versions, API type routings and files are added to the maps
                // just built. Children are visited in reverse order. A child router's
                // DefaultServiceName is never null, so each visited child replaces the default
                // name and the first child in the list decides it. A child's DefaultService
                // replaces the current one only when it is not null.
                if ( qSpaceInfo.IsVirtual && qSpaceInfo.Children != null && qSpaceInfo.Children.Count > 0 ) {
                    foreach ( var child in qSpaceInfo.Children.Reversed() ) {
                        var qSpace = Registry.QuantumSpaces.TryGetOrDefault( child );
                        if ( qSpace != null ) {
                            if ( qSpace.RESTHookRouter is { } childRouter ) {
                                urlRewriteRules.AddFromSource( childRouter.UrlRewriteRules );
                                urlRewriteRulesWildChar.AddFromSource( childRouter.UrlRewriteRulesWildChar );

                                services.AddFromSource( childRouter.Services );
                                latestServiceVersions.AddFromSource( childRouter.LatestServiceVersions );
                                apiTypeRoutings.AddFromSource( childRouter.ApiTypeRoutings );
                                Files.AddFromSource( childRouter.Files.ToFrozenEx() );

                                defaultServiceName = childRouter.DefaultServiceName ?? defaultServiceName;
                                serviceDefaultServiceInfo = childRouter.DefaultService ?? serviceDefaultServiceInfo;
                            }
                        }
                    }
                }

                // The tree is built from the merged maps, full names first and then unversioned
                // names. An unversioned name therefore ends at a node pointing to its latest
                // version's ServiceInfo and carrying the unversioned name, and where both loops
                // reach one node, the second loop wins.
                var serviceNameTreeRoot = new ServiceNameTreeNode();
                foreach ( var kv in services ) {
                    var serviceNameWithVersion = kv.Key;
                    var serviceInfo = kv.Value;
                    processChain( serviceNameTreeRoot, new ArraySegment<string>( serviceNameWithVersion.Split( '/' ) ), serviceInfo, serviceInfo.Name );
                }
                foreach ( var kv in latestServiceVersions ) {
                    var serviceNameWithoutVersion = kv.Key;
                    var serviceInfo = kv.Value;
                    processChain( serviceNameTreeRoot, new ArraySegment<string>( serviceNameWithoutVersion.Split( '/' ) ), serviceInfo.Service, serviceNameWithoutVersion );
                }

                // Each map is built completely before it is swapped in, so a reader sees either
                // the old or the new map; the fields are swapped one after another, not as a
                // group.
                Interlocked.Exchange( ref this.UrlRewriteRules, urlRewriteRules?.ToFrozenEx() ?? FrozenDictionary<string, string>.Empty );
                Interlocked.Exchange( ref this.UrlRewriteRulesWildChar, urlRewriteRulesWildChar?.ToFrozenEx() ?? FrozenDictionary<string, string>.Empty );

                // The previous services are kept so their file providers can be disposed below.
                var prevServices = Interlocked.Exchange( ref this.Services, services?.ToFrozenEx() ?? FrozenDictionary<string, ServiceInfo>.Empty );
                Interlocked.Exchange( ref this.LatestServiceVersions, latestServiceVersions?.ToFrozenEx() ?? FrozenDictionary<string, (string, string, Version, ServiceInfo)>.Empty );

                Interlocked.Exchange( ref this.ServiceNameTreeRoot, serviceNameTreeRoot );

                Interlocked.Exchange( ref this.ApiTypeRoutings, apiTypeRoutings?.ToFrozenEx() ?? FrozenDictionary<string, ApiTypeRoutingInfo>.Empty );
                Interlocked.Exchange( ref this.Files, Files?.ToFrozenEx() ?? FrozenDictionary<string, FrozenDictionary<string, StaticFileInfo>>.Empty );

                Interlocked.Exchange( ref this._DefaultServiceName, defaultServiceName );
                Interlocked.Exchange( ref this._DefaultService, serviceDefaultServiceInfo );

                Interlocked.Exchange( ref this.ReverseProxyDescriptor, reverseProxyDescriptor );
                Interlocked.Exchange( ref this.prev_ReverseProxyDescriptorJson, schema?.ReverseProxyJson );

                // Counts child services too, since they were merged above.
                this.IsSingleServiceQSpace = services?.Count == 1;
                this.DeploymentVersionOverride = schema.DeploymentVersionOverride;

                // Delete the old ones (if not VirtualQS)
                if ( !qSpaceInfo.IsVirtual && prevServices != null ) {
                    foreach ( var kv in prevServices ) {
                        var srvInfo = kv.Value;
                        try {
                            ( srvInfo?.FileProvider as IDisposable )?.Dispose();
                        }
                        catch {
                            // ignored
                        }
                    }
                }

                // Refresh YARP routes if needed
                if ( isReverseProxyChanged ) {
                    YARPService.Update();
                }

                // Forcefully call GC to cleanup LOH
                GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
                try {
                    GC.Collect( GC.MaxGeneration, GCCollectionMode.Aggressive, true, true );
                }
                catch {
                    // ignored
                }

                // compact LOH and cleanup objects that have expired within 5 minutes from their disposal/deallocation
                Welbelio.Extensions.IgnoreWarning(
                    Task.Delay( TimeSpan.FromMinutes( 5 ) ).ContinueWith( _ => {
                        try {
                            GC.Collect( GC.MaxGeneration, GCCollectionMode.Aggressive, true, true );
                        }
                        catch {
                            // ignored
                        }
                    } )
                );

                return true;
            }
        }

        /// <summary>
        /// Recomputes CORS data for every published service without a full rebuild.
        /// </summary>
        public void OnQuantumSpaceUpdated() { this.RebuildCORS(); }

        public void RebuildCORS() {
            foreach ( var srv in this.Services.Values ) {
                this.RebuildCORS( srv );
            }
        }
    }
}
