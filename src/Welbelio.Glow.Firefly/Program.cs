/*
 * Boots and shuts down the host process. Main builds a generic host with systemd integration and
 * then awaits StartAsync. StartAsync layers configuration, derives the entity identity into
 * Registry, connects the system fiber and registers its consumers, removes leftover containers,
 * reloads stored quantum spaces, and then starts hailing, anomaly detection and self supervision.
 * A timer started partway through boot sends a periodic ping over that fiber with CPU, memory,
 * disk and network figures. BlazeTunnel_OnRequestReceived answers log, archive and dump requests
 * arriving on tunnels, and DeleteQuantumSpace tears down one space. StopAsync runs a single
 * shutdown sequence; the static IsRunning flag lets boot stages abort once that sequence has
 * finished.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Welbelio.Glow.API.Internal.Fiber;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Base.Entities.Firefly;
using Welbelio.Glow.Base.MsgPack;
using Welbelio.Glow.Firefly;
using Welbelio.Glow.Firefly.ServiceProcessHosts;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.SrvHost;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Services.Glow.Report.v1.API;
using Welbelio.Services.Glow.Report.v1.API.DataModels;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages.ChannelManagement;
using Welbelio.Tools;
using Welbelio.VFSharp.Common.Types.Collections;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using static Welbelio.Glow.DockerSecretConfigurationExtensions;
using GetInfo = Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo;
using GetLogsArchive = Welbelio.Glow.API.Internal.Common.BlazeMessages.GetLogsArchive;
using GetServiceDump = Welbelio.Glow.API.Internal.Common.BlazeMessages.GetServiceDump;
using Ping = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;
using NamingHelpers = Welbelio.Glow.API.Internal.Helpers.NamingHelpers;

namespace Welbelio.Glow.Firefly
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class Program
	{
		/// <summary>
		/// Created with no due time, so it does not fire until StartAsync calls Change after the
		/// system fiber exists; _doStopAsync disables it again with Change(-1, -1).
		/// </summary>
		private static readonly Timer pingTimer = new(pingTimerHandler);
		private static readonly Process myProcess = Process.GetCurrentProcess();

		private const int LOG_BUFFER_LEN = 152;
		/// <summary>
		/// Receives every line written through ConsoleEx, via the callback set in Main, with
		/// capacity LOG_BUFFER_LEN. Its contents are returned as the log for GetInfo requests on
		/// the system tunnel.
		/// </summary>
		private static readonly CircularBufferTS<string> systemMemLog = new(LOG_BUFFER_LEN);

		internal static readonly HashSetTS<SPChannel.IConnection> BlazeSystemTunnels = new HashSetTS<SPChannel.IConnection>();
		/// <summary>
		/// Tunnel connections grouped by quantum space. At shutdown the whole map is detached with
		/// GetAndClear and each connection is disposed.
		/// </summary>
		internal static readonly DictionaryTS<QuantumSpaceInfo, HashSetTS<SPChannel.IConnection>> BlazeTunnels = new DictionaryTS<QuantumSpaceInfo, HashSetTS<SPChannel.IConnection>>();

		/// <summary>
		/// Assigned only by Main. When StartAsync is called directly in reactor mode this can stay
		/// null, which is why shutdown stops it through a null-conditional call.
		/// </summary>
		public static IHost appHost = null;
		/// <summary>
		/// Set to false only at the very end of _doStopAsync. StartAsync checks it between boot
		/// stages, so a shutdown that completes during boot makes the remaining stages return
		/// early.
		/// </summary>
		public static bool IsRunning = true;

		/// <summary>
		/// Standalone entry point. It returns -1 if StartAsync throws. Otherwise it stays alive
		/// until the host shuts down and then returns 0.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static async Task<int> Main(string[] args)
		{
			// Trace output is mirrored to the console and flushed on each write, so assert and
			// trace messages show up immediately in service logs.
			Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
			Trace.AutoFlush = true;

			Base.Helpers.Enforce_ENUS_Culture();

			// Setting a console encoding can throw in some hosting environments; the error is
			// swallowed so startup continues with the default encoding.
			try { Console.InputEncoding = System.Text.Encoding.UTF8; } catch { /* ignore errors */ }
			try { Console.OutputEncoding = System.Text.Encoding.UTF8; } catch { /* ignore errors */ }

			Resolvers.RegisterResolvers();

			// Mirrors each ConsoleEx line into systemMemLog, so the boot banner and configuration
			// messages can later be fetched over the system tunnel.
			ConsoleEx.WriteLineCB = text =>
			{
				systemMemLog.PushFront(text);
			};

			// The host is built and started before StartAsync, so services registered by
			// Startup.Configure are already running while the entity boots.
			appHost = Host.CreateDefaultBuilder()
				.UseSystemd()
				.ConfigureServices((hostContext, services) =>
				{
					var config = hostContext.Configuration;
					Startup.Configure(services);
				})
				.Build()
			;

			// The using block disposes the host on both exits: the -1 error return and the normal
			// return after shutdown.
			using (appHost)
			{
				await appHost.StartAsync();

				try
				{
					// Passing no configs makes StartAsync load configuration from files,
					// environment variables, the command line and secrets itself.
					await StartAsync(IsRunningInReactor: false, args: args).ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					// On a boot failure the host is disposed without waiting for shutdown, so the
					// process exits with code -1.
					ConsoleEx.WriteLine($"*** ERROR : {ex.Message}\r\n{ex.StackTrace}");
					DebugEx.Assert(ex, "Unhandled exception caught while starting");
					return -1;
				}

				// Completes when the host stops, for example when _doStopAsync calls
				// appHost.StopAsync or when the host lifetime receives a stop signal.
				await appHost.WaitForShutdownAsync();
				return 0;
			}
		}

		/// <summary>
		/// Runs the whole boot sequence in order. A non-null configs argument, as in reactor mode,
		/// skips all configuration loading. After the fiber is set up, each stage checks IsRunning
		/// and returns without error if shutdown has already finished.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static async Task StartAsync(bool IsRunningInReactor, Configs configs = null, string[] args = null)
		{
			// Set first because the ping handler reads it to decide whether to print warnings
			// about ping delivery.
			Registry.IsRunningInReactor = IsRunningInReactor;

			ConsoleEx.WriteLine($"----------------------------------------------");
			ConsoleEx.WriteLine($"          Welbelio Glow Firefly");
			ConsoleEx.WriteLine($"----------------------------------------------");
			ConsoleEx.WriteLine($"Version : {Registry.VersionStr}");
			ConsoleEx.WriteLine($"Running in {(EnvironmentEx.IsRunningOnWindows ? "Windows" : "Unix")} mode");
			ConsoleEx.WriteLine($"NET version : {Environment.Version}");
			ConsoleEx.WriteLine($"Is Server GC : {System.Runtime.GCSettings.IsServerGC}");

			//-----------------------------------
			// Loading Configuration
			//-----------------------------------

			// Load config from App.json  (or in reactor from passed config class)
			if (configs is null)
			{
				// Sources are registered from lowest to highest priority, since later
				// configuration sources override earlier keys: in-memory data, bundled
				// configs.json, the system file, the per-user file, FIREFLY_ environment
				// variables, the command line, then secrets. configData starts empty and is handed
				// to LoadSecrets afterwards.
				var configBuilder = new ConfigurationBuilder();
				var configData = new Dictionary<string, string>();
				configBuilder.AddInMemoryCollection(configData);

				// load base config
				string basePath = EnvironmentEx.PathCombineSafe(AppDomain.CurrentDomain.BaseDirectory, "configs.json");
				{
					// Checked before adding so that a missing file logs nothing. The file is
					// marked optional as well.
					if (File.Exists(basePath))
					{
						try
						{
							ConsoleEx.WriteLine($"Loading config from '{basePath}'");
							configBuilder.AddJsonFile(basePath, optional: true);
						}
						catch (Exception dex)
						{
							DebugEx.Assert(dex, "Could not load base configs");
							ConsoleEx.WriteLine($"Loading config from '{basePath}' failed ({dex.Message})");
						}
					}
				}

				// load system config
				{
					// Only read on Unix. The entity type is lowercased in the path, so an entity
					// type of Firefly reads /etc/welbelio/glow/firefly/configs.json.
					string configPath = EnvironmentEx.PathCombineSafe($"/etc/welbelio/glow/{Registry.EntityType.ToLowerInvariant()}/configs.json");
					if (EnvironmentEx.IsRunningOnUnix && File.Exists(configPath))
					{
						try
						{
							ConsoleEx.WriteLine($"Loading config from '{configPath}'");
							configBuilder.AddJsonFile(configPath, optional: true);
						}
						catch (Exception dex)
						{
							DebugEx.Assert(dex, "Could not load system configs");
							ConsoleEx.WriteLine($"Loading config from '{basePath}' failed ({dex.Message})");
						}
					}
				}

				// load user config
				var applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				// At most one user file is loaded. The PascalCase path wins, and the lowercase
				// variant is tried only when the PascalCase file does not exist.
				var configUserDir_PascalCase = EnvironmentEx.PathCombineSafe(applicationData, "Welbelio", "Glow", Registry.EntityType, "configs.json");
				var configUserDir_lowerCase = EnvironmentEx.PathCombineSafe(applicationData, "welbelio", "glow", Registry.EntityType?.ToLowerInvariant(), "configs.json");
				if (File.Exists(configUserDir_PascalCase))
				{
					try
					{
						ConsoleEx.WriteLine($"Loading config from '{configUserDir_PascalCase}'");
						configBuilder.AddJsonFile(configUserDir_PascalCase, optional: true);
					}
					catch (Exception cex)
					{
						DebugEx.Assert(cex, "Could not load user configs (invalid json?)");
						ConsoleEx.WriteLine($"Loading config from '{basePath}' failed ({cex.Message})");
					}
				}
				else if (File.Exists(configUserDir_lowerCase))
				{
					try
					{
						ConsoleEx.WriteLine($"Loading config from '{configUserDir_lowerCase}'");
						configBuilder.AddJsonFile(configUserDir_lowerCase, optional: true);
					}
					catch (Exception cex)
					{
						DebugEx.Assert(cex, "Could not load user configs (invalid json?)");
						ConsoleEx.WriteLine($"Loading config from '{basePath}' failed ({cex.Message})");
					}
				}

				// load environment variables
				configBuilder.AddEnvironmentVariables("FIREFLY_");

				// load command line
				if (args is not null)
				{
					// Added after the environment variables and before the secrets. For example,
					// --DataPath=/x overrides FIREFLY_DataPath (the prefix is stripped), while a
					// secret with the same key overrides both.
					configBuilder.AddCommandLine(args);
				}

				// IMPORTANT : Add ENV configurations before secrets

				// load docker secrets
				configBuilder.AddDockerSecret("FIREFLY_");

				// Build initial configs class
				configs = configBuilder.Build().Get<Configs>() ?? new();

				// Load entity secrets
				configs = await EntityConfigurationSecretsBuilder.LoadSecrets<Configs>(configs, configBuilder, configs?.SecretsProvider, configData);
			}
			// Published before the rest of boot because the ping handler later reads IsEphemeral
			// and DataPath from Registry.Configs.
			Registry.Configs = configs;

			// Normalised with a trailing separator so that later Path.Combine calls and tmp
			// directory creation produce consistent paths. A failure to create the directory is
			// ignored here.
			configs.DataPath = NamingHelpers.FixFilePath(configs.DataPath, AddDirectorySeparator: true);
			ConsoleEx.WriteLine($"Configs.DataPath = {configs.DataPath}");
			if (!Directory.Exists(configs.DataPath))
			{
				try { Directory.CreateDirectory(configs.DataPath); } catch { }
			}

			// A configured seed is used when GetProperEntitySeed accepts it. Otherwise a seed is
			// loaded from, or generated into, the data path, taking IsEphemeral into account.
			var EntitySeed = NamingHelpers.GetProperEntitySeed(configs.EntitySeed) ?? await EntityHelpers.GetOrGenerateEntitySeed(
				entityType: Registry.EntityType,
				datapath: configs.DataPath,
				isEphemeral: configs.IsEphemeral
			);

			Registry.EntitySeed = EntitySeed;
			// Rejects a blank seed or one shorter than 16 characters before the entity id and the
			// password are derived from it.
			if (string.IsNullOrWhiteSpace(Registry.EntitySeed) || Registry.EntitySeed.Length < 16)
			{
				throw new Exception("EntitySeed must be at least 16 characters long");
			}

			Registry.EntityId = NamingHelpers.GetProperEntityId(Registry.EntityType, Registry.EntitySeed, configs.EntityId);

			// Depends on entity type, seed and auth key. The same value is the key used further
			// down to decrypt each stored space's info file and hologram, so these inputs must
			// stay as they were when the spaces were saved.
			Registry.HologramPassword = HologramHelpers.GeneratePassword(
				EntityType: Registry.EntityType, EntitySeed: Registry.EntitySeed, extra: configs.EntityAuthKey
			);

			configs.ServicePersistentDataDir = NamingHelpers.FixFilePath(configs.ServicePersistentDataDir, AddDirectorySeparator: true);
			// Passes if the path contains any one of the four macros, compared case-insensitively.
			// For example, /data/%service%/ passes, while /data/fixed/ throws and stops boot.
			if (!configs.ServicePersistentDataDir.Contains("%ServiceDir%", StringComparison.OrdinalIgnoreCase) &&
				!configs.ServicePersistentDataDir.Contains("%Service%", StringComparison.OrdinalIgnoreCase) &&
				!configs.ServicePersistentDataDir.Contains("%QuantumSpaceDir%", StringComparison.OrdinalIgnoreCase) &&
				!configs.ServicePersistentDataDir.Contains("%QuantumSpace%", StringComparison.OrdinalIgnoreCase)
			)
			{
				throw new Exception("Invalid 'ServicePersistentDataDir' field in config file. Must have at least one of macro %ServiceRoot% or %ServiceName% and one of %QuantumSpaceDir% or %QuantumSpace%");
			}

			configs.ServiceLogFilesDir = NamingHelpers.FixFilePath(configs.ServiceLogFilesDir, AddDirectorySeparator: true);
			// Same rule as ServicePersistentDataDir: at least one of the four macros must appear,
			// ignoring case.
			if (!configs.ServiceLogFilesDir.Contains("%ServiceDir%", StringComparison.OrdinalIgnoreCase) &&
				!configs.ServiceLogFilesDir.Contains("%Service%", StringComparison.OrdinalIgnoreCase) &&
				!configs.ServiceLogFilesDir.Contains("%QuantumSpaceDir%", StringComparison.OrdinalIgnoreCase) &&
				!configs.ServiceLogFilesDir.Contains("%QuantumSpace%", StringComparison.OrdinalIgnoreCase)
			)
			{
				throw new Exception("Invalid 'ServiceLogFilesDir' field in config file. Must have at least one of macro %ServiceRoot% or %ServiceName% and one of %QuantumSpaceDir% or %QuantumSpace%");
			}

			// Builds a serving filter from QuantumSpace and ServiceName. Example: with
			// QuantumSpace=prod and ServiceName=api, a new "*" space entry is disabled, prod is
			// enabled, and inside prod a new "*" service entry is disabled and api is enabled. A
			// wildcard entry that already exists in configuration is left as configured.
			if (!string.IsNullOrWhiteSpace(configs.QuantumSpace))
			{
				var _quantumSpace    = (configs.QuantumSpace    ?? "").TrimOrNull();
				var _serviceName     = (configs.ServiceName     ?? "").TrimOrNull();
				var qserviceIsNotNull = _serviceName is not null;
				ConsoleEx.WriteLine($"Setting up serving filter. Serving quantum space '{_quantumSpace}' {(qserviceIsNotNull ? $"and service '{_serviceName}'" : "")}");

				var qspaces = configs.QuantumSpaces ??= new();
				if (!qspaces.TryGetValue("*", out var wildcardQspace))
				{
					qspaces["*"] = wildcardQspace = new QuantumSpaceOptions() { IsEnabled = false };
				}
				if (!qspaces.TryGetValue(_quantumSpace, out var qspace))
				{
					qspaces[_quantumSpace] = qspace = new();
				}
				qspace.IsEnabled = true;

				if ( qserviceIsNotNull )
				{
					var qservices = qspace.Services;
					if (!qservices.TryGetValue("*", out var wildcardService))
					{
						qservices["*"] = wildcardService = new ServiceOptions() { IsEnabled = false };
					}
					if (!qservices.TryGetValue(_serviceName, out var qservice))
					{
						qservices[_serviceName] = qservice = new();
					}
					qservice.IsEnabled = true;
				}
			}

			// Copies every space with a non-blank key into Registry.QuantumSpacesFilters, trimmed
			// and lowercased. Service keys are normalised the same way and blank service keys are
			// dropped. For example, " Prod " becomes "prod".
			foreach (var (key, qspace) in (configs?.QuantumSpaces ?? new()))
			{
				var _d = key;
				if (!string.IsNullOrWhiteSpace(_d))
				{
					var services = qspace.Services.Where(kv => !string.IsNullOrWhiteSpace(kv.Key)).ToDictionaryEx(kv => kv.Key.Trim().ToLowerInvariant(), kv => kv.Value);
					// The Services collection is rebuilt in place, so the same options object
					// placed in the filter carries the normalised service keys.
					qspace.Services.Clear();
					qspace.Services.AddFromSource(services);
					Registry.QuantumSpacesFilters[_d.Trim().ToLowerInvariant()] = qspace;
				}
			}

			// Can be null when no auth key is configured. In that case the fiber below receives
			// null auth fields through its null-conditional arguments.
			Registry.AuthKey = EntityAuthKey.Deserialize(configs.EntityAuthKey);

			ConsoleEx.WriteLine($"AuthKey = {(Registry.AuthKey is not null ? $"{Registry.AuthKey.KeyId} (authority:{Registry.AuthKey.AuthorityPublicKey?.Clamp(64)}...)" : "None")}");

			Registry.DataTempDirectory = Path.Combine( configs.DataPath, "tmp");
			if (!Directory.Exists(Registry.DataTempDirectory))
			{
				try { Directory.CreateDirectory(Registry.DataTempDirectory); } catch { }
			}

			// ConfigureAwait(false) resumes the rest of boot without the caller's synchronization
			// context.
			await Task.Delay(1).ConfigureAwait(false);
			if (configs.QuantumSpace is not null)
			{
				ConsoleEx.WriteLine($"Quantum Space : {configs.QuantumSpace}");
			}
			if (configs.ServiceGroup is not null)
			{
				// ServiceGroup only takes effect together with QuantumSpace, so a warning is
				// appended when QuantumSpace is missing.
				ConsoleEx.WriteLine($"Service Group : {configs.ServiceGroup} {(configs.QuantumSpace is null ? "(warning: no QuantumSpace config is specified. setting is ignored)" : null)}");
			}
			if (configs.ServiceGroups is not null)
			{
				ConsoleEx.WriteLine($"Service Groups : {string.Join(",", configs.ServiceGroups)} {(configs.QuantumSpace is null ? "(warning: no QuantumSpace config is specified. setting is ignored)" : null)}");
			}
			if (configs.EntityGroup is not null)
			{
				ConsoleEx.WriteLine($"Entity Group : {configs.EntityGroup}");
			}
			if (configs.EntityGroups is not null)
			{
				ConsoleEx.WriteLine($"Entity Groups : {string.Join(",", configs.EntityGroups)}");
			}
			ConsoleEx.WriteLine($"Is Ephemeral : {configs.IsEphemeral}");
			ConsoleEx.WriteLine($"EntityID : {Registry.EntityId}");
			ConsoleEx.WriteLine();

			if (IsRunning)
			{
				if (!IsRunningInReactor)
				{
					// Only a standalone process changes its own priority, because in reactor mode
					// the process is shared. A refused priority change is ignored.
					try { myProcess.PriorityClass = configs.ProcessPriority; } catch { }
				}
				try
				{
					// Read from the SDK_Compatibility attribute on the FireflyService assembly. It
					// falls back to 0 when the attribute is missing or reading it fails.
					Registry.MySdkCompatibilityVersion = typeof(FireflyService).Assembly.GetCustomAttribute<SDK_Compatibility>()?.Version ?? 0;
				}
				catch { }

				//
				// VERSION REPORTING
				//
				if(!IsRunningInReactor)
				{
					try
					{
						// Error reporting exists only outside reactor mode. The version request is
						// bounded to 10 seconds, and any failure is asserted without stopping
						// boot.
						Registry.ErrorReporting = new(Registry.EntityType, Registry.VersionStr, productId: Registry.ProductID, licenseType: 0, userId: 0, traceTypesToReport: DebugEx.eTraceType.Assert | DebugEx.eTraceType.Critical) { ReportErrors = configs.Telemetry };
						await Registry.ErrorReporting.GetVersionAsync().AwaitEx(TimespanEx.FromSeconds(10), null);
					}
					catch (Exception exxx)
					{
						DebugEx.Assert(exxx);
					}
				}

				//
				// BOOT BACK OFF ALGORITHM
				//
				if (IsRunning)
				{
					// Environment.TickCount64 counts milliseconds since the system started, not
					// since the process started. With 150000 ms of uptime, 150000 / 60000 = 2,
					// which is below 3, so boot waits 30 seconds; from 180000 ms onwards there is
					// no delay.
					if (Environment.TickCount64 / 60_000 < 3/*min*/)
					{
						// We will delay boot for some time to avoid
						// boot loops in case there is a critical failure on booting up
						//
						// Context
						// -----------
						// Docker/systemd might get burnt for too much 
						// restart attempts in a short amount of time and
						// give up retries.
						//
						// Solution
						// -----------
						// On boot we will add a delay period of SECONDS to avoid instant
						// too much restart attempts in the first 3 minutes up time.
						ConsoleEx.WriteLine("(boot back-off delay)");
						await Task.Delay(TimeSpan.FromSeconds(30));
					}
				}

				//
				// START SYSTEM QUANTUM FIBER
				//
				if (IsRunning)
				{
					// Handshake with LH and start the fiber
					ConsoleEx.WriteLine("Connecting system fiber ...");
					// The system fiber uses quantum space id 0, and its connection signature is
					// created for fence 0. Every later system component (logging, hail, anomaly
					// detection, supervisor, ping) is built on this instance, so it must be
					// started first.
					var connectionString = configs.KaleidoscopeConnectionString;
					Registry.SystemFiberMQ =
					 new Fiber.Kaleidoscope.Fiber(
						qSpaceName                    : "Glow.System",
						qSpaceId                      : 0,
						FiberProtocol                 : Registry.FiberProtocol,
						EntityID                      : Registry.EntityId,
						EntityType                    : Registry.EntityType,
						ConnectionString              : connectionString,
						AuthKeyId                     : Registry.AuthKey?.KeyId,
						AuthKey                       : Registry.AuthKey?.CreateConnectionSignature(EntityId: Registry.EntityId, QuantumSpaceFence: 0),
						ServerPublicKey               : Registry.AuthKey?.AuthorityPublicKey,
						ServerPublicKeySalt           : Registry.AuthKey?.Salt,
						loglevel                      : LogLevel.Debug,
						IsP2PEnabled                  : configs.IsP2PEnabled
					);
					var fiber = Registry.SystemFiberMQ;
					if (fiber == null)
					{
						throw new Exception("Could not create fiber.");
					}
					await fiber.StartAsync();

					// Register consumers
					ConsoleEx.WriteLine($"Registering fiber consumers ...");
					// Per-entity queue on the EntityBus exchange. It matches general broadcasts,
					// broadcasts for this entity type, and messages addressed to this entity id or
					// to this type plus id. It is an ordered broadcast queue; a failed
					// registration is only traced and boot continues.
					if (fiber.RegisterConsumer(
						ExchangeName     : Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName,
						QueueName        : $"{Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName} => {Registry.EntityId}",
						RoutingKeys      : [fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
											fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, Registry.EntityType, true),
											fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicEntityIdToken, Registry.EntityId, true),
											fiber.BuildRoutingKey(Registry.EntityType, Registry.EntityId, true)
										   ],
						IsShared         : false,
						QueueType        : SDK.Fiber.QueueTypes.OrderedBroadcastQueue,
						EntityBusHandlers.Bus.OnRx
					) is null)
					{
						DebugEx.TraceLog($"[Fiber.MQ] Could not register personal consumer (EntityBus)");
					}
					// Same four routing keys on the AnnouncementBus exchange, but as an async
					// queue, so announcements are not held to the ordered delivery used for
					// EntityBus.
					if (fiber.RegisterConsumer(
						ExchangeName     : Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName,
						QueueName        : $"{Welbelio.Glow.API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName} => {Registry.EntityId}",
						RoutingKeys      : [fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, true),
											fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, Registry.EntityType, true),
											fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicEntityIdToken, Registry.EntityId, true),
											fiber.BuildRoutingKey(Registry.EntityType, Registry.EntityId, true)
										   ],
						IsShared         : false,
						QueueType        : SDK.Fiber.QueueTypes.AsyncQueue,
						AnnouncementBusHandlers.Bus.OnRx
					) is null)
					{
						DebugEx.TraceLog($"[Fiber.MQ] Could not register personal consumer (AnnouncementBus)");
					}
					ConsoleEx.WriteLine($"system fiber setup completed.");
				}

				if (!IsRunning) { return; }

				// Needs the system fiber, so it is created only after the fiber has started.
				Registry.EntityLoggingService = new Base.Logging.EntityLoggingService(Registry.SystemFiberMQ, IsRunningInReactor);
				if (!IsRunning) { return; }


				// validate no previous containers are running
				try
				{
					// Removes containers left behind by an earlier run. It lists running
					// containers as "ID : Names", keeps those whose name starts with Firefly.Srv-,
					// and force-removes each one. Listing is bounded to 10 seconds and each
					// removal to 5 seconds; every error is swallowed.
					bool isDockerAvailable = await DockerDotnetHost.IsDockerAvailable();
					if (isDockerAvailable)
					{
						ConsoleEx.WriteLine($"Docker availability detected!");
						await Task.Delay(1000);

						//  ( collect any previous containers )
						var prevContainers = new List<(string id, string name)>();
						try
						{
							var listDockerContainersCmd = "container ls --format \"{{.ID}} : {{.Names}}\"";
							var lsResp = await Welbelio.Tools.VFTools.RunShellCommandAsync(
								command: "docker", arguments: listDockerContainersCmd,
								CreateNoWindow: true
							).TimeoutAfter(Welbelio.TimespanEx.Seconds_10);

							if (lsResp.exitCode == 0)
							{
								var containerNames = lsResp.output.Split(["\r\n", "\n"], StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
								for (int i = 0; i < containerNames.Length; i++)
								{
									try
									{
										// For a line such as "3f2a9c1b : Firefly.Srv-api", the id
										// is the first field and the name is the last. Ids that
										// are not purely letters and digits are skipped, so only
										// such ids are placed inside the quoted rm command.
										var ncFields = containerNames[i].Split(" : ", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
										var id = ncFields[0];
										var name = ncFields[ncFields.Length - 1];
										if (name.StartsWith("Firefly.Srv-") && id.All(char.IsLetterOrDigit))
										{
											prevContainers.Add((id, name));
										}
									}
									catch { }
								}
							}
						}
						catch { }

						//  ( remove any dead containers )
						foreach (var (id, name) in prevContainers)
						{
							try
							{
								ConsoleEx.WriteLine($"Removing old container {id} ({name})");
								var removeContainerCmd = $"rm -f \"{id}\"";
								_ = await VFTools.RunShellCommandAsync(command: "docker", arguments: removeContainerCmd, CreateNoWindow: true).TimeoutAfter(Welbelio.TimespanEx.Seconds_5);
							}
							catch { }
						}
					}
				}
				catch {}
				if (!IsRunning) { return; }

				// Pings start immediately and repeat every PingInterval. Because spaces are loaded
				// after this point, the first pings may report no quantum spaces.
				pingTimer.Change(0, Welbelio.Glow.API.Internal.Lighthouse.Constants.PingInterval.MillisecondsI);

				//
				// Load QSpaces
				//
				try 
				{
					// First pass: only subdirectories whose names parse as long are considered.
					// Each one's info file is decrypted with HologramPassword and kept only if its
					// Id matches the directory name; for example, directory 42 holding Id 43 is
					// skipped. Any failure on one directory silently skips that directory.
					var qspacesDir = Registry.GetQSpacesDirectory() + Path.DirectorySeparatorChar;
					Dictionary<long, QuantumSpaceInfo.dbModel_QuantumSpaceInfo> qspacesInfo = new();
					{
						if (Directory.Exists(qspacesDir))
						{
							var dirs = Directory.GetDirectories(qspacesDir, "*", SearchOption.TopDirectoryOnly);
							for (int i = 0; i < dirs.Length; i++)
							{
								var qspaceFilename = Path.GetFileName(dirs[i]);
								if ( !string.IsNullOrWhiteSpace(qspaceFilename) && 
									 long.TryParse(qspaceFilename, out long qspaceId) )
								{
									try
									{
										var qspaceInfoPath = Registry.GetFile_QSpaceInfo(qspaceId);
										if (File.Exists(qspaceInfoPath))
										{
											var bStream = await File.ReadAllBytesAsync(qspaceInfoPath);
											if (bStream != null)
											{
												var enc = Welbelio.Cryptography.Symmetric.DecryptBytes_AES(bStream, Registry.HologramPassword);
												if (enc != null)
												{
													var qspaceInfo = enc.FromJSON<QuantumSpaceInfo.dbModel_QuantumSpaceInfo>();
													if (qspaceInfo != null && qspaceInfo.Id == qspaceId)
													{
														qspacesInfo[qspaceId] = qspaceInfo;
													}
												}
											}
										}
									}
									catch { }
								}
							}
						}
					}

					// Holograms are collected first and reloaded only after every space is
					// registered in Registry.
					List<(QuantumSpaceInfo _qspace, Welbelio.Glow.SDK.Hologram _hologram)> onQuantumSpaceHologramLoaded = new();

					if (Directory.Exists(qspacesDir))
					{
						foreach (var (qspaceId, qspaceDescriptor) in qspacesInfo)
						{
							try
							{
								var hologramDir = Registry.GetDirectory_QSpace(qspaceId);
								var hologramFile = Path.Combine(hologramDir, "Hologram.pghologram");
								if (File.Exists(hologramFile))
								{
									var hologram = await Welbelio.Glow.SDK.HologramDescriptors.HologramTools.DeserializeAsync(hologramFile, Registry.HologramPassword);

									// Fields missing from the stored descriptor default to
									// enabled, NoProcessing for every PII logging mode, and
									// Information log level.
									var qspace = new QuantumSpaceInfo
									{
										Id = qspaceDescriptor.QSpaceId,
										Name = qspaceDescriptor.Name,
										_IsEnabled = qspaceDescriptor?.IsEnabled ?? true,
										IsEnabledIntent = qspaceDescriptor?.IsEnabled ?? true,
										LoggingHandlingMode_IP = qspaceDescriptor?.LoggingHandlingMode_IP ?? Welbelio.Glow.SDK.PIIHandlingModes.NoProcessing,
										LoggingHandlingMode_Email = qspaceDescriptor?.LoggingHandlingMode_Email ?? Welbelio.Glow.SDK.PIIHandlingModes.NoProcessing,
										LoggingHandlingMode_Telephone = qspaceDescriptor?.LoggingHandlingMode_Telephone ?? Welbelio.Glow.SDK.PIIHandlingModes.NoProcessing,
										LoggingHandlingMode_CreditCard = qspaceDescriptor?.LoggingHandlingMode_CreditCard ?? Welbelio.Glow.SDK.PIIHandlingModes.NoProcessing,
										LogLevel = qspaceDescriptor?.LogLevel ?? LogLevel.Information,
									};
									// The space is registered by id and by name before its
									// hologram is reloaded. From then on, the ping handler and
									// tunnel requests can see it.
									Registry.QuantumSpaces.Add(qspace.Id, qspace);
									Registry.QuantumSpaces2.Add(qspace.Name, qspace);


									//
									// Remove stale services
									//
									try
									{
										// Each subdirectory of the space whose lowercased name
										// matches no service in the hologram schema is deleted.
										// When the schema has no service list, srvList is null,
										// the lookup yields null, and every service directory is
										// deleted. If a delete fails, deployment cleanup still
										// runs for that directory.
										var srvList = hologram?.FireflySchema?.Services;

										string qspacesDir_serv = hologramDir + Path.DirectorySeparatorChar;
										var serv_directories = Directory.EnumerateDirectories(qspacesDir_serv);
										foreach (var _d in serv_directories)
										{
											try
											{
												var _srvName = FileSystem.GetDirectorySingleName(_d).ToLowerInvariant();

												//  Remove service
												if (srvList?.FirstOrDefault(_srv => _srv?.Name?.ToLowerInvariant() == _srvName) == null)
												{
													try
													{
														Directory.Delete(_d, true);
														continue;
													}
													catch { /* ignore */ }
												}

												//  Remove stale deployments
												var filesDir = EnvironmentEx.PathCombineSafe(_d, "files") + Path.DirectorySeparatorChar;
												if (!Directory.Exists(filesDir))
												{
													try
													{
														Directory.CreateDirectory(filesDir);
													}
													catch { }
												}
												if (Directory.Exists(filesDir))
												{
													// Only numerically named deployment folders are
													// considered. With folders files/7 and files/8 and a
													// hologram DeploymentId of 8, folder 7 is deleted.
													// Folders with non-numeric names are left untouched.
													var deploymentsList = Directory.EnumerateDirectories(filesDir).Select(_d => FileSystem.GetDirectorySingleName(_d)).Where(_d => _d.IsInteger()).Select(_d => _d.ParseToInt64(0)).ToList();
													foreach (var deploymentId in deploymentsList)
													{
														if (deploymentId != hologram.DeploymentId)
														{
															try
															{
																Directory.Delete(EnvironmentEx.PathCombineSafe(_d, "files", deploymentId.ToStringInvariant()), true);
															}
															catch { }
														}
													}
												}
											}
											catch { }

										}

									}
									catch { }

									onQuantumSpaceHologramLoaded.Add((_qspace: qspace, _hologram: hologram));
								}
							}
							catch (Exception qsiex)
							{
								DebugEx.Assert(qsiex, $"Could not load quantum space {qspaceDescriptor.Name}");
							}
						}
					}

					foreach (var (_qspace, hologram) in onQuantumSpaceHologramLoaded)
					{
						try
						{
							// Each reload is bounded to 10 seconds. A failure or timeout is
							// asserted for that space only, and the other spaces still load.
							await _qspace.RequestHologramReloadAsync(hologram).TimeoutAfter(Welbelio.TimespanEx.Seconds_10);
						}
						catch(Exception qsiex)
						{
							DebugEx.Assert(qsiex, $"Could not start qspace {_qspace.Name}");
						}
					}
				}
				catch (Exception srvex)
				{
					DebugEx.Assert(srvex, "Could not start services");
				}



				//
				// Hail
				//
				if (!IsRunning) { return; }
				// Starts the periodic hail, then sends one hail immediately with a 15-second
				// bound.
				LighthouseHail.StartPeriodicHail();
				await LighthouseHail.HailAsync().TimeoutAfter(Welbelio.TimespanEx.Seconds_15, false);

				//
				// resolve system anomalies
				//
				if (!IsRunning) { return; }
				// CPU and memory anomaly detectors observe this process and report over the system
				// fiber. Both are stopped first during shutdown.
				Registry.AnomalyDetection_CPU = new(Registry.EntityId, Registry.EntityTypeSdk, Registry.SystemFiberMQ, myProcess, 0, null, true);
				Registry.AnomalyDetection_Memory = new(Registry.EntityId, Registry.EntityTypeSdk, Registry.SystemFiberMQ, myProcess, 0, null, false, true);

				//
				// Start self supervisor service
				//
				if (!IsRunningInReactor)
				{
					// Self supervision runs only as a standalone process, mirroring the priority
					// and error-reporting choices above.
					Registry.SelfSupervisor = new SelfSupervisor("Firefly", Registry.SystemFiberMQ, null);
					await Registry.SelfSupervisor.StartAsync();
				}

				//	Garbage Collect
				try { GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, blocking: true, compacting: true); } catch { }
				// Fire-and-forget second compacting collection five minutes after boot, following
				// the one just performed.
				_ = Task.Delay(TimeSpan.FromMinutes(5))
				.ContinueWith(_ =>
				{
					try { GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, blocking: true, compacting: true); } catch { }
				});
			}
		}
		/// <summary>
		/// Counts consecutive failed pings. Failures 0 to 4 each print a warning, the failure at
		/// count 5 prints that reporting is paused, and later failures print nothing. A success
		/// after any failure prints a recovery line and resets the count to 0.
		/// </summary>
		private static int __pingErrorsCounter;

		/// <summary>
		/// A timer tick that finds this set returns at once instead of building a second ping. The
		/// finally block clears it on every exit path.
		/// </summary>
		private static bool __pingTimerHandlerRunning = false;
		/// <summary>
		/// Ping
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static async void pingTimerHandler(object state)
		{
			if (__pingTimerHandlerRunning) { return; }
			__pingTimerHandlerRunning = true;
			try
			{
				// Hands control back to the timer before any work starts. The handler then returns
				// early if the system fiber does not exist yet.
				await Task.Yield();
				var fiber = Registry.SystemFiberMQ;
				if (fiber == null) { return; }

				//
				// cpu
				//
				byte cpuUsage = 0;
				try
				{
					var timestamp = TimespanEx.GetTimeStamp();
					// CPU share is the process CPU time since the last sample divided by cores ×
					// elapsed wall time, limited to 0..1 and scaled to 0..255. Example: 4 cores,
					// 1000 ms elapsed and 800 ms of CPU give 800 / 4000 = 0.2, which becomes byte
					// 51.
					var elapsedMs = Math.Max(0, (timestamp - _cpuMeasureLastTimestamp).MillisecondsI);
					var totalCpuMs = myProcess?.TotalProcessorTime.TotalMilliseconds ?? 0;
					var cpuPercent = (float)((totalCpuMs - _cpuLastCpuTotalTimeMs).ClampFloor(0d) / (Environment.ProcessorCount * (double)elapsedMs)).Saturate();
					cpuUsage = (byte)(cpuPercent.Saturate() * 255);
					_cpuMeasureLastTimestamp = timestamp;
					_cpuLastCpuTotalTimeMs = totalCpuMs;
				}
				catch { }

				//
				// create quantum spaces
				//
				var qspaces = Registry.QuantumSpaces.Values.Where(q => q.IsEnabled).ToList();

				//
				// create ping request
				//
				var req = new Ping.Request
				{
					Timestamp = DateTime.UtcNow,
					Flags = Registry.Configs.IsEphemeral ? Ping.Request.eFlags.IsEphemeral : 0,
					QuantumSpaces = qspaces.Select(q => new Ping.Request.QuantumSpaceDescriptor
					{
						Id = q.Id,
						DeploymentId = q.DeploymentId,
						Health = 255,
						RequestCount = Interlocked.Exchange(ref q.RequestCounter, 0u),
						Services = q.Supervisors
							.Where(s => s.Value.ServiceHost == ServiceHosts.DotNet_Portable)
							.Select(s => s.Value)
							.Select(s => new Ping.Request.QuantumSpaceDescriptor.ServiceDescriptor
							{
								Name = s.ServiceName,
								Health = s.ServiceHealthStatus == ServiceHealthStatus.Healthy && s.ServiceExecutionStatus == ServiceExecutionStatus.Running ? (byte)255 : (byte)0
							}
						).ToList()
					}).ToList(),
					Health = 255,
					Entity_CPU_Usage = cpuUsage,
					Entity_MemoryUsed_MB = 0,
					Entity_Disk_Free = 0,
					Entity_Disk_Usage = 0,
					HostMachine_CPU_Usage = 0,
					HostMachine_MemoryUsed_MB = 0,
					HostMachine_TotalPhysicalMemory_MB = 0,
					RequestCount = 0,
					NetworkTx = 0,
					NetworkRx = 0,
				};

				try
				{
					// Bytes are converted to MiB by dividing by 1048576 and clamped to the uint
					// range. For example, 17179869184 bytes of physical memory becomes 16384.
					req.HostMachine_TotalPhysicalMemory_MB = (uint)(EnvironmentEx.TotalPhysicalMemory / 1048576f).Clamp(0f, uint.MaxValue);
					var vmBytes = (EnvironmentEx.TotalPhysicalMemory - EnvironmentEx.TotalAvailableMemory).ClampFloor(0ul);
					req.HostMachine_MemoryUsed_MB = (uint)((vmBytes / 1048576UL).Clamp(0UL, uint.MaxValue));
				}
				catch { /* ignore */ }

				//
				// entity memory
				//
				try
				{
					var vmBytes = (ulong)await EnvironmentEx.GetProcessMemoryUsageAsync();
					req.Entity_MemoryUsed_MB = (uint)((vmBytes / 1048576UL).Clamp(0UL, uint.MaxValue));
				}
				catch { /* ignore */ }

				//
				// disk
				//
				try
				{
					var dxData = new DriveInfo(Registry.Configs.DataPath);
					// Reports the smaller free fraction of the data drive and the temp drive,
					// scaled to 0..255. Example: 40% free and 10% free give 0.1 × 255 = 25.5,
					// which the byte cast truncates to 25.
					var dxDataFreeDiskPercent = dxData.TotalFreeSpace / (double)dxData.TotalSize;
					var dxTmp = new DriveInfo(Path.GetTempPath());
					var dxTmpFreeDiskPercent = dxTmp.TotalFreeSpace / (double)dxTmp.TotalSize;
					// Below 512 KiB free in the temp directory, one incident is raised.
					// _tmp_disk_error_reported suppresses repeats until free space recovers and
					// clears the flag.
					if (dxTmp.TotalFreeSpace < 512 * 1024/*bytes*/)
					{
						if (!_tmp_disk_error_reported)
						{
							_tmp_disk_error_reported = true;
							await Base.Lighthouse.IncidentReporting.Report(Registry.SystemFiberMQ, 0, Welbelio.Glow.SDK.IncidentTypes.DiskInsufficientSpaceAvailable, $"Temp directory out of space!  ({Registry.EntityId})", $"Temp directory '{Path.GetTempPath()}' has less than 500kb available! This could disrupt service deployments on this machine.", null, $"Firefly.Watchdog.TempDiskAvailable");
						}
					}
					else
					{
						_tmp_disk_error_reported = false;
					}
					var dxFreeDiskPercent = Math.Min(dxDataFreeDiskPercent, dxTmpFreeDiskPercent);
					req.Entity_Disk_Free = (byte)(dxFreeDiskPercent.Saturate() * 255);
				}
				catch { /* ignore */ }

				//
				// network
				//
				try
				{
					ulong _in = 0, _out = 0;
					(_out, _in) = fiber.GetMetrics(Reset: true);
					var _mbIn = (uint)(_in / 1024);
					var _mbOut = (uint)(_out / 1024);
					req.NetworkTx = _mbOut;
					req.NetworkRx = _mbIn;
				}
				catch { /* ignore */ }

				//
				// send ping
				//
				var isSucceed = await fiber.SendMessage(Welbelio.Glow.API.Internal.Fiber.PingBus.Constants.ExchangeName, fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true), req, Timeout: Welbelio.Glow.API.Internal.Lighthouse.Constants.PingInterval * 2.25f);
				// Error counting and console output happen only as a standalone process; in
				// reactor mode ping results are not reported.
				if (!isSucceed && !Registry.IsRunningInReactor)
				{
					if (__pingErrorsCounter < 5/*reports*/)
					{
						Console.WriteLine($"WARN ** failed to send ping to primary lighthouse.");
					}
					else if (__pingErrorsCounter == 5)
					{
						Console.WriteLine($"WARN ** Ping to primary lighthouse failure reporting paused.");
					}
					__pingErrorsCounter++;
				}
				else if (!Registry.IsRunningInReactor)
				{
					if (__pingErrorsCounter != 0)
					{
						Console.WriteLine($"INFO ** Ping to primary lighthouse succeeded!");
					}
					__pingErrorsCounter = 0;
				}
			}
			catch { }
			finally
			{
				__pingTimerHandlerRunning = false;
			}
		}

		/// <summary>
		/// CPU sample from the previous tick, read and replaced only by the ping handler.
		/// </summary>
		private static double _cpuLastCpuTotalTimeMs;
		private static TimespanEx _cpuMeasureLastTimestamp;

		/// <summary>
		/// One-way tunnel messages are not handled: every one raises an assert and is otherwise
		/// dropped.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static async ValueTask BlazeTunnel_OnMessageReceived(SPChannel.IConnection Connection, CommonRPCChannel Channel, object Message)
		{
			DebugEx.Assert("Unknown msg received");
		}

		/// <summary>
		/// Connection.Tag identifies the tunnel: a QuantumSpaceInfo for a space tunnel, or the
		/// string "glow.system" for the system tunnel. GetInfo, GetLogsArchive and GetServiceDump
		/// requests are answered; any other request asserts and returns null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal static async ValueTask<object> BlazeTunnel_OnRequestReceived(SPChannel.IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
		{
			var qspace = Connection.Tag as QuantumSpaceInfo;
			var isSystemTunnel = Connection.Tag is string s && s == "glow.system";


			//
			// class GetInfo
			//
			if (Request is GetInfo.Request)
			{
				// The system tunnel gets one entry with a null service name holding systemMemLog.
				// A space tunnel gets a "** SYSTEM **" entry with the space logger's log, plus one
				// entry per supervisor.
				var services = new List<GetInfo.Response.ServiceInfo> { };
				if (isSystemTunnel)
				{
					services.Add(new GetInfo.Response.ServiceInfo
					{
						ServiceName = null,
						Log = systemMemLog?.WhereNotNull().ToArray()
					});
				}
				else
				{
					services.Add(
						new GetInfo.Response.ServiceInfo
						{
							ServiceName = "** SYSTEM **",
							Log = qspace.Logger.CurrentLog.WhereNotNull().ToArray()
						}
					);
					foreach (var supervisor in qspace.Supervisors.Values)
					{
						services.Add(
							new GetInfo.Response.ServiceInfo
							{
								ServiceName = supervisor.ServiceName,
								Log = supervisor.CurrentLog?.WhereNotNull().ToArray()
							}
						);
					}
				}

				return new GetInfo.Response
				{
					IsSuccess = true,
					Services = services
				};
			}


			//
			// class GetLogsArchive
			//
			else if (Request is GetLogsArchive.Request)
			{
				var lgAr = (Request as GetLogsArchive.Request);
				// Trimmed and lowercased, so " ** SYSTEM ** " matches "** system **", and
				// supervisor lookups are case-insensitive as long as the keys are stored in
				// lowercase.
				var _srvName = lgAr.ServiceName?.Trim()?.ToLowerInvariant() ?? String.Empty;

				if (lgAr.ServiceName == null) // ( special : null is reserved for entity logs)
				{
					throw new Exception("Entity logs download not supported.");
				}
				else if (_srvName == "** system **")
				{
					// The pseudo-service "** system **" has no archive, so an empty stream is
					// returned.
					return new MemoryStream();
				}
				else
				{
					var supervisor = qspace?.Supervisors?.TryGetOrDefault(_srvName, null);
					if (supervisor == null)
					{
						throw new Exception("Service Supervisor not found");
					}
					// The supervisor writes its archive into memory. The stream is then rewound so
					// the caller reads it from the start.
					MemoryStream stream = new MemoryStream(4096 * 8);
					await supervisor.GetLogsArchive(stream);
					stream.Position = 0;
					return stream;
				}
			}


			//
			// class GetServiceDump
			//
			else if (Request is GetServiceDump.Request)
			{
				var dumpReq = (Request as GetServiceDump.Request);
				var supervisor = qspace?.Supervisors?.TryGetOrDefault(dumpReq.ServiceName?.Trim()?.ToLowerInvariant() ?? String.Empty, null);
				if (supervisor == null)
				{
					throw new Exception("Service Supervisor not found");
				}

				// A null, blank or missing dump path each raise a different exception, which the
				// caller receives as the request's failure.
				var dumpFilepath = await supervisor.CreateDumpAsync(dumpReq.DumpType, cancellationToken);
				if (string.IsNullOrWhiteSpace(dumpFilepath))
				{
					throw new Exception("Failed to create dump.");
				}
				if (!File.Exists(dumpFilepath))
				{
					throw new Exception("Could not find dump file.");
				}

				// The returned channel management object is the immediate reply. The dump is then
				// deflate-compressed into the new stream channel in the background. Nested await
				// using disposes the deflate stream first, writing its final block, then the file,
				// then the channel stream.
				var newChannel = Channel.AcceptNewChannel<StreamOutChannel>(Request, out var cMgmt);
				_ = Task.Run(async () =>
				{
					try
					{
						await using (var outStream = newChannel.Stream)
						await using (var fs = File.OpenRead(dumpFilepath))
						await using (var def = new System.IO.Compression.DeflateStream(outStream, System.IO.Compression.CompressionLevel.Optimal))
						{
							await fs.CopyToAsync(def);
						}
					}
					finally
					{
						// The dump file is deleted whether the copy succeeded or failed.
						try { File.Delete(dumpFilepath); } catch { }
					}
				});
				return cMgmt;
			}
			else
			{
				DebugEx.Assert("Unknown request received");
			}
			return null;
		}



		/// <summary>
		/// Returns false for an unknown id. Otherwise it removes the space from both lookup maps
		/// before taking its lock, so pings stop listing it. It then disposes every supervisor, up
		/// to 8 at a time, and deletes the space directory. It returns true even when some service
		/// removals fail, because those are only logged.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static async Task<bool> DeleteQuantumSpace(long Id)
		{
			var spaceInfo = Registry.QuantumSpaces.TryGetOrDefault(Id, null);
			if (spaceInfo == null)
			{
				return false;
			}

			Registry.QuantumSpaces.Remove(Id);
			Registry.QuantumSpaces2.Remove(spaceInfo.Name);

			// The space lock is held while supervisors and files are removed. ReleaseLock in
			// finally frees it even if a step throws.
			await spaceInfo.locker.GetLockAsync();
			try
			{
				await ParallelEx.AsyncConsumption( spaceInfo.Supervisors.GetAndClear(), maxParallelism: 8, async kv => 
				{
					try
					{
						if (!await kv.Value.RemoveAndDispose())
						{
							ConsoleEx.WriteLine($"Failed to remove service {spaceInfo.Name}/{kv.Key}");
						}
					}
					catch(Exception ex)
					{
						DebugEx.Assert(ex, $"Unhandled exception while deleting service {spaceInfo.Name}/{kv.Key}");
					}
				});

				{
					try
					{
						if (Directory.Exists(Registry.GetDirectory_QSpace(Id)))
						{ 
							Directory.Delete(Registry.GetDirectory_QSpace(Id), true); 
						}
					}catch(Exception ex)
					{
						DebugEx.Assert(ex, $"Unhandled exception while deleting qspace folder '{spaceInfo.Name}'");
					}
				}
			
			}
			finally
			{
				spaceInfo.locker.ReleaseLock();
			}
			

			return true;
		}

		#region StopAsync

		/// <summary>
		/// Guards the first-call check in StopAsync. Together with IsShuttingDown and
		/// _shutDownTask, it makes every caller share a single shutdown run.
		/// </summary>
		private static object shutdownLocker = new object();
		public static bool IsShuttingDown = false;
		private static Task<bool> _shutDownTask;

		/// <summary>
		/// Stops the service.
		/// Runs only once
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Task<bool> StopAsync()
		{
			// The first caller sets IsShuttingDown and starts _doStopAsync. Every later caller
			// receives the same task, so concurrent stop requests await one shutdown.
			lock (shutdownLocker)
			{
				//
				// Run only once
				//
				if (IsShuttingDown)
				{
					return _shutDownTask;
				}

				IsShuttingDown = true;
				return _shutDownTask = _doStopAsync();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private static async Task<bool> _doStopAsync()
		{
			try
			{
				// _doStopAsync is first called while shutdownLocker is held. This yield returns
				// control right away, so the shutdown work runs after the lock has been released.
				await Task.Delay(1).ConfigureAwait(false);

				DebugEx.TraceLog($"------------------------------------------------------{Environment.NewLine}" +
								$"                     Shutting down                    {Environment.NewLine}" +
								$"------------------------------------------------------");

				//
				// stop incident reporting watchdogs
				//
				appHost?.StopAsync();
				if (Registry.AnomalyDetection_CPU is not null)
				{
					try { await Registry.AnomalyDetection_CPU?.StopAsync(); } catch { }
				}
				if (Registry.AnomalyDetection_Memory is not null)
				{
					try { await Registry.AnomalyDetection_Memory?.StopAsync(); } catch { }
				}

				//
				// stop self supervisor service
				//
				try { await (Registry.SelfSupervisor?.StopAsync() ?? Task.CompletedTask); } catch { }

				//
				// stop periodic ping
				//
				pingTimer.Change(-1, -1);

				//
				// close blaze tunnels
				//
				var uninvolved_connections_closer = Task.Run(() =>
				{
					try
					{
						// The tunnel map is detached and cleared in one step, then every
						// connection is disposed with its errors ignored. The caller waits at most
						// 500 ms before continuing with shutdown.
						BlazeTunnels.GetAndClear().ForEach(t =>
						{
							var connections = t.Value;
							if (connections == null) return;
							connections.ForEach(c =>
							{
								try
								{
									c?.Dispose();
								}
								catch { }
							});
						});
					}
					catch { }
					return;
				});
				await uninvolved_connections_closer.TimeoutAfter(TimespanEx.FromMilliseconds(500));

				//
				// close logging channel
				//
				try { await Registry.EntityLoggingService.DisposeAsyncSafe(); } catch { }

				// Disposed after the logging service, which was built on this fiber.
				try { Registry.SystemFiberMQ?.Dispose(); } catch { }

				//
				// delete all supervisors
				//
				await ParallelEx.AsyncConsumption(Registry.QuantumSpaces.GetAndClear(), async qs =>
				{
					// Supervisors of every space are disposed concurrently. The space map is
					// cleared first through GetAndClear.
					await ParallelEx.AsyncConsumption(qs.Value.Supervisors.Values, s =>
					{
						return s.DisposeAsyncSafe().AsTask() ;
					});
				});

				//
				// delete docker bridge
				//
				try
				{
					var isDockerAvailable = await DockerDotnetHost.IsDockerAvailable();
					if (isDockerAvailable)
					{
						// Removes the bridge container by its fixed name with a 5-second bound. A
						// non-zero exit code prints the command output.
						var removeDockerBridgeCommand = $"rm -f \"welbelio.glow.dockerbridge.localhost\"";
						var removeDockerBridgeResp = await Welbelio.Tools.VFTools.RunShellCommandAsync(
							command: "docker", arguments: removeDockerBridgeCommand,
							CreateNoWindow: true
						).TimeoutAfter(Welbelio.TimespanEx.Seconds_5);
						if (removeDockerBridgeResp.exitCode != 0)
						{
							ConsoleEx.WriteLine($"*** ERROR : Could not stop/remove docker bridge. ({removeDockerBridgeResp.output})");
						}
					}
				}
				catch {}

				//
				// wait for all to complete
				//
				var _finalTask = uninvolved_connections_closer;
				// Waits for the tunnel closer again in case it outlived its 500 ms bound above.
				await Task.WhenAll(_finalTask);

				//
				// exit
				//
				GC.Collect();
				// Set last, so boot stages still in progress return at their next IsRunning check.
				// Any exception during shutdown makes the shared task return false instead of
				// true.
				IsRunning = false;
				return true;
			}
			catch { return false; }
		}
		#endregion


		/// <summary>
		/// Set when a low temp-space incident has been reported and cleared once at least 512 KiB
		/// is free again, so each low-space episode raises only one incident.
		/// </summary>
		private static bool _tmp_disk_error_reported = false;
	}
}
