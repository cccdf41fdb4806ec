/*
 * Holds process-wide static state for the Prism entity: product and version identity, entity
 * identity, quantum space tables, and shared services. UpdateQuantumSpaceNameSearchList rebuilds
 * the domain lookups from QuantumSpaces into an exact-match frozen map and a longest-first
 * wildcard array, and publishes each with an atomic swap. The path helpers nest into one on-disk
 * layout under Configs.DataPath. ServiceLogger moves each log entry through two queues: a writer
 * queue that formats it, prints it and buffers it, then a second queue that batches lines out to
 * Blaze tunnels of the same quantum space. FileSendInfo and ClientRayLoggingToken only carry data.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.ObjectPool;
using OpenTelemetry.Metrics;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Base.Logging;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Prism.REST;
using Welbelio.Glow.Prism.REST.Middleware;
using Welbelio.Glow.SDK;
using System.Collections.Frozen;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using System.Globalization;
using System.Net.Security;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.Prism
{
    internal static class Registry
    {
        public const string ProductName = "Welbelio Glow Prism";
        public const int ProductID = 20;
        /// <summary>
        /// Falls back to "0.0.0" when the assembly has no informational version attribute.
        /// </summary>
        public readonly static string AssemblyInformationalVersion = (typeof(Registry).Assembly.GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
        /// <summary>
        /// Keeps the text before "+", dropping build metadata, so "1.4.2-beta+abc" becomes
        /// "1.4.2-beta".
        /// </summary>
        public readonly static string VersionStr = AssemblyInformationalVersion.LeftOf("+");
        /// <summary>
        /// Cutting at "-" is needed because the Version constructor accepts only numeric parts;
        /// "1.4.2-beta" becomes Version 1.4.2.
        /// </summary>
        public readonly static Version Version = new Version(VersionStr.LeftOf("-"));
        public readonly static string EntityType = "Prism";
        public readonly static EntityTypes EntityTypeSdk = EntityTypes.Prism;
        public static string? EntitySeed = null;
        /// <summary>
        /// Computed once at type initialization from EntityType with both optional parts null; it
        /// is a mutable field and can be reassigned later.
        /// </summary>
        public static string EntityId = NamingHelpers.GetProperEntityId(EntityType, null, null);
        public static bool IsRunningInReactor = false;
        public readonly static Type[] FiberProtocol = API.Internal.Fiber.FiberProtocol.Types.ToArray();
        public readonly static DictionaryTS<long, Fiber.Kaleidoscope.Fiber> FibersMQ = new(true);
        public static long? DefaultQuantumSpaceId = null;
        public static Configs Configs;
        /// <summary>
        /// Each array holds the standard port first and the product-specific port second;
        /// HTTPS_PORT follows the same pattern.
        /// </summary>
        public static int[] HTTP_PORT = [80, API.Internal.Constants.ProductPort_Prism_WebServer_Http];
        public static int[] HTTPS_PORT = [443, API.Internal.Constants.ProductPort_Prism_WebServer_Https];
        // --
        public readonly static DictionaryTS<long, QuantumSpaceInfo> QuantumSpaces = new(true);
        /// <summary>
        /// Second index over quantum space info, keyed by string and compared ordinal ignoring
        /// case.
        /// </summary>
        public readonly static DictionaryTS<string, QuantumSpaceInfo> QuantumSpaces2 = new(System.StringComparer.OrdinalIgnoreCase, true);
        public static EntityAuthKey AuthKey;
        public static string HologramPassword;
        public static Fiber.Kaleidoscope.Fiber SystemFiberMQ;
        public static ErrorReporting ErrorReporting;
        public static EntityLoggingService EntityLoggingService;
        public static AnomalyDetection_CPU AnomalyDetection_CPU;
        public static AnomalyDetection_Memory AnomalyDetection_Memory;
        public static SelfSupervisor SelfSupervisor;
        public const string IncidentCategory = "Prism";
        // --
        private static object _searchListLocker = new object();
        /// <summary>
        /// Wildcard entries stored with the leading "*" removed, e.g. "*.shop.example.com" is kept
        /// as ".shop.example.com", ordered longest key first so the most specific suffix comes
        /// first.
        /// </summary>
        public static KeyValuePair<string, (QuantumSpaceInfo quantumSpace, DomainInfo domainInfo)>[] QuantumSpaceDomainWildcharSearch = new KeyValuePair<string, (QuantumSpaceInfo quantumSpace, DomainInfo domainInfo)>[0];
        /// <summary>
        /// Exact, case-insensitive host-to-space map built from every domain key that does not
        /// start with "*.".
        /// </summary>
        public static FrozenDictionary<string, (QuantumSpaceInfo quantumSpace, DomainInfo domainInfo)> QuantumSpaceDomainInfo = FrozenDictionary<string, (QuantumSpaceInfo quantumSpace, DomainInfo domainInfo)>.Empty;
        public static void UpdateQuantumSpaceNameSearchList()
	    {
            lock (_searchListLocker)
            {
                // Flattens each space's Domains into (lowercased domain, (space, domain info))
                // pairs, skipping spaces with no Domains, then sorts by key length descending so
                // the wildcard list inherits longest-first order.
                var wwords = QuantumSpaces.Values.Where(e => e.Domains != null)
                    .ExpandAs(e => e.Domains.Select(e2 =>
                        new KeyValuePair<string, (QuantumSpaceInfo, DomainInfo)>(
                            e2.Key.ToLowerInvariant(),
                            (e, e2.Value)
                        )
                    ))
                    .ToDictionaryEx()
                    .OrderByDescending(n => n.Key.Length)
                    .ToList();
                var words = new Dictionary<string, (QuantumSpaceInfo, DomainInfo)>(StringComparer.OrdinalIgnoreCase);
                var wbuff = new List<KeyValuePair<string, (QuantumSpaceInfo, DomainInfo)>>();
                foreach (var (n, (q, d)) in wwords)
                {
                    // Null keys are skipped rather than stored.
                    if (n is null)
                        continue;
                    // Only the "*." prefix marks a wildcard; Substring(1) keeps the dot so a
                    // suffix match cannot hit an unrelated name like "evilexample.com" against
                    // ".example.com". Exact keys overwrite any earlier entry with the same name.
                    if (n.StartsWith("*."))
                        wbuff.Add(new KeyValuePair<string, (QuantumSpaceInfo, DomainInfo)>(n.Substring(1), (q, d)));
                    else
                        words[n] = (q, d);
                }
                // Each table is replaced whole by reference, so a reader sees either the previous
                // array or the new one, never a half-filled list.
                Interlocked.Exchange(ref QuantumSpaceDomainWildcharSearch, wbuff.ToArray());
                Interlocked.Exchange(ref QuantumSpaceDomainInfo, words.ToFrozenEx());
            }
        }
        #region -= PR Functions =-
        /// <summary>
        /// Replaces '/' with '^' and '\' with "^^", so "a/b" becomes "a^b" and a service name stays
        /// a single path segment.
        /// </summary>
        private static string fixServiceNameDir(string srvName)
            => srvName?.Replace('/', '^')?.Replace("\\", "^^");
        /// <summary>
        /// Layout: DataPath/qSpaces/&lt;qSpaceId&gt;/&lt;service&gt;/files/&lt;DeploymentId&gt;,
        /// with info.bin directly in the quantum space directory.
        /// </summary>
        public static string GetQSpacesDirectory() => EnvironmentEx.PathCombineSafe([Configs.DataPath, "qSpaces"]);
        public static string GetDirectory_QSpace(long qSpaceId) => EnvironmentEx.PathCombineSafe([GetQSpacesDirectory(), qSpaceId.ToStringInvariant()]);
        /// <summary>
        /// A null service name maps to "unknownService"; names are lowercased before escaping, so
        /// "Api" and "api" share one directory.
        /// </summary>
        public static string GetDirectory_Service(long qSpaceId, string ServiceName)
            => EnvironmentEx.PathCombineSafe([GetDirectory_QSpace(qSpaceId), fixServiceNameDir(ServiceName?.ToLowerInvariant() ?? "unknownService")]);
        public static string GetDirectory_DeploymentFiles(long qSpaceId, string ServiceName, long DeploymentId) 
            => EnvironmentEx.PathCombineSafe([GetDirectory_Service(qSpaceId, ServiceName), "files", DeploymentId.ToStringInvariant()]);
        public static string GetFile_QSpaceInfo(long qSpaceId) => EnvironmentEx.PathCombineSafe([GetDirectory_QSpace(qSpaceId), "info.bin"]);
        #endregion
    }
    internal static class IncomingRequestAnalyzerMiddlewareExtensions
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static IncomingRequestAnalyzerMiddleware.Data GetRequestAnalyzerData(this HttpContext ctx)
        {
            // Returns null when the middleware stored no data for this context.
            if (IncomingRequestAnalyzerMiddleware.httpctxdata.TryGetValue(ctx, out var data))
                return data;
            return null;
        }
    }
    internal sealed class ServiceLogger
    {
        /// <summary>
        /// Holds the most recent 512 lines; each entry pushes two lines (header and text), so
        /// roughly the last 256 entries stay in memory, newest first.
        /// </summary>
        public readonly CircularBufferTS<string> CurrentLog = new CircularBufferTS<string>(512);
        public const string LogsDirName = "logs";
        public readonly QuantumSpaceInfo QuantumSpace;
        public readonly string ServiceName;
        private readonly RequestQueueConsumer<string> blazeLogConsumer;
        private readonly RequestQueueConsumer<(LogLevel loglevel, string category, string text)> logWriterRQC;
        private int logFileWriteLength = 0;
        public ServiceLogger(QuantumSpaceInfo QuantumSpace, string ServiceName)
        {
            this.QuantumSpace = QuantumSpace;
            // A null service name is labelled "** SYSTEM **" in console output and Blaze messages.
            this.ServiceName = ServiceName ?? "** SYSTEM **";
            blazeLogConsumer = new RequestQueueConsumer<string>(blazeLogConsumerHandler);
            // The writer queue has capacity 8192 and uses the DropRequest flooding protection, so
            // entries beyond that limit are discarded rather than held.
            logWriterRQC = new RequestQueueConsumer<(LogLevel loglevel, string category, string text)>(logWriterRQCWorker, 8192, RequestQueueConsumer.FloodingProtectionMethods.DropRequest);
            ReOpenLogFile();
        }
        /// <summary>
        /// TryWriteLog returns whether the writer queue accepted the entry; WriteLogAsync goes
        /// through EnqueueAsync instead.
        /// </summary>
        public bool TryWriteLog(LogLevel loglevel, string category, string text) => logWriterRQC.TryEnqueue((loglevel, category, text));
        public ValueTask WriteLogAsync(LogLevel loglevel, string category, string text) => logWriterRQC.EnqueueAsync((loglevel, category, text));
        #region -= Private Internal Functions =-
        private void ReOpenLogFile()
        {
        }
        /// <summary>
        /// Runs for each queued entry: builds a header line of UTC round-trip timestamp, short
        /// level tag and category, and a tab-indented text line, then prints, buffers and forwards
        /// both.
        /// </summary>
        private async ValueTask logWriterRQCWorker((LogLevel loglevel, string category, string text) logEntry)
        {
            var cLog = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture) + " " + getLogLevelString(logEntry.loglevel) + ": " + logEntry.category;
            var cLog2 = "\t" + logEntry.text;
            // Log to my own STDOUT
            ConsoleEx.WriteLine("[" + QuantumSpace.Name + "/" + ServiceName + "] " + cLog + Environment.NewLine + cLog2);
            // Log to CircularCache
            lock (CurrentLog) { CurrentLog.PushFront(cLog); CurrentLog.PushFront(cLog2); }
            // Reopens the log file once the written length passes 1 MiB (1,048,576).
            if (logFileWriteLength > (1024 * 1024 * 1))
            {
                ReOpenLogFile();
            }
            // Blaze Consumers
            if ((Program.BlazeTunnels?.TryGetOrDefault(QuantumSpace))?.Count > 0)
            {
                // Both lines go to the Blaze queue only when this quantum space has at least one
                // tunnel registered.
                await blazeLogConsumer.EnqueueAsync(cLog);
                await blazeLogConsumer.EnqueueAsync(cLog2);
            }
        }
        /// <summary>
        /// Receives a batch of queued lines and sends them as one NewLogMsg to every open tunnel of
        /// this quantum space, then waits one second before returning.
        /// </summary>
        private async ValueTask blazeLogConsumerHandler(ArraySegment<string> lines)
        {
            if (Program.BlazeTunnels.Count == 0 || lines == null || lines.Count == 0) return; // Nobody listening... STAHP~
            var cgroup = Program.BlazeTunnels?.TryGetOrDefault(QuantumSpace);
            // Tunnels can disappear between the worker's check and this handler running, so the
            // group is fetched again.
            if (cgroup == null) return; // nobody listening (race condition?)
            var msg = new Welbelio.Glow.API.Internal.Common.BlazeMessages.NewLogMsg()
            {
                Service = ServiceName,
                Lines = lines.ToList()
            };

            // Closed or null tunnels are skipped; a tunnel without a MainChannel contributes a
            // completed false task, and all sends are awaited together at high priority.
            await cgroup
                .Where(t => t != null && t.IsOpen)
                .Select(t => t.MainChannel?.SendMessageAsync(msg, SPChannel.MessagePriority.HighPriority).AsTask() ?? TaskEx.False)
                .ToArrayOrNull()
                .WhenAll();

            await Task.Delay(TimeSpan.FromSeconds(1));
        }
        #endregion
        public async Task GetLogsArchive(Stream onStream)
        {
        }

        /// <summary>
        /// Maps levels to short tags; any other value, such as LogLevel.None, falls back to its
        /// enum name.
        /// </summary>
        private static string getLogLevelString(LogLevel loglevel)
        {
            return loglevel switch
            {
                LogLevel.Debug => "dbg",
                LogLevel.Trace => "trace",
                LogLevel.Information => "info",
                LogLevel.Warning => "warn",
                LogLevel.Error => "err",
                LogLevel.Critical => "critical",
                _ => loglevel.ToString(),
            };
        }
    }
    /// <summary>
    /// Describes a file to send in a response; note the constructor takes ContentType before
    /// CacheControl, the reverse of the field order, and ContentEncoding defaults to null.
    /// </summary>
    public readonly struct FileSendInfo
    {
        public readonly string FilePath;
        public readonly string Checksum;
        public readonly string CacheControl;
        public readonly string ContentType;
        public readonly bool? ResponseCompression;
        public readonly string ContentEncoding;
        public readonly List<(string key, string val)> Headers;
        public FileSendInfo(string FilePath, string Checksum, string ContentType, string CacheControl, bool? ResponseCompression, List<(string key, string val)> Headers, string ContentEncoding = null) 
        {
            this.FilePath = FilePath;
            this.ContentType = ContentType;
            this.Checksum = Checksum;
            this.CacheControl = CacheControl;
            this.ResponseCompression = ResponseCompression;
            this.ContentEncoding = ContentEncoding;
            this.Headers = Headers;
        }
    }
    /// <summary>
    /// MessagePack integer keys 0 to 5 fix the serialized layout, so renumbering them breaks
    /// reading tokens serialized earlier.
    /// </summary>
    [MessagePack.MessagePackObject]
    public sealed class ClientRayLoggingToken
    {
        [MessagePack.Key(0)] public long QuantumSpaceId { get; set; }
        [MessagePack.Key(1)] public string Origin { get; set; }
        [MessagePack.Key(2)] public SDK.RayId RayId { get; set; }
        [MessagePack.Key(3)] public int ExpiresAt { get; set; }
        [MessagePack.Key(4)] public int MaxLogs { get; set; }
        [MessagePack.Key(5)] public int Nonce { get; set; }
    }
}
