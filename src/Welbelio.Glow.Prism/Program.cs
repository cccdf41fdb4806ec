using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.Server.Kestrel.Https;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio.Glow.API.Internal;
using GetInfo = Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base.Entities;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Prism
{
	/// <summary>
	/// Prism's start and stop: loads the configs, connects the system fiber to Kaleidoscope (and
	/// through it hails Lighthouse), then serves REST/push on the configured ports (REST/Server.cs).
	/// Reactor calls StartAsync(true, configs, null) and StopAsync() in its own process.
	/// </summary>
	public static class Program
	{
		public static bool IsRunning = true;
		public static bool IsShuttingDown = false;
		private static readonly object shutdownLocker = new();
		private static Task<bool>? _shutDownTask;
		private static IHost? appHost;
		private static WebApplication? webServer;
		private static readonly Process myProcess = Process.GetCurrentProcess();

		internal static readonly HashSetTS<IConnection> BlazeSystemTunnels = new(true);
		internal static readonly DictionaryTS<QuantumSpaceInfo, HashSetTS<IConnection>> BlazeTunnels = new(true);
		private static readonly CircularBufferTS<string> systemMemLog = new(512);
		private static readonly List<TCPReverseProxy> tcpReverseProxies = new();

		private static async Task<int> Main(string[] args)
		{
			Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
			Trace.AutoFlush = true;
			Welbelio.Glow.Base.Helpers.Enforce_ENUS_Culture();
			try { Console.OutputEncoding = Encoding.UTF8; } catch { }

			DebugEx.TraceLine += (type, text) =>
			{
				lock (systemMemLog)
					systemMemLog.PushFront(text);
			};

			appHost = Host.CreateDefaultBuilder()
				.UseSystemd()
				.ConfigureServices((_, services) => Startup.Configure(services))
				.Build();
			using var host = appHost;
			await host.StartAsync();

			try
			{
				await StartAsync(false, null, args).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				ConsoleEx.WriteLine("*** ERROR : " + ex.Message + "\r\n" + ex.StackTrace);
				DebugEx.Assert(ex, "Unhandled exception caught while starting");
				await Task.Delay(5000); // to properly report errors to logs in systemd
				return Environment.ExitCode = 1;
			}

			await host.WaitForShutdownAsync();
			return Environment.ExitCode;
		}

		public static async Task StartAsync(bool IsRunningInReactor, Configs? configs, string[]? args)
		{
			IsRunning = true;
			Registry.IsRunningInReactor = IsRunningInReactor;

			ConsoleEx.WriteLine($"----------------------------------------------");
			ConsoleEx.WriteLine($"          {Registry.ProductName}");
			ConsoleEx.WriteLine($"----------------------------------------------");
			ConsoleEx.WriteLine($"Version : " + Registry.VersionStr);

			// configs.json beside the exe, then /etc/welbelio/glow/prism/, then the user's folder,
			// PRISM_ environment variables, arguments and docker secrets (later ones win)
			if (configs == null)
			{
				var configBuilder = new ConfigurationBuilder();
				var dict = new Dictionary<string, string>();
				configBuilder.AddInMemoryCollection(dict!);
				var entity = Registry.EntityType.ToLowerInvariant();
				var applicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				foreach (var path in new[]
				{
					EnvironmentEx.PathCombineSafe(AppContext.BaseDirectory, "configs.json"),
					EnvironmentEx.IsRunningOnUnix ? $"/etc/welbelio/glow/{entity}/configs.json" : null,
					EnvironmentEx.PathCombineSafe(applicationDataPath, "Welbelio", "Glow", Registry.EntityType, "configs.json"),
					EnvironmentEx.PathCombineSafe(applicationDataPath, "welbelio", "glow", entity, "configs.json"),
				})
				{
					if (path != null && File.Exists(path))
					{
						ConsoleEx.WriteLine($"Loading config from '{path}'");
						configBuilder.AddJsonFile(path, optional: true);
					}
				}
				configBuilder.AddEnvironmentVariables("PRISM_");
				if (args != null)
					configBuilder.AddCommandLine(args);
				configBuilder.AddDockerSecret("PRISM_");
				configs = configBuilder.Build().Get<Configs>() ?? new Configs();
				configs = await EntityConfigurationSecretsBuilder.LoadSecrets(configs, configBuilder, configs.SecretsProvider, dict) ?? configs;
			}

			configs.DataPath = NamingHelpers.FixFilePath(configs.DataPath, true);
			try { Directory.CreateDirectory(configs.DataPath); } catch { }
			Registry.Configs = configs;
			ConsoleEx.WriteLine("Configs.DataPath = " + configs.DataPath);

			Registry.EntitySeed = NamingHelpers.GetProperEntitySeed(configs.EntitySeed) ?? GetOrCreateEntitySeed(configs.DataPath);
			Registry.EntityId = NamingHelpers.GetProperEntityId(Registry.EntityType, Registry.EntitySeed, configs.EntityId, null);
			Registry.HologramPassword = HologramHelpers.GeneratePassword(Registry.EntityType, Registry.EntitySeed, null);
			if (!string.IsNullOrWhiteSpace(configs.EntityAuthKey))
				Registry.AuthKey = EntityAuthKey.Deserialize(configs.EntityAuthKey);
			if (configs.HttpPort is { Count: > 0 })
				Registry.HTTP_PORT = configs.HttpPort.Distinct().ToArray();
			if (configs.HttpsPort is { Count: > 0 })
				Registry.HTTPS_PORT = configs.HttpsPort.Distinct().ToArray();
			ConsoleEx.WriteLine($"EntityID : {Registry.EntityId}");

			if (!IsRunningInReactor)
			{
				try { myProcess.PriorityClass = configs.ProcessPriority; } catch { }
			}
			Helpers.init_ConfigHtmls();

			// system fiber (Kaleidoscope); it reconnects by itself, so a missing Kaleidoscope is
			// reported and retried in the background, and the web server starts regardless
			ConsoleEx.WriteLine("Connecting system fiber ...");
			var fiber = Registry.SystemFiberMQ = new Fiber.Kaleidoscope.Fiber(
				"Glow.System",
				0,
				Registry.FiberProtocol,
				Registry.EntityId,
				Registry.EntityType,
				configs.KaleidoscopeConnectionString,
				Registry.AuthKey?.KeyId,
				Registry.AuthKey?.CreateConnectionSignature(Registry.EntityId, 0),
				Registry.AuthKey?.AuthorityPublicKey,
				Registry.AuthKey?.Salt,
				Microsoft.Extensions.Logging.LogLevel.Debug,
				configs.IsP2PEnabled);
			_ = startSystemFiberAsync(fiber);
			Registry.EntityLoggingService = new Base.Logging.EntityLoggingService(fiber, IsRunningInReactor);

			// web server
			ConsoleEx.WriteLine("Starting web server ...");
			var server = new REST.Server();
			var builder = WebApplication.CreateSlimBuilder();
			builder.WebHost.ConfigureKestrel(o =>
			{
				o.Limits.MaxRequestBodySize = configs.MaxRequestSizeLimit;
				var address = configs.LocalhostOnly ? IPAddress.Loopback : IPAddress.Any;
				foreach (var port in Registry.HTTP_PORT)
					o.Listen(address, port);
				if (configs.SSL?.IsEnabled ?? true)
				{
					foreach (var port in Registry.HTTPS_PORT)
						o.Listen(address, port, l => l.UseHttps(new TlsHandshakeCallbackOptions { OnConnection = selectCertificate }));
				}
			});
			server.ConfigureServices(builder.Services);
			// the web server leaves Ctrl+C/SIGTERM to the process: standalone, appHost's shutdown calls
			// StopAsync; in Reactor they are Reactor's
			builder.Services.AddSingleton<IHostLifetime, NoSignalsLifetime>();
			webServer = builder.Build();
			server.Configure(webServer);
			await webServer.StartAsync().ConfigureAwait(false);
			ConsoleEx.WriteLine($"Listening on http {string.Join(",", Registry.HTTP_PORT)}" + ((configs.SSL?.IsEnabled ?? true) ? $", https {string.Join(",", Registry.HTTPS_PORT)}" : ""));

			// TCP reverse proxies of the configs (each listens on its port and forwards to its destinations)
			foreach (var proxyConfigs in configs.TCP_ReverseProxies ?? [])
			{
				try
				{
					var proxy = new TCPReverseProxy(proxyConfigs);
					await proxy.StartAsync().ConfigureAwait(false);
					tcpReverseProxies.Add(proxy);
				}
				catch (Exception ex) { ConsoleEx.WriteLine($"TCP reverse proxy '{proxyConfigs?.Name}' could not start ({ex.Message})"); }
			}

			LighthouseHail.StartPeriodicHail();
		}

		private static async Task startSystemFiberAsync(Fiber.Kaleidoscope.Fiber fiber)
		{
			while (IsRunning)
			{
				try
				{
					await fiber.StartAsync().ConfigureAwait(false);
					break;
				}
				catch (Exception ex)
				{
					ConsoleEx.WriteLine($"Could not connect to Kaleidoscope ({ex.Message}); retrying in 10s");
					await Task.Delay(TimeSpan.FromSeconds(10));
				}
			}
			if (!IsRunning) return;

			string[] routingKeys =
			[
				fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken),
				fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicBroadcastToken, Registry.EntityType),
				fiber.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicEntityIdToken, Registry.EntityId),
				fiber.BuildRoutingKey(Registry.EntityType, Registry.EntityId),
			];
			if (fiber.RegisterConsumer(API.Internal.Fiber.EntityBus.Constants.ExchangeName, $"{API.Internal.Fiber.EntityBus.Constants.ExchangeName} => {Registry.EntityId}", routingKeys,
					false, SDK.Fiber.QueueTypes.AsyncQueue, EntityBusHandlers.Bus.OnRx) is null)
				DebugEx.TraceLog("[Fiber.MQ] Could not register personal consumer (EntityBus)");
			if (fiber.RegisterConsumer(API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName, $"{API.Internal.Fiber.AnnouncementBus.Constants.ExchangeName} => {Registry.EntityId}", routingKeys,
					false, SDK.Fiber.QueueTypes.AsyncBroadcastQueue, AnnouncementBusHandlers.Bus.OnRx) is null)
				DebugEx.TraceLog("[Fiber.MQ] Could not register personal consumer (AnnouncementBus)");
			ConsoleEx.WriteLine("system fiber setup completed.");
			LighthouseHail.Hail();
		}

		/// <summary>
		/// The certificate of the domain the client names (SNI), from the spaces' domains.
		/// </summary>
		private static ValueTask<SslServerAuthenticationOptions> selectCertificate(TlsHandshakeCallbackContext ctx)
		{
			var host = ctx.ClientHelloInfo.ServerName ?? string.Empty;
			Helpers.GetQuantumSpaceFromDomain(host.ToLowerInvariant(), out var domainInfo);
			return ValueTask.FromResult(new SslServerAuthenticationOptions
			{
				ServerCertificateContext = domainInfo?.SSLCertificateContext,
				ServerCertificate = domainInfo?.SSLCertificateContext == null ? domainInfo?.Certificate : null,
			});
		}

		private sealed class NoSignalsLifetime : IHostLifetime
		{
			public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;
			public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
		}

		private static string GetOrCreateEntitySeed(string dataPath)
		{
			var seedFile = EnvironmentEx.PathCombineSafe(dataPath, "entity.seed");
			if (File.Exists(seedFile))
			{
				var seed = File.ReadAllText(seedFile).Trim();
				if (seed.Length >= 16) return seed;
			}
			var newSeed = MathTools.GenerateRandomAlphaNumericString(32);
			File.WriteAllText(seedFile, newSeed);
			return newSeed;
		}

		/// <summary>
		/// Idempotent: every call after the first gets the same shutdown task.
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

		private static async Task<bool> _doStopAsync()
		{
			IsRunning = false;
			ConsoleEx.WriteLine("Stopping Prism ...");
			try { if (webServer != null) await webServer.StopAsync().ConfigureAwait(false); } catch (Exception ex) { DebugEx.Assert(ex); }
			foreach (var proxy in tcpReverseProxies)
			{
				try { await proxy.StopAsync().ConfigureAwait(false); } catch { }
			}
			foreach (var qSpace in Registry.QuantumSpaces.Values.ToArray())
			{
				try { await qSpace.DisposeAsync().ConfigureAwait(false); } catch (Exception ex) { DebugEx.Assert(ex); }
			}
			foreach (var fiber in Registry.FibersMQ.Values.ToArray())
			{
				try { fiber.Dispose(); } catch { }
			}
			try { await Registry.EntityLoggingService.DisposeAsyncSafe(); } catch { }
			try { Registry.SystemFiberMQ?.Dispose(); } catch { }
			try { if (webServer != null) await webServer.DisposeAsync().ConfigureAwait(false); } catch { }
			if (!Registry.IsRunningInReactor)
			{
				try { appHost?.Services.GetService<IHostApplicationLifetime>()?.StopApplication(); } catch { }
			}
			ConsoleEx.WriteLine("Prism stopped.");
			return true;
		}

		/// <summary>
		/// Removes a space Lighthouse no longer lists (or announced deleted): out of the registry
		/// and the domain lookups, disposed, and its folder deleted.
		/// </summary>
		internal static async Task DeleteQuantumSpace(long qSpaceId)
		{
			if (!Registry.QuantumSpaces.TryGetValue(qSpaceId, out var qSpace) || qSpace is null)
				return;
			Registry.QuantumSpaces.Remove(qSpaceId);
			if (qSpace.Name != null)
				Registry.QuantumSpaces2.Remove(qSpace.Name.ToLowerInvariant());
			Registry.UpdateQuantumSpaceNameSearchList();
			BlazeTunnels.Remove(qSpace);
			if (Registry.FibersMQ.TryGetValue(qSpaceId, out var fiber))
			{
				Registry.FibersMQ.Remove(qSpaceId);
				try { fiber?.Dispose(); } catch { }
			}
			await qSpace.DisposeAsync().ConfigureAwait(false);
			var dir = Registry.GetDirectory_QSpace(qSpaceId);
			try { if (Directory.Exists(dir)) Directory.Delete(dir, true); } catch (Exception ex) { DebugEx.Assert(ex, $"Could not delete qspace folder {dir}"); }
		}

		internal static ValueTask BlazeTunnel_OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
		{
			DebugEx.Assert("Unknown msg received", true);
			return default;
		}

		/// <summary>
		/// GetInfo over a Blaze tunnel: the system tunnel gets Prism's own log, a space tunnel its
		/// space's log.
		/// </summary>
		internal static ValueTask<object?> BlazeTunnel_OnRequestReceived(IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
		{
			if (Request is GetInfo.Request)
			{
				var qspace = Connection.Tag as QuantumSpaceInfo;
				string[] log;
				if (qspace is null)
					lock (systemMemLog) log = systemMemLog.WhereNotNull().ToArray();
				else
					log = qspace.Logger.CurrentLog.WhereNotNull().ToArray();
				return new ValueTask<object?>(new GetInfo.Response
				{
					IsSuccess = true,
					Services = [new GetInfo.Response.ServiceInfo { ServiceName = qspace is null ? null : "** SYSTEM **", Log = log }],
				});
			}
			DebugEx.Assert("Unknown request received", true);
			return new ValueTask<object?>((object?)null);
		}
	}
}
