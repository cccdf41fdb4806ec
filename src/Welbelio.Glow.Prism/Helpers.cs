/*
 * Shared static helpers for the request pipeline: they resolve the client IP and the quantum space
 * and domain for a host, create and cache one Fiber per quantum space, normalise version tokens,
 * join path parts, pick rate limiter partitions and forward log entries to the entity logging
 * service. Most of them read process-wide state from Registry and its Configs, and several keep
 * caches of their own: an IP-string table, object recyclers, and per-space fibers and rate
 * limiters. init_ConfigHtmls has to run before GetDefaultHtmls is used, since the configured pages
 * are stored only there. The logging helpers share one shape: check the level against the space's
 * level, submit to the logging service, then mark the request data as having logged.
 */
namespace Welbelio.Glow.Prism
{
    using System.Collections.Frozen;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;

    internal static partial class Helpers
    {
        /// <summary>
        /// The name of the default (catch all) host
        /// </summary>
        public const string DefaultHostName = "Default";

        /// <summary>
        /// Host value built from DefaultHostName and kept as one shared instance, so the catch-all
        /// host can be compared or stored as a HostString.
        /// </summary>
        public static readonly Microsoft.AspNetCore.Http.HostString DefaultHostString = new Microsoft.AspNetCore.Http.HostString(DefaultHostName);

        public const char                                            Comma = ',';
        /// <summary>
        /// Separator arrays for Split calls: '=' splits a query pair into key and value, and the
        /// path splitter accepts both forward and back slashes.
        /// </summary>
        public static readonly char[]                                queryKVSplitter = ['='];
        public static readonly char[]                                pathSplitter = ['/', '\\'];
        /// <summary>
        /// Separator between query pairs, e.g. 'a=1&amp;b=2' splits into 'a=1' and 'b=2'.
        /// </summary>
        public const           char                                  querySplitter = '&';
        /// <summary>
        /// Pool of reusable string queues; the reset action clears each queue, so a reused queue
        /// never carries parts left over from its previous use.
        /// </summary>
        public static readonly StrongObjectRecycler<Queue<string>>   cache_ArgsQueue = StrongObjectRecycler.Create<Queue<string>>((_q) => { _q.Clear(); }, 24);
        /// <summary>
        /// Page set built with no configuration, so every page in it falls back to its built-in
        /// HTML.
        /// </summary>
        private static readonly DefaultPageHTML_UTF8                 DefaultHtmls = new DefaultPageHTML_UTF8(null);
        /// <summary>
        /// Cache from a remote IPAddress object to its interned string. ConditionalWeakTable keys
        /// by reference and drops an entry once its address object is collected, so equal addresses
        /// held in different objects get separate entries.
        /// </summary>
        private static readonly ConditionalWeakTable<IPAddress,string> __ip_cache = [];
        /// <summary>
        /// Configured page set; it stays null until init_ConfigHtmls runs.
        /// </summary>
        private static DefaultPageHTML_UTF8?                         ConfigHtmls;

        /// <summary>
        /// Size constants: 80 * 1024 = 81920 bytes and 8 * 1024 * 1024 = 8388608 bytes.
        /// </summary>
        private const long const_80kb               = 80 * 1024;
        private const long const_MaxZeroPayloadLength = 8 * 1024 * 1024;

        /// <summary>
        /// Returns a weakly interned instance, so repeated equal values share one string without
        /// that string being kept alive by the intern table; null and empty input is handed back
        /// unchanged instead of being passed to WeakIntern.
        /// </summary>
        public static string WeakInternSafe(this string str)
        {
            if (!string.IsNullOrEmpty(str))
                return Microsoft.NET.StringTools.Strings.WeakIntern(str);
            return str;
        }
        /// <summary>
        /// The span overloads intern the characters directly and always return a string; an empty
        /// span gets no special case here.
        /// </summary>
        public static string WeakInternSafe(Span<char> str)
        {
            return Microsoft.NET.StringTools.Strings.WeakIntern(str);
        }
        public static string WeakInternSafe(ReadOnlySpan<char> str)
        {
            return Microsoft.NET.StringTools.Strings.WeakIntern(str);
        }

        /// <summary>
        /// Builds the configured page set from Registry.Configs.DefaultHTML; it must run before
        /// GetDefaultHtmls, and calling it again replaces the set for every later caller.
        /// </summary>
        public static void init_ConfigHtmls()
        {
            ConfigHtmls = new DefaultPageHTML_UTF8(Registry.Configs.DefaultHTML);
        }
        /// <summary>
        /// Returns the configured pages; the result is null if init_ConfigHtmls has not run yet,
        /// despite the non-null return type.
        /// </summary>
        public static DefaultPageHTML_UTF8 GetDefaultHtmls()
        {
            return ConfigHtmls!;
        }
        /// <summary>
        /// Resolves the client IP as a string, in this order: the configured forwarding headers,
        /// then X-Real-IP and X-Forwarded-For when no such headers are configured and the socket
        /// peer counts as loopback, then the socket's remote address. Returns null when the request
        /// or its connection is missing.
        /// </summary>
        internal static string? GetIpFromHttpRequest(Microsoft.AspNetCore.Http.HttpRequest? Request)
        {
            string?                                 ip = null;
            Microsoft.AspNetCore.Http.ConnectionInfo? ci = Request?.HttpContext?.Connection;
            if (ci is null)
                return null;

            // Configured forwarding headers fully replace the loopback rule below: the first
            // header, in configured order, whose first value is not blank wins, trimmed. The whole
            // value is kept, so a comma-separated list of addresses comes back as one string.
            if (Registry.Configs.ForwardedIP_Headers is not null)
            {
                foreach (string fip in Registry.Configs.ForwardedIP_Headers!)
                {
                    // FirstOrDefault takes only the first value when the same header was sent more
                    // than once.
                    if (!string.IsNullOrWhiteSpace(Request!.Headers[fip]!.FirstOrDefault()))
                    {
                        string? finalIP = Request.Headers[fip]!.FirstOrDefault().TrimOrNull();
                        if (finalIP != null)
                        {
                            ip = finalIP;
                            break;
                        }
                    }
                }
            }
            else if (ci.RemoteIpAddress.IsLoopbackEx())
            {
                // Reached only when no forwarding headers are configured and the peer is loopback:
                // X-Real-IP is preferred over X-Forwarded-For, each used as its trimmed first
                // value.
                if (!string.IsNullOrWhiteSpace(Request!.Headers["X-Real-IP"]!.FirstOrDefault()))
                    ip = Request.Headers["X-Real-IP"]!.FirstOrDefault()!.Trim();
                else if (!string.IsNullOrWhiteSpace(Request.Headers["X-Forwarded-For"]!.FirstOrDefault()))
                    ip = Request.Headers["X-Forwarded-For"]!.FirstOrDefault()!.Trim();
            }

            // No header supplied an address, so fall back to the socket address, turned into a
            // string once per IPAddress object and weakly interned so later requests carrying the
            // same object reuse that string.
            if (ip == null)
            {
                IPAddress? _ip = ci.RemoteIpAddress;
                // TryGetValue and AddOrUpdate are separate steps, so two threads may both build
                // the string; AddOrUpdate then lets the later one overwrite the entry with an
                // equal value.
                if (!__ip_cache.TryGetValue(_ip!, out ip))
                {
                    ip = WeakInternSafe(_ip.ToStringEx());
                    __ip_cache.AddOrUpdate(_ip!, ip);
                }
            }
            if (ip is { Length: > 1 } && ip[0] == ':' && ip[1] == ':')
                ip = "127.0.0.1";
            return ip;
        }


        /// <summary>
        /// Finds the quantum space for a request. When a space-selecting header is configured and
        /// headers are given, the header value is looked up in QuantumSpaces2 and a hit returns at
        /// once with domainInfo null. Otherwise the domain is read from the configured domain
        /// header, or from host when none is configured, and GetQuantumSpaceFromDomain resolves it
        /// and fills domainInfo.
        /// </summary>
        internal static QuantumSpaceInfo? GetQuantumSpace(string? host, IHeaderDictionary? headers, out DomainInfo domainInfo)
        {
            domainInfo = null!;
            if (!string.IsNullOrEmpty(Registry.Configs.ResolveQuantumSpaceFromHeader) && headers != null) {
                // Lowercased with the invariant culture before the lookup, so 'Shop' and 'shop'
                // select the same entry; a missing header turns into an empty string rather than
                // null.
                string QspaceHeaderPath = headers?[Registry.Configs.ResolveQuantumSpaceFromHeader].ToString()?.ToLowerInvariant() ?? string.Empty;
                if (Registry.QuantumSpaces2.TryGetValue(QspaceHeaderPath, out var qSpaceDyn)) {
                    domainInfo = null!;
                    return qSpaceDyn;
                }
            }

            // When a domain header is configured it replaces host entirely; host is ignored even
            // if that header is absent, and an absent header becomes an empty string.
            var host_ = string.IsNullOrEmpty(Registry.Configs.ResolveDomainFromHeader)
                ? (host ?? string.Empty)
                : (headers?[Registry.Configs.ResolveDomainFromHeader].ToString() ?? string.Empty);

            return GetQuantumSpaceFromDomain(host_, out domainInfo);
        }
        /// <summary>
        /// Resolves a domain in three steps: the exact key in QuantumSpaceDomainInfo, then the
        /// first wildcard suffix the domain ends with, compared case-insensitively in the table's
        /// enumeration order, then the default space if one is set. Returns null with domainInfo
        /// null when nothing matches and no default id exists.
        /// </summary>
        internal static QuantumSpaceInfo? GetQuantumSpaceFromDomain(string domain, out DomainInfo domainInfo)
        {
            var domains = Registry.QuantumSpaceDomainInfo;
            if (domains.TryGetValue(domain, out var domainPair)) {
                domainInfo = domainPair.domainInfo;
                return domainPair.quantumSpace;
            }

            var wildChars = Registry.QuantumSpaceDomainWildcharSearch;
            if (wildChars != null)
            {
                foreach (var wc in wildChars)
                {
                    // Suffix test: with the key 'b.c', the domain 'a.b.c' matches. The first
                    // matching entry wins, so overlapping suffixes are settled by enumeration
                    // order.
                    if (domain.EndsWithInvariant(wc.Key, caseInsensitive: true))
                    {
                        domainInfo = wc.Value.domainInfo!;
                        return wc.Value.quantumSpace;
                    }
                }
            }

            // Reached only when neither an exact domain nor any suffix matched.
            var defaultQSpaceId = Registry.DefaultQuantumSpaceId;
            if (!defaultQSpaceId.HasValue)
            {
                domainInfo = null!;
                return null;
            }

            // The default space is looked up by id and can be null if it is not in QuantumSpaces;
            // domainInfo becomes the value of its first domain entry, or null when the space has
            // no domains.
            var defaultQSpace = Registry.QuantumSpaces.TryGetOrDefault(defaultQSpaceId.Value);
            domainInfo = defaultQSpace?.Domains?.FirstOrDefault().Value!;
            return defaultQSpace;
        }
        /// <summary>
        /// Returns the space's cached fiber, creating it on first use. The lock on qspace
        /// serialises creators for the same space object, and even when two callers pass the null
        /// check, the locked lookup in FibersMQ inside the other overload hands both the same
        /// fiber, so both assign the same instance.
        /// </summary>
        internal static Fiber.Kaleidoscope.Fiber GetFiberForQSpace(QuantumSpaceInfo qspace)
        {
            if (qspace.Fiber != null) {
                return qspace.Fiber;
            }
            else {
                lock (qspace)
                {
                    return qspace.Fiber = GetFiberForQSpace(qspace.Id, qspace.Name)!;
                }
            }
        }
        /// <summary>
        /// Gets or creates the single fiber for a space id with a double-checked lookup: an
        /// unlocked TryGetOrDefault first, then a recheck under a lock on FibersMQ, so only one
        /// thread builds, starts and registers a fiber per id.
        /// </summary>
        internal static Fiber.Kaleidoscope.Fiber? GetFiberForQSpace(long qSpaceId, string qSpaceName)
        {
            var fiber = Registry.FibersMQ.TryGetOrDefault(qSpaceId);
            if (fiber == null)
            {
                lock (Registry.FibersMQ)
                {
                    if (!Registry.FibersMQ.TryGetValue(qSpaceId, out fiber))
                    {
                        // Connection settings come from Registry; the key id, signature, public
                        // key and salt are null when no AuthKey is set, and the signature is made
                        // for this entity and this space id. The space id is passed twice, as the
                        // second and the last argument.
                        fiber = new Fiber.Kaleidoscope.Fiber(
                            qSpaceName,
                            qSpaceId,
                            Registry.FiberProtocol!,
                            Registry.EntityId,
                            Registry.EntityType,
                            Registry.SystemFiberMQ.ConnectionString,
                            Registry.AuthKey?.KeyId,
                            Registry.AuthKey?.CreateConnectionSignature(Registry.EntityId, qSpaceId),
                            Registry.AuthKey?.AuthorityPublicKey,
                            Registry.AuthKey?.Salt,
                            Microsoft.Extensions.Logging.LogLevel.Debug,
                            Registry.Configs.IsP2PEnabled,
                            qSpaceId
                        );
                        // Blocks for at most five seconds waiting for the start; the fiber is
                        // registered with PushHub and added to FibersMQ whether or not the start
                        // finished in that time. If the start task faults within the wait, Wait
                        // throws here and the fiber is neither registered nor stored.
                        fiber.StartAsync().Wait(TimeSpan.FromSeconds(5));
                        PushHub.Bus.Register(fiber, qSpaceId);
                        // Added to FibersMQ last and inside the lock, so no lookup can find the
                        // fiber before it has been started and registered.
                        Registry.FibersMQ.Add(qSpaceId, fiber);
                    }
                }
            }
            return fiber;
        }

        /// <summary>
        /// True when GetVersion accepts the text.
        /// </summary>
        public static bool IsValidVersion(string? text) {
            return GetVersion(text) != null;
        }
        /// <summary>
        /// Try-pattern form: result holds the normalised version, or null when false is returned.
        /// </summary>
        public static bool GetVersion(string? text, out string result) {
            result = GetVersion(text)!;
            return result != null;
        }
        /// <summary>
        /// Normalises a version token that must start with 'v' or 'V' after trimming; dots become
        /// underscores. If the whole trimmed token, prefix included, already fits
        /// DottedVersionCharacterSet, the original text is returned with its prefix kept. Otherwise
        /// the prefix is dropped and the remainder must fit the set, e.g. 'v1.2' gives '1_2' when
        /// digits and dots are in the set and 'v' is not.
        /// </summary>
        public static string? GetVersion(string? text)
        {
            if (text == null)
                return null;
            var textSpan = text.AsSpan().Trim();
            if (textSpan == null || textSpan.Length < 1)
                return null;

            if (textSpan[0] != 'v' && textSpan[0] != 'V')
                return null;

            if (textSpan.IsCharacterSet(Glow.API.Internal.Helpers.NamingHelpers.DottedVersionCharacterSet)) {
                return text.Replace(".", "_");
            }

            // A bare 'v' leaves nothing after the prefix and is rejected.
            textSpan = textSpan.Slice(1);
            if (textSpan.Length == 0)
                return null;

            if (!textSpan.IsCharacterSet(Glow.API.Internal.Helpers.NamingHelpers.DottedVersionCharacterSet))
                return null;

            return textSpan.ToString().Replace('.', '_');
        }
        /// <summary>
        /// Joins the queue's parts with '/', skipping null or empty parts, and wraps the result in
        /// the optional prefix and suffix, which are added as given with no separator of their own.
        /// Example: prefix '/', parts 'api', 'v1', 'users' and no suffix give '/api/v1/users'. The
        /// queue is only enumerated, not dequeued, so it keeps its contents.
        /// </summary>
        public static string BuildPathFromPart(Queue<string> args, string? prefix = null, string? suffix = null) {
            // The ZString builder must be disposed to give back its buffer; the using declaration
            // does that at method exit, after ToString has produced the result.
            using var stringBuilder = Cysharp.Text.ZString.CreateStringBuilder(true);
            if (prefix != null)
                stringBuilder.Append(prefix);

            int i = 0;
            // No '/' is written after the part at the last position of the queue.
            int lastIndex = args.Count - 1;
            foreach (var arg in args) {
                if (arg is null || arg.Length == 0)
                    continue;

                stringBuilder.Append(arg);
                if (i != lastIndex)
                    stringBuilder.Append('/');
                ++i;
            }
            if (suffix != null)
                stringBuilder.Append(suffix);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Thin wrapper that forwards every argument to fiber.CallAsync by name; the reply arrives
        /// as the FiberMsg of the returned ValueTask, and cancellation and timeout handling are
        /// left to CallAsync.
        /// </summary>
        internal static ValueTask<SDK.Fiber.FiberMsg> go(Fiber.Kaleidoscope.Fiber fiber, AsyncRef<uint>? ResponseProducerId, SDK.PhotonActionRequest photonRequest, uint preferredConsumer, string fiber_routingKey, string? fiberExchangeName, TimespanEx? timeout, int delivery_retries, bool doNotUseP2P, CancellationToken cancellationToken) {
            return fiber.CallAsync(
                PreferredConsumer: preferredConsumer,
                Message: photonRequest,
                cancellationToken: cancellationToken,
                ExchangeName: fiberExchangeName,
                RoutingKey: fiber_routingKey,
                ResponseProducerId: ResponseProducerId,
                Timeout: timeout,
                DeliveryRetries: delivery_retries,
                doNotUseP2P: doNotUseP2P
            );
        }

        /// <summary>
        /// Pool of request objects; the lambda resets each recycled object through Reset.
        /// </summary>
        static readonly StrongObjectRecycler<SDK.PhotonActionRequest> cached_PhotonRestRequest = StrongObjectRecycler.Create((SDK.PhotonActionRequest _obj) => _obj.Reset(), 24);

        /// <summary>
        /// Builds an immutable domain table from an update message: each entry's certificate
        /// fields, transport-security setting and default service are copied into a local
        /// DomainInfo, and its certificate is loaded. An entry whose copy or certificate load
        /// throws is reported and left out, so one bad domain does not stop the rest. Null input
        /// gives an empty table.
        /// </summary>
        public static FrozenDictionary<string, DomainInfo> CreateNewDomainSet(Dictionary<string, Glow.API.Internal.Lighthouse.FiberMessages.DomainInfo>? updateReq) {
            var domains = new Dictionary<string, DomainInfo>();
            if (updateReq != null) {
                foreach (var domain in updateReq!) {
                    try {
                        var domainInfo2 = new DomainInfo() {
                            CertificateId = domain.Value.CertificateId,
                            CertificateDeploymentVersion = domain.Value.CertificateDeploymentVersion,
                            CertificateType = domain.Value.CertificateType,
                            CertificatePassword = domain.Value.CertificatePassword,
                            CertificateFileData = domain.Value.CertificateFileData,
                            StrictTransportSecurity = domain.Value.StrictTransportSecurity,
                            DefaultService = domain.Value.DefaultService,
                        };
                        domainInfo2.LoadCertificate();
                        // Reached only after LoadCertificate succeeded. Keys are interned with
                        // string.Intern, which keeps them for the life of the process, unlike the
                        // weak interning used elsewhere in this class.
                        domains.Add(string.Intern(domain.Key), domainInfo2);
                    }
                    catch (Exception _ex) {
                        // The assert carries the exception and the domain key; nothing is
                        // rethrown, so the loop goes on with the next domain.
                        Welbelio.DebugEx.Assert(_ex, "Unable to setup domain '" + domain.Key + "'");
                    }
                }
            }
            // The result is a FrozenDictionary and cannot be changed after this point; a new
            // update needs a new table.
            return domains.ToFrozenEx();
        }
        /// <summary>
        /// Returns the limiter partition for one route call, or null when the route names no policy
        /// or no limiter exists for it. Limiter state lives on the space under a
        /// 'service|module|action' key and is created on first use from the service's named policy;
        /// a missing service or policy passes null to CreateRateLimiterInfo.
        /// </summary>
        public static System.Threading.RateLimiting.RateLimiter? GetRateLimiterInfo(QuantumSpaceInfo qspace, Prism.REST.RESTRouter.ServiceInfo? srvInfo, string policy, SDK.HologramDescriptors.Prism.RestRoute hook, string? IP, Prism.REST.Middleware.IncomingRequestAnalyzerMiddleware.Data? data)
        {
            if (string.IsNullOrWhiteSpace(policy)) 
                return null;            
            
            // Interpolating a null part yields an empty segment, e.g. a missing module name gives
            // 'svc||act'.
            string key = $"{hook?.ServiceName}|{hook?.ModuleName}|{hook?.ActionName}";
            if (!qspace.TryGetRateLimiterInfo(key, out var rateLimiter)) {
                rateLimiter = qspace.CreateRateLimiterInfo(key, srvInfo?.RateLimit_Policies?.TryGetOrDefault(policy));
            }

            // Without a limiter the call is not rate limited and null is returned.
            if (rateLimiter == null) 
                return null;            
            
            // The partition key starts null; concatenating a string onto null treats it as empty,
            // so the IP branch yields 'ip:<address>,'.
            string? FilterKey = null;
            // JWT partitioning applies only when request data, its claims and the JWT flag are all
            // present; it then takes precedence and the IP branch is skipped even if no user key
            // is found, leaving the key null. The user key is the 'sub' claim, or else a 64-bit
            // hash of the email or email_verified claim, giving 'jwt:<key>,'.
            if (data!= null && rateLimiter.PolicyDescriptor.PartitionKeySources.HasFlag(SDK.RateLimitPartitionKeySources.JWT_Claims) && data.JwtTokenClaims != null)
            {
                string? userKey = data.JwtTokenClaims.TryGetOrDefault("sub") ??
                                  data.JwtTokenClaims.TryGetOrDefault("sub") ??
                                  (data.JwtTokenClaims.TryGetOrDefault("email") ?? data.JwtTokenClaims.TryGetOrDefault("email_verified"))?.ComputeSimpleUHash64().ToString();
                if (userKey != null)
                    FilterKey += "jwt:" + userKey + ",";
            }
            else if (rateLimiter.PolicyDescriptor.PartitionKeySources.HasFlag(SDK.RateLimitPartitionKeySources.IP))
            {
                FilterKey += "ip:" + IP + ",";
            }
            // A null key reaches GetLimiter when no partition source applied.
            return rateLimiter.GetLimiter(FilterKey);
        }

        /// <summary>
        /// Combines four hashed seeds with XOR and returns the decimal text of the result. XOR
        /// ignores order, so swapping two seeds yields the same fingerprint.
        /// </summary>
        public static string ComputeClientFingerprint(string? seed1, string? seed2, string? seed3, string? seed4) {
            return (seed1.ComputeSimpleUHash64() ^ seed2.ComputeSimpleUHash64() ^ seed3.ComputeSimpleUHash64() ^ seed4.ComputeSimpleUHash64()).ToString();
        }

        /// <summary>
        /// Serialises an exception chain to JSON by recursion. The inner exception is embedded as
        /// the JSON string returned by the recursive call, not as a nested object, and the chain
        /// ends at the first null inner exception.
        /// </summary>
        internal static string? getExceptionJson(Exception? ex)
        {
            if (ex is null) 
                return null;
            
            return new {
                Name = ex.GetType().FullName,
                Message = ex.Message,
                StackTrace = ex.StackTrace,
                InnerException = getExceptionJson(ex?.InnerException)
            }.ToJSON(false, false, true)!;
        }

        /// <summary>
        /// Decides whether a level passes by comparing it with the space's level, or with
        /// LogLevel.None when there is no space. With no logging service registered it returns
        /// false, so every level-checked helper below drops its entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool logLevelFilter(QuantumSpaceInfo? qSpace, Microsoft.Extensions.Logging.LogLevel level)
        {
            return Registry.EntityLoggingService?.LogLevelFilter(level, qSpace is null ? Microsoft.Extensions.Logging.LogLevel.None : qSpace.LogLevel) ?? false;
        }

        /// <summary>
        /// Submits with no level check and is otherwise the same as log; without a logging service
        /// it only marks the request data.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void logUnfiltered(
            Microsoft.Extensions.Logging.LogLevel logLevel,
            QuantumSpaceInfo? qSpace,
            REST.Middleware.IncomingRequestAnalyzerMiddleware.Data? data,
            string serviceName,
            ref SDK.PhotonId photonId,
            string message,
            Dictionary<string, string>? properties = null,
            object? state = null,
            string? stateJson = null,
            Exception?exception = null,
            string? moduleName = null,
            string? actionName = null,
            DateTime? timestamp = null,
            string? category = null,
            bool isClientSide = false,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.EntryInfoDescriptor? entryInfo = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.ExitInfoDescriptor? exitInfo = null,
            string? app_userid = null,
            string? app_username = null,
            string? app_useremail = null,
            bool inspecting = false,
            bool isEnrichment = false
        )
        {
            // Arguments follow SubmitLog's positional order: the category falls back to 'REST
            // (HTTP)', the space id to 0 when there is no space, and the null and default slots
            // leave those SubmitLog parameters empty.
            if (Registry.EntityLoggingService is { } ls)
                ls.SubmitLog(
                    logLevel,
                    qSpace?.Id ?? 0,
                    serviceName,
                    photonId,
                    category ?? "REST (HTTP)",
                    message,
                    state,
                    exception,
                    moduleName,
                    actionName,
                    timestamp,
                    stateJson,
                    null,
                    null,
                    null,
                    default,
                    isEnrichment,
                    default,
                    properties,
                    isClientSide,
                    entryInfo,
                    exitInfo,
                    app_userid,
                    app_username,
                    app_useremail
                );

            // Runs outside the service check, so the request data is marked as having logged even
            // when no service received the entry.
            data?.MarkLoggingEmitted();
        }

        /// <summary>
        /// Level-checked submit: the entry is dropped when the filter rejects its level, unless
        /// inspecting is set. Unlike the fixed-level helpers below, it forwards isClientSide and
        /// the app user id, name and email.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void log(
            Microsoft.Extensions.Logging.LogLevel logLevel,
            QuantumSpaceInfo? qSpace,
            REST.Middleware.IncomingRequestAnalyzerMiddleware.Data? data,
            string serviceName,
            ref SDK.PhotonId photonId,
            string message,
            Dictionary<string, string>? properties = null,
            object? state = null,
            string? stateJson = null,
            Exception? exception = null,
            string? moduleName = null,
            string? actionName = null,
            DateTime? timestamp = null,
            string? category = null,
            bool isClientSide = false,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.EntryInfoDescriptor? entryInfo = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.ExitInfoDescriptor? exitInfo = null,
            string? app_userid = null,
            string? app_username = null,
            string? app_useremail = null,
            bool inspecting = false,
            bool isEnrichment = false
        )
        {
            // inspecting bypasses only the level filter; a missing logging service still drops the
            // entry.
            if (!logLevelFilter(qSpace, logLevel) && !inspecting)
                return;

            if (Registry.EntityLoggingService is {} ls)
                ls.SubmitLog(
                    logLevel,
                    qSpace?.Id ?? 0,
                    serviceName,
                    photonId,
                    category ?? "REST (HTTP)",
                    message,
                    state,
                    exception,
                    moduleName,
                    actionName,
                    timestamp,
                    stateJson,
                    null,
                    null,
                    null,
                    default,
                    isEnrichment,
                    default,
                    properties,
                    isClientSide,
                    entryInfo,
                    exitInfo,
                    app_userid,
                    app_username,
                    app_useremail
                );

            data?.MarkLoggingEmitted();
        }

        /// <summary>
        /// Fixed Trace-level helper: there is no inspecting override, isClientSide is always false
        /// and no app user fields are sent. logDebug, logInfo, logWarning and logError below repeat
        /// this body with their own level.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void logTrace(
            QuantumSpaceInfo? qSpace,
            REST.Middleware.IncomingRequestAnalyzerMiddleware.Data? data,
            string serviceName,
            ref SDK.PhotonId photonId,
            string message,
            Dictionary<string, string>? properties = null,
            object? state = null,
            string? stateJson = null,
            System.Exception? exception = null,
            string? moduleName = null,
            string? actionName = null,
            DateTime? timestamp = null,
            string? category = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.EntryInfoDescriptor? entryInfo = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.ExitInfoDescriptor? exitInfo = null,
            bool isEnrichment = false
        )
        {
            // Returning here also skips MarkLoggingEmitted, so a filtered-out entry leaves the
            // request data unmarked.
            if (!logLevelFilter(qSpace, Microsoft.Extensions.Logging.LogLevel.Trace))
                return;

            if (Registry.EntityLoggingService is {} ls)
                ls.SubmitLog(
                    Microsoft.Extensions.Logging.LogLevel.Trace,
                    qSpace?.Id ?? 0,
                    serviceName,
                    photonId,
                    category ?? "REST (HTTP)",
                    message,
                    state,
                    exception,
                    moduleName,
                    actionName,
                    timestamp,
                    stateJson,
                    null,
                    null,
                    null,
                    default,
                    isEnrichment,
                    default,
                    properties,
                    false,
                    entryInfo,
                    exitInfo
                );


            data?.MarkLoggingEmitted();
        }

        /// <summary>
        /// Debug counterpart of logTrace; the level given to the filter and the one given to
        /// SubmitLog have to stay the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void logDebug(
            QuantumSpaceInfo? qSpace,
            REST.Middleware.IncomingRequestAnalyzerMiddleware.Data? data,
            string serviceName,
            ref SDK.PhotonId photonId,
            string message,
            Dictionary<string, string>? properties = null,
            object? state = null,
            string? stateJson = null,
            System.Exception? exception = null,
            string? moduleName = null,
            string? actionName = null,
            DateTime? timestamp = null,
            string? category = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.EntryInfoDescriptor? entryInfo = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.ExitInfoDescriptor? exitInfo = null,
            bool isEnrichment = false
        )
        {
            if (!logLevelFilter(qSpace, Microsoft.Extensions.Logging.LogLevel.Debug))
                return;

            if (Registry.EntityLoggingService is {} ls)
                ls.SubmitLog(
                     Microsoft.Extensions.Logging.LogLevel.Debug,
                     qSpace?.Id ?? 0,
                     serviceName,
                     photonId,
                     category ?? "REST (HTTP)",
                     message,
                     state,
                     exception,
                     moduleName,
                     actionName,
                     timestamp,
                     stateJson,
                     null,
                     null,
                     null,
                     default,
                     isEnrichment,
                     default,
                     properties,
                     false,
                     entryInfo,
                     exitInfo
                 );

            data?.MarkLoggingEmitted();
        }

        /// <summary>
        /// Information counterpart of logTrace, with the same filter-then-submit-then-mark order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void logInfo(
            QuantumSpaceInfo? qSpace,
            REST.Middleware.IncomingRequestAnalyzerMiddleware.Data? data,
            string serviceName,
            ref SDK.PhotonId photonId,
            string message,
            Dictionary<string, string>? properties = null,
            object? state = null,
            string? stateJson = null,
            System.Exception? exception = null,
            string? moduleName = null,
            string? actionName = null,
            DateTime? timestamp = null,
            string? category = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.EntryInfoDescriptor? entryInfo = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.ExitInfoDescriptor? exitInfo = null,
            bool isEnrichment = false
        )
        {
            if (!logLevelFilter(qSpace, Microsoft.Extensions.Logging.LogLevel.Information))
                return;

            if (Registry.EntityLoggingService is {} ls)
                ls.SubmitLog(
                    Microsoft.Extensions.Logging.LogLevel.Information,
                    qSpace?.Id ?? 0,
                    serviceName,
                    photonId,
                    category ?? "REST (HTTP)",
                    message,
                    state,
                    exception,
                    moduleName,
                    actionName,
                    timestamp,
                    stateJson,
                    null,
                    null,
                    null,
                    default,
                    isEnrichment,
                    default,
                    properties,
                    false,
                    entryInfo,
                    exitInfo
                );

            data?.MarkLoggingEmitted();
        }

        /// <summary>
        /// Warning counterpart of logTrace, with the same filter-then-submit-then-mark order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void logWarning(
            QuantumSpaceInfo? qSpace,
            REST.Middleware.IncomingRequestAnalyzerMiddleware.Data? data,
            string serviceName,
            ref SDK.PhotonId photonId,
            string message,
            Dictionary<string, string>? properties = null,
            object? state = null,
            string? stateJson = null,
            System.Exception? exception = null,
            string? moduleName = null,
            string? actionName = null,
            DateTime? timestamp = null,
            string? category = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.EntryInfoDescriptor? entryInfo = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.ExitInfoDescriptor? exitInfo = null,
            bool isEnrichment = false
        )
        {
            if (!logLevelFilter(qSpace, Microsoft.Extensions.Logging.LogLevel.Warning))
                return;

            if (Registry.EntityLoggingService is {} ls)
                ls.SubmitLog(
                    Microsoft.Extensions.Logging.LogLevel.Warning,
                    qSpace?.Id ?? 0,
                    serviceName,
                    photonId,
                    category ?? "REST (HTTP)",
                    message,
                    state,
                    exception,
                    moduleName,
                    actionName,
                    timestamp,
                    stateJson,
                    null,
                    null,
                    null,
                    default,
                    isEnrichment,
                    default,
                    properties,
                    false,
                    entryInfo,
                    exitInfo
                );

            data?.MarkLoggingEmitted();
        }

        /// <summary>
        /// Error counterpart of logTrace; as in the others, a space whose level rejects Error drops
        /// the entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static void logError(
            QuantumSpaceInfo? qSpace,
            REST.Middleware.IncomingRequestAnalyzerMiddleware.Data? data,
            string serviceName,
            ref SDK.PhotonId photonId,
            string message,
            Dictionary<string, string>? properties = null,
            object? state = null,
            string? stateJson = null,
            System.Exception? exception = null,
            string? moduleName = null,
            string? actionName = null,
            DateTime? timestamp = null,
            string? category = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.EntryInfoDescriptor? entryInfo = null,
            Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg.ExitInfoDescriptor? exitInfo = null,
            bool isEnrichment = false
        )
        {
            if (!logLevelFilter(qSpace, Microsoft.Extensions.Logging.LogLevel.Error))
                return;

            if (Registry.EntityLoggingService is {} ls)
                ls.SubmitLog(
                    Microsoft.Extensions.Logging.LogLevel.Error,
                    qSpace?.Id ?? 0,
                    serviceName,
                    photonId,
                    category ?? "REST (HTTP)",
                    message,
                    state,
                    exception,
                    moduleName,
                    actionName,
                    timestamp,
                    stateJson,
                    null,
                    null,
                    null,
                    default,
                    isEnrichment,
                    default,
                    properties,
                    false,
                    entryInfo,
                    exitInfo
                );

            data?.MarkLoggingEmitted();
        }

        /// <summary>
        /// Fills a fixed 500 page template with the message, ray id and stack trace, each
        /// HTML-encoded before insertion so characters such as '&lt;' show as text. stackTrace must
        /// not be null, because Replace is called on it.
        /// </summary>
        public static string? BuildDeveloperErrorPage(string rayId, string errorMessage, string? stackTrace) {
            StringBuilder error_page_stringBuilder = new StringBuilder(@"<!DOCTYPE HTML PUBLIC \""-//IETF//DTD HTML 2.0//EN\""><html><head><title>500 Internal Server Error</title></head><body style=""font-size: 0.9rem;""><h1>500 Internal Server Error</h1><p>Error : <span style=""color: #D00;font-size: 1.05rem;"">@@@ERROR_MESSAGE@@@</span></p><p>Ray Id : @@@RAYID@@@</p><div>Stacktrace :</div><div style=""padding-left: 10px; white-space: nowrap; opacity:0.65;"">@@@STACKTRACE@@@</div></body></html>");
            error_page_stringBuilder.Replace("@@@ERROR_MESSAGE@@@", WebUtility.HtmlEncode(errorMessage));
            error_page_stringBuilder.Replace("@@@RAYID@@@", WebUtility.HtmlEncode(rayId));
            // Order matters: CRLF is first folded to LF so each line break yields a single
            // '<br/>', and encoding runs before the '<br/>' tags are added, so the tags stay
            // markup. E.g. 'a<b\r\nc' becomes 'a&lt;b<br/>c'.
            error_page_stringBuilder.Replace("@@@STACKTRACE@@@", WebUtility.HtmlEncode(stackTrace!.Replace("\r\n", "\n")).Replace("\n", "<br/>"));

            return error_page_stringBuilder.ToString();
        }

        /// <summary>
        /// Method-name equality: a reference check first, which hits when both sides are the same
        /// instance such as a shared HttpMethods constant, then a case-insensitive ordinal compare.
        /// Two nulls count as equal; null against a name does not.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool gp(string? methodA, string? methodB)
        {
            return ReferenceEquals(methodA, methodB) || (StringComparer.OrdinalIgnoreCase.Equals(methodA, methodB));
        }

        /// <summary>
        /// Maps an HTTP method name to the SDK enum, ignoring case, e.g. 'post' gives POST. TRACE,
        /// CONNECT, null and any unknown name all give NONE, and QUERY is matched by its literal
        /// name.
        /// </summary>
        public static SDK.Methods GetSdkMethodFromString(string? reqMethod)
        {
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Get))
                return SDK.Methods.GET;
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Post))
                return SDK.Methods.POST;
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Put))
                return SDK.Methods.PUT;
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Delete))
                return SDK.Methods.DELETE;
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Patch))
                return SDK.Methods.PATCH;
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Options))
                return SDK.Methods.OPTIONS;
            if (gp(reqMethod, "QUERY"))
                return SDK.Methods.QUERY;
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Head))
                return SDK.Methods.HEAD;
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Trace))
                return SDK.Methods.NONE;
            if (gp(reqMethod, Microsoft.AspNetCore.Http.HttpMethods.Connect))
                return SDK.Methods.NONE;

            return SDK.Methods.NONE;
        }

        /// <summary>
        /// Error and status pages, each taken from the given configuration when set there and from
        /// built-in HTML otherwise; a null configuration selects every built-in page. The byte
        /// pages are UTF-8 encoded once, when the object is built.
        /// </summary>
        public sealed class DefaultPageHTML_UTF8(Configs.DefaultPageHTMLs? htmls) {
            /// <summary>
            /// Field initialisers read the primary-constructor parameter, so the choice is made per
            /// page: a configuration that sets only NotFound still gets built-in pages for the
            /// rest.
            /// </summary>
            public readonly ReadOnlyMemory<byte> NotFound = System.Text.Encoding.UTF8.GetBytes(htmls?.NotFound ?? "<!DOCTYPE html><html> <head> <title>404 Not Found</title> <meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1\" /> <style type=\"text/css\"> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Not Found</h1> <p>The resource you are trying to access cannot be located.</p> </article><br/><span style=\"font-size: 0.65rem;\">Powered by <a href=\"https://www.platform.example\">Welbelio Glow</a></span> </body></html>");
            public readonly ReadOnlyMemory<byte> Maintenance = System.Text.Encoding.UTF8.GetBytes(htmls?.Maintenance ?? "<!DOCTYPE html><html> <head> <title>Site is down for maintenance</title> <meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1\" /> <style type=\"text/css\"> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Site is temporarily unavailable</h1> <p>Scheduled maintenance is currently in progress.<br/>Please check back soon.</p> <p>We apologize for any inconvenience.</p></article><br/><span style=\"font-size: 0.65rem;\">Powered by <a href=\"https://www.platform.example\">Welbelio Glow</a></span> </body></html>");
            public readonly ReadOnlyMemory<byte> ServiceUnavailable = System.Text.Encoding.UTF8.GetBytes(htmls?.ServiceUnavailable ?? "<!DOCTYPE html><html> <head> <title>503 Service Unavailable</title> <meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1\" /> <style type=\"text/css\"> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Service Unavailable</h1> <p>The server is temporarily unable to service your request due to maintenance downtime or capacity problems.<br/>Please try again later.</p> <p>We apologize for any inconvenience.</p></article><br/><span style=\"font-size: 0.65rem;\">Powered by <a href=\"https://www.platform.example\">Welbelio Glow</a></span> </body></html>");
            public readonly ReadOnlyMemory<byte> QuantumSpaceDisabled = System.Text.Encoding.UTF8.GetBytes(htmls?.QuantumSpaceDisabled ?? "<!DOCTYPE html><html> <head> <title>503 Service Unavailable</title> <meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1\" /> <style type=\"text/css\"> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Service Unavailable</h1> <p>The server is temporarily disabled and cannot service your request.<br/>Please try again later.</p> <p>We apologize for any inconvenience.</p></article><br/><span style=\"font-size: 0.65rem;\">Powered by <a href=\"https://www.platform.example\">Welbelio Glow</a></span> </body></html>");
            public readonly ReadOnlyMemory<byte> TooManyRequests = System.Text.Encoding.UTF8.GetBytes(htmls?.TooManyRequests ?? "<!DOCTYPE html><html> <head> <title>429 Too Many Requests</title> <meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1\" /> <style type=\"text/css\"> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; text-align: center; } article { display: block; text-align: center; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2;  } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Too Many Requests</h1> <p>The user or device has sent too many requests.<br/>Please try again later.</p></article><br/><span style=\"font-size: 0.65rem;\">Powered by <a href=\"https://www.platform.example\">Welbelio Glow</a></span> </body></html>");
            /// <summary>
            /// Kept as text rather than bytes; the built-in page contains the literal marker
            /// [[RAYID]], while a configured page is used exactly as given.
            /// </summary>
            public readonly string        InternalServerError = htmls?.InternalServerError ?? "<!DOCTYPE html><html> <head> <title>500 Internal Server Error</title> <meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1\" /> <style type=\"text/css\"> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Internal Server Error</h1> <p>An unexpected error has occurred. Our team has been alerted, and we're working to fix the issue.<br/>Please try again later, we apologize for any inconvenience.<br/><span style=\"font-size: 0.65rem; color:#779;\">Ray-Id: [[RAYID]]</span></p></article><br/><span style=\"font-size: 0.65rem;\">Powered by <a href=\"https://www.platform.example\">Welbelio Glow</a></span> </body></html>";
        }
    }
}
