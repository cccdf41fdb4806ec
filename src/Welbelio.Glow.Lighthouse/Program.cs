/*
 * Hosts the Lighthouse process: Main sets up tracing, console encoding and a systemd-aware generic
 * host, then hands control to StartAsync and waits for host shutdown only when that start returns
 * Normal. While running, a per-connection certificate selector serves the Web UI certificate
 * stored in the master database, backed by a short-lived in-memory cache. Timer handlers renew
 * expiring Let's Encrypt certificates and purge old login audits, and a periodic worker checks the
 * logging and metrics database files. Every trace line is kept in a 512-line memory log and, when
 * system tunnels are connected, batched out to them as NewLogMsg messages.
 */
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using Timeline = Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using static Welbelio.Glow.API.Internal.Lighthouse.LighthouseExitCodes;
using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;
using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System.Net.NetworkInformation;
using System.Diagnostics;
using Microsoft.AspNetCore.Connections;
using System.Security.Cryptography.X509Certificates;
using Welbelio.ExpressionParser;
using System.Net.Security;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using System.Text;
using EFCoreSecondLevelCacheInterceptor;

namespace Welbelio.Glow.Lighthouse
{
	public static partial class Program
	{
		private static IHost? appHost = null;
		private static IWebHost? webServer = null;
		/// <summary>
		/// Set and read by members of this partial class not shown here; stays true from process
		/// start.
		/// </summary>
		public static bool IsRunning = true;
		public static bool IsShuttingDown = false;
		/// <summary>
		/// Guards IsShuttingDown and _shutDownTask so StopAsync starts the shutdown sequence at
		/// most once.
		/// </summary>
		private static object shutdownLocker = new ();
		private static Task<bool>? _shutDownTask;

		/// <summary>
		/// Cache for SelectWebUICertificate: the name and LastUpdate identify which stored
		/// certificate was loaded, and the timestamp marks when the cached context must be checked
		/// against the database again.
		/// </summary>
		private static TimespanEx cached_WebUICert_CheckTimestamp;
		private static string? cached_WebUICert_Name;
		private static DateTime cached_WebUICert_LastUpdated;
		private static X509Certificate2? cached_WebUICert_Certificate;
		private static SslStreamCertificateContext? cached_WebUICert_SslStreamCertificateContext;

		private static async Task<int> Main(string[] args)
		{
			// Routes Trace output to stdout; AutoFlush keeps lines from being lost if the process
			// exits abruptly.
			Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
			Trace.AutoFlush = true;

			Welbelio.Glow.Base.Helpers.Enforce_ENUS_Culture();

			// Setting console encodings can throw when no console is attached (for example under a
			// service manager), so failures are ignored.
			try
			{
				Console.InputEncoding = Encoding.UTF8;
			}
			catch
			{ }

			try
			{
				Console.OutputEncoding = Encoding.UTF8;
			}
			catch
			{ }

			Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();

			// Runs for every trace line: it is always kept in the circular memory log, but it is
			// queued for remote delivery only while at least one system tunnel is registered.
			DebugEx.TraceLine += (type, text) =>
			{
				lock (systemMemLog)
				{
					systemMemLog.PushFront(text);
				}

				if (BlazeSystemTunnels?.Count > 0)
					blazeSystemLogConsumer.TryEnqueue(text);
			};

			// UseSystemd integrates with systemd notifications and logging; the in-memory
			// configuration source is added empty.
			appHost = Host.CreateDefaultBuilder()
				.UseSystemd()
				.ConfigureAppConfiguration(o =>
				{
					var config = new Dictionary<string, string>();

					o.AddInMemoryCollection(config!);
				})
				.ConfigureServices((hostContext, services) =>
				{
					var configs = hostContext.Configuration;
					ConfigureServices(services, configs);
					Startup.Configure(services);
				})
				.Build();

			using var host = appHost;

			await host.StartAsync();

			// Exceptions from StartAsync end the process with exit code 1; otherwise its returned
			// code becomes the process exit code.
			LighthouseExitCodes exitCode;
			try
			{
				exitCode = await StartAsync(host.Services, false, null, args).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				ConsoleEx.WriteLine("*** ERROR : " + ex.Message + "\r\n" + ex.StackTrace);
				DebugEx.Assert(
					ex,
					"Unhandled exception caught while starting"
				);
				// Keeps the process alive briefly so the error output reaches the journal before
				// exit.
				await Task.Delay(5000); // to properly report errors to logs in systemd

				return Environment.ExitCode = 1;
			}

			// For any code other than Normal the process returns immediately instead of waiting
			// for shutdown.
			if (exitCode == LighthouseExitCodes.Normal)
				await host.WaitForShutdownAsync();

			return Environment.ExitCode = (int)exitCode;
		}

		// Services configuration
		public static void ConfigureServices(IServiceCollection services, IConfiguration configs)
		{
			// Next-level caching
			services.AddEFSecondLevelCache(options =>
				options.UseMemoryCacheProvider(CacheExpirationMode.Absolute, TimeSpan.FromMinutes(5))
				.ConfigureLogging(true));
		}

		/// <summary>
		/// Caches for 15 seconds after a reload. Once that window passes, the stored certificate is
		/// looked up again through the 15-minute sliding query cache, and the PFX is reloaded only
		/// if the name or LastUpdate differs. Because the timestamp moves forward only on reload,
		/// later calls keep doing that lookup. Returns null when no matching record has file data
		/// or when anything throws.
		/// </summary>
		internal static SslStreamCertificateContext? SelectWebUICertificate(ConnectionContext ctx, string hostname)
		{
			try
			{
				if (cached_WebUICert_SslStreamCertificateContext is not null && TimespanEx.GetTimeStamp() < cached_WebUICert_CheckTimestamp)
					return cached_WebUICert_SslStreamCertificateContext;

				var certName = Registry.Configs?.WebUI?.SystemCertificateName;

				using var db = Registry.DB_Master.GetDB();

				var cert = db.Certificates
					.Where(c => c.Name == certName)
					.Cacheable(CacheExpirationMode.Sliding, TimeSpan.FromMinutes(15))
					.FirstOrDefault();

				if (cert?.FileData is null)
					return null;

				// Renewal sets LastUpdate, so a renewed certificate with the same name is reloaded
				// here.
				if (cached_WebUICert_Certificate is null || cached_WebUICert_Name != certName || cached_WebUICert_LastUpdated != cert.LastUpdate)
				{
					var cert_x509 = X509CertificateLoader.LoadPkcs12(cert.FileData, cert.Password ?? string.Empty, X509KeyStorageFlags.DefaultKeySet);

					cached_WebUICert_Name = certName;
					cached_WebUICert_LastUpdated = cert.LastUpdate;
					cached_WebUICert_CheckTimestamp = TimespanEx.GetTimeStamp() + TimespanEx.FromSeconds(15);

					// Swaps the new certificate in atomically and disposes the old one; disposal
					// errors are ignored.
					var previous = Interlocked.Exchange(ref cached_WebUICert_Certificate, cert_x509);
					try
					{
						previous?.Dispose();
					}
					catch
					{ }

					cached_WebUICert_SslStreamCertificateContext = SslStreamCertificateContext.Create(cert_x509, null, false);
				}

				return cached_WebUICert_SslStreamCertificateContext;
			}
			catch (Exception ex)
			{
				DebugEx.Assert(
					ex,
					"Certificate selector unhandled error"
				);
				return null;
			}
		}

		/// <summary>
		/// Idempotent: the first call marks shutdown and starts _doStopAsync, and every later call
		/// gets that same task back.
		/// </summary>
		public static Task<bool> StopAsync()
		{
			lock (shutdownLocker)
			{
				if (IsShuttingDown)
					return _shutDownTask!;

				IsShuttingDown = true;
				return _shutDownTask = _doStopAsync();
			}
		}

		#region timers
		#region certRefreshTimer
		/// <summary>
		/// This Timer constructor leaves the timer disabled until Change is called on it; the same
		/// holds for the other timers below.
		/// </summary>
		private static readonly Timer certRefreshTimer = new (certRefreshHandler);
		/// <summary>
		/// async void timer callback: everything is wrapped in try/catch because an exception
		/// escaping an async void method would crash the process. Only Let's Encrypt certificates
		/// among the candidates are renewed. Each successful renewal records the quantum spaces
		/// linked to it, whose names are broadcast at the end.
		/// </summary>
		private static async void certRefreshHandler(object? state)
		{
			try
			{
				var db_master = Registry.DB_Master;
				var fiberMQ = Registry.SystemFiberMQ;

				HashSet<long> affected_qspaces = [];

				// Candidates are certificates that are not Active or that expire within the next
				// 30 days.
				var expired_certs = await db_master.ExecuteQueryAsync(async db =>
				{
					return await (from c in db.Certificates
								  where c.Status != CertificateStatus.Active || c.NotAfter < DateTime.UtcNow.AddDays(30)
								  select new {
									  c.Id,
									  c.LastUpdate
								  }).ToListAsync();
				});

				// Second filter: keeps candidates whose LastUpdate is earlier than 30 days from
				// now.
				var exp_date = DateTimeOffset.UtcNow + TimeSpan.FromDays(30);

				HashSet<long>? expiredCertIds = expired_certs?
					.Where(c => c.LastUpdate < exp_date)
					.Select(c => c.Id)
					.ToHashSet();

				if (expiredCertIds == null || expiredCertIds.Count == 0)
					return;

				// Loads the full certificate entities together with their QuantumSpaceDomains so
				// the affected spaces are known after saving.
				var cert_expired_qspaceips = await db_master.ExecuteQueryAsync(async db =>
				{
					return await (from c in db.Certificates
								  where c.IsLetsEncrypt && expiredCertIds.Contains(c.Id)
								  select new  {
									  Certificate = c,
									  QuantumSpaceDomains = c.QuantumSpaceDomains
								  }).ToListAsync();
				});

				foreach (var expiredCert in cert_expired_qspaceips)
				{
					var cert = expiredCert.Certificate;

					ConsoleEx.WriteLine($"staring Let's Encrypt certification refresh for domain {cert.Domains}, expires at {cert.NotAfter} (threshold {exp_date})");

					await Helpers.SubmitTimelineEntry(
						null, null,
						Timeline.eMessages.certificate_renew_started
					).WithValue("cert", cert.Name,
						new
						{
							cert.Domains,
							cert.IsLetsEncrypt,
							cert.Fingerprint,
							cert.NotAfter
						}.ToJSON()).SubmitAsync(Registry.DB_Master);

					// Domains is a comma-separated list; entries are trimmed and blanks dropped.
					// If none remain, the certificate is left untouched and its spaces are not
					// broadcast.
					var domains = cert.Domains.Split(",", StringSplitOptions.RemoveEmptyEntries).Trim().WhereNotNullOrEmpty().ToList();

					if (domains is not null && domains.Count != 0)
					{
						try
						{
							var certBytes = await Helpers.getLetsEncryptCertificate(domains, cert.LetsEncrypt_RegisteredEmail, cert.LetsEncrypt_KeyAlgorithm, cert.Password);
							cert.FileData = certBytes;

							// The new PFX is loaded only to copy its metadata into the entity;
							// dates are stored as UTC.
							using (var cert_x509 = X509CertificateLoader.LoadPkcs12(certBytes, cert.Password ?? string.Empty, X509KeyStorageFlags.DefaultKeySet))
							{
								cert.Fingerprint = cert_x509.Thumbprint;
								cert.Description = cert_x509.FriendlyName;
								cert.SerialNumber = cert_x509.SerialNumber;
								cert.NotBefore = cert_x509.NotBefore.ToUniversalTime();
								cert.NotAfter = cert_x509.NotAfter.ToUniversalTime();
								cert.IssuerName = cert_x509.IssuerName.Name;
								cert.SubjectName = cert_x509.SubjectName.Name;
								cert.SignatureAlgorithm = cert_x509.SignatureAlgorithm.FriendlyName;
							}
						}
						catch (Exception ex)
						{
							DebugEx.Assert(
								ex,
								"Failed to renew certificate"
							);

							await Helpers.SubmitTimelineEntry(
								null, null,
								Timeline.eMessages.certificate_renewal_failed
							).WithValue("cert", cert.Name, new
							{
								cert.Domains,
								cert.IsLetsEncrypt,
								cert.Fingerprint,
								cert.NotAfter
							}.ToJSON()
							).WithValue("error", ex.Message, new
							{
								cert.Domains
							}.ToJSON()).SubmitAsync(Registry.DB_Master);

							await Helpers.ReportIncident(
								IncidentTypes.Error,
								null,
								"Certificate renew failed!",
								"Certificate '" + cert.Name + "' renewal failed.",
								"Lighthouse.Cert:Renewal",
								Exception: ex
							);

							// A failed issuance skips the database update and broadcast for this
							// certificate but continues with the rest.
							continue;
						}

						// Bumping DeploymentVersion and LastUpdate marks the certificate as
						// changed for consumers such as SelectWebUICertificate.
						cert.DeploymentVersion++;
						cert.LastUpdate = DateTime.UtcNow;

						try
						{
							// update the Certificate in the db
							await db_master.ExecuteQueryAsync(db =>
							{
								return  db.UpdateAsync(cert);
							}).ConfigureAwait(false);

							await Helpers.SubmitTimelineEntry(
								null, null,
								Timeline.eMessages.certificate_renewed
							).WithValue("cert", cert.Name,
								new
								{
									cert.Domains,
									cert.IsLetsEncrypt,
									cert.Fingerprint,
									cert.NotAfter
								}.ToJSON()).SubmitAsync(Registry.DB_Master);
						}
						catch (Exception ex)
						{
							DebugEx.Assert(
								ex,
								"Failed to update database"
							);

							await Helpers.SubmitTimelineEntry(
								null, null,
								Timeline.eMessages.certificate_renewal_failed
							).WithValue("cert", cert.Name, new
							{
								cert.Domains,
								cert.IsLetsEncrypt,
								cert.Fingerprint,
								cert.NotAfter
							}.ToJSON()
							).WithValue("error", ex.Message, new
							{
								cert.Domains
							}.ToJSON()).SubmitAsync(Registry.DB_Master);

							continue;
						}

						affected_qspaces.AddFromSource(expiredCert.QuantumSpaceDomains.Select(e => e.QuantumSpaceId));
					}
				}

				// broadcast changes
				if (fiberMQ is not null)
				{
					// Resolves affected space ids to distinct names; broadcast errors are
					// swallowed so one failure doesn't abort the handler.
					var qspaces = await db_master.ExecuteQueryAsync(async db =>
					{
						return await (from q in db.QuantumSpaces
									  where affected_qspaces.Contains(q.Id)
									  select q.Name
							  ).Distinct().ToListAsync();
					});

					try
					{
						await ParallelEx.AsyncConsumption(qspaces, 16, qSpaceName => Helpers.broadcastQspaceDomainUpdates(qSpaceName), true);
					}
					catch
					{ }
				}
			}
			catch (Exception ex)
			{
				DebugEx.Assert(
					ex,
					"Unhandled exception caught while refreshing SSL certificates"
				);
			}
		}
		#endregion
		#region qSpaceMetricsSnapshotTimer
		private static readonly Timer qSpaceMetricsSnapshotTimer = new (_ => qSpaceMetricsSnapshotHandler());
		private static bool qSpaceMetricsSnapshotHandlerBusy = false;
        private static object qSpaceMetricsSnapshotHandlerLocker = new ();
		/// <summary>
		/// Single-element sample buffers shared by the metrics snapshot code.
		/// </summary>
		private static QuantumSpaceInfo.TempMetricsSample[] nonSample = new QuantumSpaceInfo.TempMetricsSample[1];
		private static QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample[] nonActionSample = new QuantumSpaceInfo.ServiceModuleActionMetricsInfo.TempMetricsSample[1];
        #endregion
        #region metrics
        /// <summary>
        /// The current process handle and the last CPU time and timestamp keep the previous reading
        /// for CPU usage measurement.
        /// </summary>
        private static readonly Process myProcess = Process.GetCurrentProcess();
		private static double _cpuLastCpuTotalTimeMs = 0.0;
		private static TimespanEx _cpuMeasureLastTimestamp;
		private readonly static Timer userAuditCleanupTimer = new(userAuditCleanupHandler);
		/// <summary>
		/// Deletes login audit rows older than 180 days with one set-based DELETE, without loading
		/// them; errors are only traced.
		/// </summary>
		private static async void userAuditCleanupHandler(object? state)
		{
            try
			{
                await using var db = Registry.DB_Master.GetDB();

                // login audit
                var timestamp = DateTime.UtcNow.AddDays(-180);
                await db.Audit_UserLogins.Where(u => u.Timestamp < timestamp).ExecuteDeleteAsync();
			}
			catch (Exception ex)
			{
				DebugEx.TraceError(
					ex,
					"Exception caught while cleanup up old audit logs"
				);
			}
		}
        #endregion
        #region pingTimer
        private static readonly Timer pingTimer = new (_ => _pingTimerHandler());
		private static int __pingErrorsCounter = 0;
		private static bool __pingTimerHandlerRunning = false;
		private static bool __raised_DiskIncident = false;
		private static TimespanEx _dbCheckLastTimestamp;
		#endregion
		#endregion
		/// <summary>
		/// Removes the space from both registries (by name and by id) before disposing it. The
		/// folder delete is retried up to 10 times, 250 ms apart (about 2.5 s at most), since files
		/// may still be held briefly after disposal. Returns false only when the id is unknown;
		/// true even if the folder could not be deleted.
		/// </summary>
		public static async Task<bool> DeleteSecondaryQuantumSpace(long id)
		{
			var qinfo = Registry.QuantumSpaces.TryGetOrDefault(id, null);
			if (qinfo is null)
				return false;

			var name = qinfo.Name;

			Registry.QuantumSpaces2.Remove(name);
			Registry.QuantumSpaces.Remove(id);

			await qinfo.DisposeAsyncSafe();

			try
			{

				if (Directory.Exists(Registry.GetDirectory_QSpace(id)))
				{
					for (int retry = 0; retry < 10; retry++)
						try
						{
							Directory.Delete(Registry.GetDirectory_QSpace(id), true);
							break;
						}
						catch
						{
							await Task.Delay(250).ConfigureAwait(false);
						}
				}
			}
			catch (Exception ex)
			{
				DebugEx.Assert(
					ex,
					"Unhandled exception while deleting qspace folder '" + name + "'"
				);
			}

			return true;
		}

		#region DB_Check Stuff...
		private static readonly PeriodicWorker DBCheckPeriodicWorker = new(DBCheckWorker, TimespanEx.FromMinutes(15), false, TimespanEx.FromHours(1));
		private static async ValueTask DBCheckWorker(System.Threading.CancellationToken ct)
		{
			// Checks the logging database file and then the metrics database file, each with its
			// configured auto-delete size threshold.
			await CheckDatabaseFile(Registry.DB_Logging, loggingDbSqliteFilePath, "logging", Registry.Configs.LoggingDatabase.AutoDeleteFileSizeThresholdGB, 20);

			await CheckDatabaseFile(Registry.DB_Metrics, metricsDbSqliteFilePath, "metrics", Registry.Configs.MetricsDatabase.AutoDeleteFileSizeThresholdGB, 5);
		}
		private static string loggingDbSqliteFilePath;
		private static string metricsDbSqliteFilePath;
		/// <summary>
		/// Provider names match case-insensitively, so "sqlite" and "SQLITE" both count.
		/// </summary>
		internal static bool IsSqliteProvider(string provider)
			=> string.Equals(provider, "Sqlite", StringComparison.OrdinalIgnoreCase);
		#endregion

		internal static string CreateMetricsCachePath()
		{
			// Path.GetTempFileName creates an empty file; appending ".lmc.tmp" yields a different,
			// not yet existing path. With a cache directory, the name is a random 64-bit number
			// plus ".tmp".
			if (Registry.MetricsCacheDirectory is null)
				return Path.GetTempFileName() + ".lmc.tmp";

			return Path.Combine(Registry.MetricsCacheDirectory, MathTools.GetRandomNumberUInt64().ToString() + ".tmp");
		}

		#region DebugEx -> Trace relay
		/// <summary>
		/// System tunnels receive the process-wide trace log; BlazeTunnels maps each quantum space
		/// to its own set of connections.
		/// </summary>
		internal static readonly HashSetTS<SPChannel.IConnection> BlazeSystemTunnels = new(true);
		internal static readonly DictionaryTS<QuantumSpaceInfo, HashSetTS<SPChannel.IConnection>> BlazeTunnels = new(true);
		private static readonly CircularBufferTS<string> systemMemLog = new(512);
		internal static ValueTask BlazeTunnel_OnMessageReceived(SPChannel.IConnection Connection, CommonRPCChannel Channel, object Message)
		{
			// No plain messages are expected on these tunnels, so any message is traced as unknown
			// and ignored.
			DebugEx.Assert("Unknown msg received", true);

			return default;
		}
		/// <summary>
		/// A request on a Blaze tunnel (GetInfo: the tunnel's log) is answered by BlazeRequestStateMachine.
		/// </summary>
		internal static ValueTask<object?> BlazeTunnel_OnRequestReceived(SPChannel.IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
		{
			// Builds the request handler by hand: the builder starts the machine at state -1 and
			// the call returns the builder's task, which completes when the machine finishes.
			var machine = new BlazeRequestStateMachine { Builder = System.Runtime.CompilerServices.AsyncValueTaskMethodBuilder<object>.Create(), State = -1, Connection = Connection, Request = Request };
			machine.Builder.Start(ref machine);
			return machine.Builder.Task!;
		}
		private readonly static Welbelio.RequestQueueConsumer<string> blazeSystemLogConsumer = new (blazeLogConsumerHandler,
			int.MaxValue,
			RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer,
			false,
			64,
			false);
		/// <summary>
		/// Receives batches of queued trace lines and sends each batch as one NewLogMsg to every
		/// open system tunnel, in parallel.
		/// </summary>
		private static async ValueTask blazeLogConsumerHandler(ArraySegment<string> lines)
		{
			if (BlazeSystemTunnels.Count == 0)
				return; // nothing to do...

			if (lines == null || lines.Count == 0)
				return;

			var bt = BlazeSystemTunnels;
			if (bt is null)
				return;

			var msg = new NewLogMsg()
			{
				Service = null,
				Lines = lines.ToList()
			};

			var Tasks = bt.Where(static t => t?.IsOpen == true)
				.Select(t => t.MainChannel?.SendMessageAsync(msg, SPChannel.MessagePriority.NormalPriority).AsTask() ?? TaskEx.False).ToArrayOrNull();

			if (Tasks is not null)
			{
				await Task.WhenAll(Tasks).ConfigureAwait(false);
			}

			// Holds the handler for one second after every batch before it returns.
			await Task.Delay(TimeSpan.FromSeconds(1));
		}
		#endregion
	}
}
