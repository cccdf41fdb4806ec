/*
 * Holds helper classes for the static Program class. The first group reads single fields from
 * metrics samples and tests values, splitting samples by entity type (Prism or Firefly). Other
 * small classes each hold one value that a single method reads: a role or user for an insert, a
 * public key to compare, a quantum space whose child Ids are queried, or a log message to send.
 * WebHostPortConfigurator checks candidate ports and registers Kestrel HTTP and HTTPS endpoints.
 * CertRefreshContext finds expiring Let's Encrypt certificates and the spaces they affect. A
 * hand-written async state machine answers Blaze info requests synchronously.
 */
using Certes;
using Certes.Acme;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.Server.Kestrel.Https;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;
using static Welbelio.Database;
using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;
using Welbelio.Glow.Base;
using Welbelio.Services.Glow.Report.v1.API;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.FiberBusses;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.RateLimiting;
using System.Threading.Tasks;
using BlazeMessages = Welbelio.Glow.API.Internal.Common.BlazeMessages;
using PingRequest = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping.Request;

namespace Welbelio.Glow.Lighthouse;

public static partial class Program
{
    private sealed partial class MetricsSelectors
    {
        /// <summary>
        /// Each selector reads one field or tests one value, with no side effects, so each can be
        /// passed as a delegate to LINQ calls over sample collections.
        /// </summary>
        internal uint GetMemoryUsedMb(QuantumSpaceInfo.TempMetricsSample s) => s.Memory_Used_MB;

        /// <summary>
        /// Zero returns false, so a filter built on this keeps only samples that actually reported
        /// memory use.
        /// </summary>
        internal bool IsMemoryUsedNonZero(uint s) => s != 0u;

        internal float GetDiskFree(QuantumSpaceInfo.TempMetricsSample s) => s.Disk_Free;

        /// <summary>
        /// Zero passes and only negative values are rejected, so a disk with no free space still
        /// counts as a valid reading.
        /// </summary>
        internal bool IsDiskFreeNonNegative(float s) => s >= 0f;

        internal float GetDiskUsage(QuantumSpaceInfo.TempMetricsSample s) => s.Disk_Usage;

        internal bool IsDiskUsageNonNegative(float s) => s >= 0f;

        /// <summary>
        /// Request duration pairs with Prism samples here, while database query duration pairs with
        /// Firefly samples further down.
        /// </summary>
        internal bool IsPrismSample(QuantumSpaceInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Prism;

        internal MetricsPercentiles1<uint> GetRequestDuration(QuantumSpaceInfo.TempMetricsSample s) => s.RequestDuration;

        internal bool IsFireflySample(QuantumSpaceInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Firefly;

        internal MetricsPercentiles1<uint> GetDbQueryDuration(QuantumSpaceInfo.TempMetricsSample s) => s.DBQueryDuration;

        /// <summary>
        /// These action-level members repeat the sample-level pattern for the per-action sample
        /// type: Prism for request timings, Firefly for database timings.
        /// </summary>
        internal bool IsPrismActionSample(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Prism;

        internal MetricsPercentiles1<uint> GetActionRequestDuration(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.RequestDuration;

        internal bool IsPrismActionSampleForRequests(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Prism;

        internal MetricsPercentiles1<uint> GetActionRequestDurationSeries(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.RequestDuration;

        internal bool IsFireflyActionSample(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Firefly;

        internal MetricsPercentiles1<uint> GetActionDbQueryDuration(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.DBQueryDuration;

        internal bool IsFireflyActionSampleForDb(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Firefly;

        internal MetricsPercentiles1<uint> GetActionDbQueryDurationSeries(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.DBQueryDuration;

        internal bool IsNonZeroRequestCount(uint x) => x != 0u;

        internal bool IsNonZeroBlockedCount(uint x) => x != 0u;

        internal ulong GetActionRequestCount(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s) => s.RequestCount;

        /// <summary>
        /// Non-Prism samples yield 0, so a sum over mixed samples counts only Prism requests; for
        /// example, Prism 10 and Firefly 7 sum to 10.
        /// </summary>
        internal ulong GetPrismActionRequestCount(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.RequestCount : 0ul;

        /// <summary>
        /// The status-code getters follow the same rule, and the 0u fallback widens to ulong to
        /// match the Prism branch.
        /// </summary>
        internal ulong GetActionStatus000Count(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.ResponseStatusCodes_000 : 0u;

        internal ulong GetActionStatus2xxCount(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.ResponseStatusCodes_2xx : 0u;

        internal ulong GetActionStatus4xxCount(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.ResponseStatusCodes_4xx : 0u;

        internal ulong GetActionStatus5xxCount(QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.ResponseStatusCodes_5xx : 0u;

        /// <summary>
        /// Both predicates share the same body: true for any nonzero count.
        /// </summary>
        internal bool IsNonZeroActionStatusA(uint x) => x != 0u;

        internal bool IsNonZeroActionStatusB(uint x) => x != 0u;

        /// <summary>
        /// Unlike GetPrismActionRequestCount, this takes the count from every sample whatever its
        /// entity type.
        /// </summary>
        internal ulong GetRequestCount(QuantumSpaceInfo.TempMetricsSample s) => s.RequestCount;

        internal bool IsPrismSampleForCount(QuantumSpaceInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Prism;

        internal string GetEntityIdForRequests(QuantumSpaceInfo.TempMetricsSample x) => x.EntityId;

        /// <summary>
        /// Takes the highest count in each entity's group instead of a sum; samples 5, 9 and 7 for
        /// one entity yield 9. Groups produced by GroupBy always hold at least one element, so Max
        /// has something to compare.
        /// </summary>
        internal ulong GetMaxRequestCount(IGrouping<string, QuantumSpaceInfo.TempMetricsSample> g) => g.Max(s => s.RequestCount);

        internal bool IsPrismSampleForBlocked(QuantumSpaceInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Prism;

        internal string GetEntityIdForBlocked(QuantumSpaceInfo.TempMetricsSample x) => x.EntityId;

        /// <summary>
        /// The blocked-request count uses the same per-entity maximum as the request count above.
        /// </summary>
        internal ulong GetMaxBlockedRequestCount(IGrouping<string, QuantumSpaceInfo.TempMetricsSample> g) => g.Max(s => s.BlockedRequestCount);

        internal bool IsPrismSampleForDuration(QuantumSpaceInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Prism;

        internal MetricsPercentiles1<uint> GetRequestDurationForGroup(QuantumSpaceInfo.TempMetricsSample s) => s.RequestDuration;

        /// <summary>
        /// Returns a status count only for Prism samples and 0 for every other entity type, so a
        /// sum across all entities stays Prism-only.
        /// </summary>
        internal ulong GetStatus000Count(QuantumSpaceInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.ResponseStatusCodes_000 : 0u;

        internal ulong GetStatus2xxCount(QuantumSpaceInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.ResponseStatusCodes_2xx : 0u;

        internal ulong GetStatus4xxCount(QuantumSpaceInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.ResponseStatusCodes_4xx : 0u;

        internal ulong GetStatus5xxCount(QuantumSpaceInfo.TempMetricsSample s)
            => s.EntityType == EntityTypes.Prism ? s.ResponseStatusCodes_5xx : 0u;

        internal bool IsFireflySampleForNetwork(QuantumSpaceInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Firefly;

        internal MetricsPercentiles1<uint> GetDbQueryDurationForNetwork(QuantumSpaceInfo.TempMetricsSample s) => s.DBQueryDuration;

        /// <summary>
        /// Network counters are read from every sample with no entity-type check.
        /// </summary>
        internal ulong GetNetworkTx(QuantumSpaceInfo.TempMetricsSample s) => s.NetworkTx;

        internal ulong GetNetworkRx(QuantumSpaceInfo.TempMetricsSample s) => s.NetworkRx;

        internal bool IsPrismSampleForConnections(QuantumSpaceInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Prism;

        internal string GetEntityIdForConnections(QuantumSpaceInfo.TempMetricsSample x) => x.EntityId;

        /// <summary>
        /// Takes the peak connected-client count within one entity's group of samples.
        /// </summary>
        internal uint GetMaxConnectedClients(IGrouping<string, QuantumSpaceInfo.TempMetricsSample> g) => g.Max(s => s.ConnectedClients);

        internal bool IsPrismSampleForPush(QuantumSpaceInfo.TempMetricsSample s) => s.EntityType == EntityTypes.Prism;

        internal string GetEntityIdForPush(QuantumSpaceInfo.TempMetricsSample x) => x.EntityId;

        /// <summary>
        /// Takes the peak push-hub client count within one entity's group of samples.
        /// </summary>
        internal uint GetMaxConnectedPushHubClients(IGrouping<string, QuantumSpaceInfo.TempMetricsSample> g) => g.Max(s => s.ConnectedPushHubClients);

        /// <summary>
        /// Health is always 255 and a missing DeploymentId becomes 0. Interlocked.Exchange reads
        /// the request counter and sets it to zero in one atomic step, so increments from other
        /// threads are never lost between the read and the reset. Each descriptor therefore reports
        /// the requests counted since the previous call: a counter at 42 gives RequestCount 42 and
        /// leaves the counter at 0.
        /// </summary>
        internal PingRequest.QuantumSpaceDescriptor BuildQuantumSpaceDescriptor(QuantumSpaceInfo q)
        {
            return new PingRequest.QuantumSpaceDescriptor
            {
                Id = q.Id,
                Health = 255,
                DeploymentId = q.DeploymentId.GetValueOrDefault(),
                RequestCount = Interlocked.Exchange(ref q.Metrics_RequestCounter, 0u),
            };
        }
    }

    /// <summary>
    /// The role field must be set before the insert runs. The insert returns the database-generated
    /// Id, chosen by the m =&gt; m.Id selector.
    /// </summary>
    private sealed class RoleInsertClosure
    {
        public Role role;

        internal Task<long> InsertRoleAndGetId(dbMasterSchemaContext db) => db.InsertAndReturnIdAsync(role, m => m.Id);
    }

    /// <summary>
    /// Has the same shape as RoleInsertClosure, for a second role inserted on its own.
    /// </summary>
    private sealed class SecondRoleInsertClosure
    {
        public Role role;

        internal Task<long> InsertSecondRoleAndGetId(dbMasterSchemaContext db) => db.InsertAndReturnIdAsync(role, m => m.Id);
    }

    /// <summary>
    /// Has the same shape again, for a third role.
    /// </summary>
    private sealed class ThirdRoleInsertClosure
    {
        public Role role;

        internal Task<long> InsertThirdRoleAndGetId(dbMasterSchemaContext db) => db.InsertAndReturnIdAsync(role, m => m.Id);
    }

    /// <summary>
    /// Inserts the root user and returns no Id, unlike the role inserts.
    /// </summary>
    private sealed class RootUserInsertClosure
    {
        public User rootUser;

        internal Task InsertRootUserAsync(dbMasterSchemaContext db) => db.InsertAsync(rootUser);
    }

    private sealed class CertificateKeyMatcher
    {
        public string reqUserName;
        public string publicKey;

        /// <summary>
        /// Compares by exact, case-sensitive string equality, so a key that differs only in letter
        /// case or whitespace does not match.
        /// </summary>
        internal bool MatchesPublicKey(UserAuthKey k) => k.PublicKey == publicKey;
    }

    private sealed class DbContextHolder
    {
        /// <summary>
        /// Lets several delegates share one context reference through this object.
        /// </summary>
        public dbMasterSchemaContext Context;
    }

    private sealed partial class Bootstrapper
    {
        /// <summary>
        /// qSpace must be set before ListChildIdsAsync is called, because the query reads its Id.
        /// </summary>
        public QuantumSpaceInfo qSpace;

        internal Task<List<long>> ListChildIdsAsync(dbMasterSchemaContext _db)
        {
            // Filters to the one space, flattens its Children links and returns each child's Id.
            // The list is empty if the space does not exist or has no children.
            return _db.QuantumSpaces
                      .Where(q => q.Id == qSpace.Id)
                      .SelectMany(q => q.Children)
                      .Select(c => c.Child.Id)
                      .ToListAsync();
        }
    }

    private sealed class WebHostPortConfigurator
    {
        /// <summary>
        /// All fields must be set before the methods run. ConfigureKestrel reads the port arrays
        /// and web UI settings and writes hasHttps.
        /// </summary>
        public bool testPort;
        public AsyncRef<string> portErrors;
        public int[] http_ports;
        public Configs.WebUIInfo webUiConfigs;
        public int[] https_ports;
        public bool hasHttps;

        /// <summary>
        /// Accepts ports 1 to 65534, because the strict &lt; excludes 65535. The socket test runs
        /// only when testPort is true, since the &amp;&amp; short-circuits, and portErrors is
        /// passed along to it.
        /// </summary>
        internal bool IsValidTestedPort(int p)
            => p > 0 && p < 65535 && (!testPort || Welbelio.Tools.Network.SocketPortTest(p, portErrors, true));

        /// <summary>
        /// Also rejects any port already in http_ports, so a port chosen here never duplicates an
        /// HTTP port.
        /// </summary>
        internal bool IsValidNonHttpPort(int p)
            => p > 0 && p < 65535 && !http_ports.Contains(p) && (!testPort || Welbelio.Tools.Network.SocketPortTest(p, portErrors, true));

        internal void ConfigureKestrel(WebHostBuilderContext context, KestrelServerOptions options)
        {
            // Every endpoint, HTTP and HTTPS alike, is limited to HTTP/1.1.
            var httpProtocols = HttpProtocols.Http1;

            foreach (var port in http_ports)
            {
                options.ListenAnyIP(port, listenOptions =>
                {
                    listenOptions.Protocols = httpProtocols;
                });
            }

            // A PFX path takes priority: when both PfxCertificate and SystemCertificateName are
            // set, only the PFX branch runs.
            if (!string.IsNullOrWhiteSpace(webUiConfigs.PfxCertificate))
            {
                try
                {
                    // A missing file gets only a console message. No HTTPS endpoints are
                    // registered and hasHttps keeps its previous value.
                    if (!File.Exists(webUiConfigs.PfxCertificate))
                    {
                        ConsoleEx.WriteLine("Certificate not found at path '" + webUiConfigs.PfxCertificate + "'. HTTPS disabled");
                    }
                    else
                    {
                        foreach (var port in https_ports)
                        {
                            options.ListenAnyIP(port, listenOptions =>
                            {
                                listenOptions.Protocols = httpProtocols;
                                // A null password is replaced with an empty string before the
                                // certificate is loaded.
                                listenOptions.UseHttps(webUiConfigs.PfxCertificate, webUiConfigs.PfxPassword ?? string.Empty);
                            });
                        }
                        // Sets the local field and the global Registry flag together, and only
                        // after the loop finishes without an exception.
                        hasHttps = Registry.WebUI_HasHTTPS = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is only logged to the console, so startup continues over HTTP
                    // alone.
                    ConsoleEx.WriteLine("HTTPS setup failed (" + ex.Message + ")");
                }
            }
            else if (!string.IsNullOrWhiteSpace(webUiConfigs.SystemCertificateName))
            {
                try
                {
                    foreach (var port in https_ports)
                    {
                        options.ListenAnyIP(port, listenOptions =>
                        {
                            listenOptions.Protocols = httpProtocols;
                            // The certificate is chosen per connection from the SNI server name in
                            // the client hello, and only TLS 1.2 and 1.3 are allowed.
                            listenOptions.UseHttps(new TlsHandshakeCallbackOptions
                            {
                                OnConnection = callbackContext =>
                                {
                                    var certificateContext = SelectWebUICertificate(callbackContext.Connection, callbackContext.ClientHelloInfo.ServerName);
                                    return new ValueTask<SslServerAuthenticationOptions>(new SslServerAuthenticationOptions
                                    {
                                        EnabledSslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13,
                                        ServerCertificateContext = certificateContext,
                                    });
                                },
                            });
                        });
                    }
                    // Reached only if every HTTPS endpoint in the loop was set up without an
                    // exception.
                    hasHttps = Registry.WebUI_HasHTTPS = true;
                }
                catch (Exception ex)
                {
                    ConsoleEx.WriteLine("HTTPS setup failed (" + ex.Message + ")");
                }
            }
        }
    }

    private sealed class CertRefreshContext
    {
        /// <summary>
        /// exp_date is the cutoff for expiry, and expiredCertIds and affected_qspaces hold the Ids
        /// that the query methods filter on.
        /// </summary>
        public DateTimeOffset exp_date;
        public HashSet<long> expiredCertIds;
        public HashSet<long> affected_qspaces;

        /// <summary>
        /// The comparison is strict, so a certificate whose NotAfter equals exp_date is not treated
        /// as expired. The DateTime converts implicitly to DateTimeOffset, and its Kind decides
        /// which offset it gets.
        /// </summary>
        internal bool IsExpiredCertificate(CertificateExpiryEntry<long, DateTime> c) => c.NotAfter < exp_date;

        internal Task<List<CertificateWithDomains<Certificate, ICollection<QuantumSpaceDomain>>>> LoadExpiredCertificatesWithDomains(dbMasterSchemaContext db)
        {
            // Keeps only Let's Encrypt certificates whose Id is in expiredCertIds. Include loads
            // their domains so that each result pairs a certificate with its domain collection.
            return db.Certificates
                     .Include(c => c.QuantumSpaceDomains)
                     .Where(c => c.IsLetsEncrypt && expiredCertIds.Contains(c.Id))
                     .Select(c => new CertificateWithDomains<Certificate, ICollection<QuantumSpaceDomain>>(c, c.QuantumSpaceDomains))
                     .ToListAsync();
        }

        internal Task<List<string>> LoadAffectedQSpaceNames(dbMasterSchemaContext db)
        {
            // Returns the names of spaces whose Id is in affected_qspaces. It returns an empty
            // list when the set is empty.
            return db.QuantumSpaces
                     .Where(q => affected_qspaces.Contains(q.Id))
                     .Select(q => q.Name)
                     .ToListAsync();
        }
    }

    private sealed class BlazeLogConsumerContext
    {
        public NewLogMsg msg;

        internal Task SendNewLogMessageAsync(SPChannel.IConnection connection)
        {
            // If MainChannel is null, the ?. makes the whole send expression null and the ??
            // returns TaskEx.False. The message is then skipped for that connection without an
            // error.
            return connection.MainChannel?.SendMessageAsync(msg, SPChannel.MessagePriority.NormalPriority).AsTask()
                   ?? TaskEx.False;
        }
    }

    private sealed class MetricsContext
    {
        public QuantumSpaceInfo Space;

        /// <summary>
        /// Builds a map entry keyed by service name. The service has Id 0, is enabled and is linked
        /// to Space, which must be set first.
        /// </summary>
        internal KeyValuePair<string, QuantumSpaceInfo.ServiceInfo> CreateServiceEntry(string s)
        {
            return new KeyValuePair<string, QuantumSpaceInfo.ServiceInfo>(s, new QuantumSpaceInfo.ServiceInfo
            {
                Id = 0L,
                Name = s,
                QuantumSpace = Space,
                IsEnabled = true,
            });
        }
    }

    private sealed class PingBusHandlerInvoker
    {
        public PingRequest msg;

        /// <summary>
        /// Calls the ping bus handler directly, with null for the first and last arguments and no
        /// cancellation.
        /// </summary>
        internal Task<FiberMsg> RunPingBusHandler() => FiberBusses.PingBusHandlers.Bus.OnRx(null, msg, CancellationToken.None, null);
    }

    /// <summary>
    /// Finishes within a single MoveNext call. State -2 marks the machine as done, and any
    /// exception from HandleRequest goes to the builder, so the awaited ValueTask faults instead of
    /// MoveNext throwing.
    /// </summary>
    private struct BlazeRequestStateMachine : IAsyncStateMachine
    {
        public int State;
        public AsyncValueTaskMethodBuilder<object> Builder;
        public SPChannel.IConnection Connection;
        public object Request;

        void IAsyncStateMachine.MoveNext()
        {
            object result;
            try
            {
                result = HandleRequest();
            }
            catch (Exception ex)
            {
                State = -2;
                Builder.SetException(ex);
                return;
            }
            State = -2;
            Builder.SetResult(result);
        }

        private object HandleRequest()
        {
            // The connection Tag is either a QuantumSpaceInfo or the string "glow.system", and
            // each as-cast yields null for the other kind.
            var qSpace = Connection.Tag as QuantumSpaceInfo;
            bool isSystem = (Connection.Tag as string) == "glow.system";

            if (Request is BlazeMessages.GetInfo.Request)
            {
                var services = new List<BlazeMessages.GetInfo.Response.ServiceInfo>();
                // System connections get the in-memory system log, and the null-conditionals turn
                // a null systemMemLog into a null Log. All other connections read qSpace's logger,
                // so a null qSpace throws there, and MoveNext turns that into a faulted result.
                if (isSystem)
                {
                    services.Add(new BlazeMessages.GetInfo.Response.ServiceInfo
                    {
                        ServiceName = null,
                        Log = systemMemLog?.WhereNotNull()?.ToArray(),
                    });
                }
                else
                {
                    services.Add(new BlazeMessages.GetInfo.Response.ServiceInfo
                    {
                        ServiceName = "** SYSTEM **",
                        Log = qSpace.Logger.CurrentLog.WhereNotNull().ToArray(),
                    });
                }
                return new BlazeMessages.GetInfo.Response { IsSuccess = true, Services = services };
            }

            // An archive request always faults the awaited result with this exception.
            if (Request is BlazeMessages.GetLogsArchive.Request)
                throw new Exception("Logs download not supported.");

            // An unknown request type reaches the assert and then completes with a null result.
            DebugEx.Assert("Unknown request received", true, false);
            return null;
        }

        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            // Forwards the boxed state machine to the builder so that later calls reach the same
            // instance.
            Builder.SetStateMachine(stateMachine);
        }
    }
}
