/*
 * Runs four server parts, Kaleidoscope, Lighthouse, Prism and Firefly, inside one process, guarded
 * by a named mutex so that a second copy that cannot take it within five seconds exits with -1.
 * Main first calls Initialize, which layers configuration from files, environment variables,
 * command-line arguments and Docker secrets into Registry.Configs and sets up error reporting. It
 * then builds a service provider through ConfigureServices, starts a generic host only to catch
 * shutdown signals, and calls StartAsync, which derives each part's settings from Registry.Configs
 * and starts the parts in order. Main then polls until every part has stopped or a signal arrives;
 * after a signal, StopAsync stops the parts in reverse order.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.MsgPack;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Reactor
{
    public class Program
    {
        /// <summary>
        /// Returns -1 if the mutex is held elsewhere or if initialization, start or stop fails, and
        /// 0 when the parts end on their own or stop cleanly after a signal.
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            // create Mutex to prevent two or more instances to run simultaneously
            using Mutex messageMutex = new Mutex(false, @"Global\Welbelio.Glow.Reactor", out _);
            // The Global\ prefix puts the mutex in the machine-wide namespace on Windows. If the
            // previous owner exited without releasing it, WaitOne throws AbandonedMutexException
            // but the caller still owns it, so that catch sets hasMutex to true.
            bool hasMutex = false;
            try
            {
                // open Mutex
                hasMutex = messageMutex.WaitOne(5000, false);
                if (!hasMutex)
                {
                    Console.WriteLine("ERROR : Welbelio Glow Reactor is already running! (only one process allowed)");
                    // Keeps the error visible for three seconds before the process exits.
                    await Task.Delay(3000);
                    return -1;
                }
            }
            catch (AbandonedMutexException) { hasMutex = true; }
            try
            {
                // run the init code
                try
                {
                    // A failure here returns -1 before any part is started; the finally block
                    // still releases the mutex.
                    await Initialize(args);

                }
                catch (Exception ex)
                {
                    Console.WriteLine("*** ERROR (Init service failed) : " + ex.Message + "\r\n" + ex.StackTrace);
                    return -1;
                }

                // create the service provider
                ServiceProvider? services = null;
                ServiceCollection serviceCollection = new ServiceCollection();
                // An empty configuration with no sources; ConfigureServices does not forward it to
                // the parts.
                var configs = new ConfigurationBuilder().Build();
                ConfigureServices(serviceCollection, configs);
                // Only Lighthouse and Kaleidoscope add registrations to this collection.
                services = serviceCollection.BuildServiceProvider();

                // Ctrl+C and SIGTERM end the host's wait, as in the other servers' starts; the
                // four parts are then stopped through StopAsync.
                using var host = Host.CreateDefaultBuilder().UseSystemd().Build();
                // UseSystemd switches to the systemd lifetime when the process runs under systemd
                // and has no effect otherwise.
                await host.StartAsync();
                // This task completes when the host's lifetime receives a stop signal such as
                // Ctrl+C or SIGTERM.
                var shutdown = host.WaitForShutdownAsync();

                // start the services of the app!
                await using (services)
                {
                    try
                    {
                        await StartAsync(services);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("*** ERROR (Start service failed) : " + ex.Message + "\r\n" + ex.StackTrace);
                        return -1;
                    }

                    // Main stays alive while at least one of the four parts still reports IsRunning
                    // and no signal came. It checks every 500 ms and returns 0 once all four have
                    // stopped; after a signal, StopAsync's result decides. The provider, which the
                    // parts keep in their Registry.Services, is disposed only after that.
                    while (!shutdown.IsCompleted && (Kaleidoscope.Program.IsRunning || Lighthouse.Program.IsRunning || Prism.Program.IsRunning || Firefly.Program.IsRunning))
                    {
                        // Wakes as soon as a signal arrives, or after 500 ms to re-check the four
                        // IsRunning flags.
                        await Task.WhenAny(shutdown, Task.Delay(500));
                    }
                    // Only the signal path calls StopAsync; if the loop ended because all four
                    // parts stopped on their own, no stop call is made.
                    if (shutdown.IsCompleted)
                        return await StopAsync() ? 0 : -1;

                    return 0;
                }
            }
            finally
            {
                if (hasMutex)
                {
                    // ReleaseMutex throws when the current thread does not own the mutex; the
                    // empty catch keeps that from escaping the finally block.
                    try { messageMutex.ReleaseMutex(); } catch {}
                }
            }
        }

        /// <summary>
        /// Any exception from the configuration block is rethrown, and Main turns it into exit code
        /// -1. A failure to create error reporting is only asserted, so startup continues without
        /// it.
        /// </summary>
        public static async Task Initialize(string[] args)
        {
            Welbelio.Glow.Base.Helpers.Enforce_ENUS_Culture();

            // enable console tracing and flush it immediately
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            // Flushes after every write, so trace output reaches the console at once.
            Trace.AutoFlush = true;

            // FIX to support all UTF-8 characters...
            try { Console.InputEncoding = Encoding.UTF8; } catch {}
            // Each encoding setter is wrapped separately because either may throw on some hosts,
            // and one failing must not skip the other.
            try { Console.OutputEncoding = Encoding.UTF8; } catch {}

            // initialize resolvers for msgpack serialization/deserialization
            Resolvers.RegisterResolvers();

            // version message
            Console.WriteLine($"----------------------------------------------");
            Console.WriteLine($"          Welbelio Glow Reactor");
            Console.WriteLine($"----------------------------------------------");
            Console.WriteLine($"Version : {Registry.VersionStr}");
            Console.WriteLine($"Running in {(Welbelio.EnvironmentEx.IsRunningOnWindows ? "Windows" : "Unix")} mode");

            // read configs
            try
            {
                // Sources are added from lowest to highest precedence, because a later source
                // overrides earlier ones for the same key: the application folder's file, then
                // /etc on Unix, then the user file, then REACTOR_ environment variables, then
                // command-line arguments, then Docker secrets.
                var configBuilder = new ConfigurationBuilder();
                {
                    var configFile = Welbelio.EnvironmentEx.PathCombineSafe(AppDomain.CurrentDomain.BaseDirectory, "configs.json");
                    if (File.Exists(configFile))
                    {
                        try
                        {
                            Console.WriteLine($"Loading config from '{configFile}'");
                            // The JSON is parsed when Build is called below, not here.
                            configBuilder.AddJsonFile(configFile, true);
                        }
                        catch (Exception ex)
                        {
                            DebugEx.Assert(ex, "Could not load base configs");
                            Console.WriteLine($"Loading config from '{configFile}' failed ({ex.Message})");
                            // ignore exceptions
                        }
                    }
                }
                if (Welbelio.EnvironmentEx.IsRunningOnUnix)
                {
                    var configFile = Welbelio.EnvironmentEx.PathCombineSafe("/etc/welbelio/glow/reactor/configs.json");
                    if (File.Exists(configFile))
                    {
                        try
                        {
                            Console.WriteLine($"Loading config from '{configFile}'");
                            configBuilder.AddJsonFile(configFile, true);
                        }
                        catch (Exception ex)
                        {
                            DebugEx.Assert(ex, "Could not load system configs");
                            Console.WriteLine($"Loading config from '{configFile}' failed ({ex.Message})");
                            // ignore exceptions
                        }
                    }
                }
                // read ~/.config/welbelio/glow/reactor/configs.json
                {
                    // ApplicationData resolves to the roaming AppData folder on Windows and to
                    // ~/.config on Unix.
                    var configFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    {
                        var configFile = Welbelio.EnvironmentEx.PathCombineSafe(configFolder, "Welbelio", "Glow", "Reactor", "configs.json");
                        var configFileLinux = Welbelio.EnvironmentEx.PathCombineSafe(configFolder, "welbelio", "glow", "reactor", "configs.json");
                        // The capitalized path is tried first and the lowercase one only when it
                        // is missing, so at most one user file is loaded.
                        if (File.Exists(configFile))
                        {
                            try
                            {
                                Console.WriteLine($"Loading config from '{configFile}'");
                                configBuilder.AddJsonFile(configFile, true);
                            }
                            catch (Exception ex)
                            {
                                DebugEx.Assert(ex, "Could not load user configs (invalid json?)");
                                Console.WriteLine($"Loading config from '{configFile}' failed ({ex.Message})");
                                // ignore exceptions
                            }
                        }
                        else if (File.Exists(configFileLinux))
                        {
                            try
                            {
                                Console.WriteLine($"Loading config from '{configFileLinux}'");
                                configBuilder.AddJsonFile(configFileLinux, true);
                            }
                            catch (Exception ex)
                            {
                                DebugEx.Assert(ex, "Could not load user configs (invalid json?)");
                                Console.WriteLine($"Loading config from '{configFileLinux}' failed ({ex.Message})");
                                // ignore exceptions
                            }
                        }
                    }
                }

                // read config from environment variables (REACTOR_ prefix in env variables)
                configBuilder.AddEnvironmentVariables(prefix: "REACTOR_");

                // read CLI args
                if (args != null)
                {
                    // Command-line arguments outrank every earlier source.
                    configBuilder.AddCommandLine(args);
                }

                // read docker secret
                configBuilder.AddDockerSecret("REACTOR_");

                // create IConfiguration
                Configs configs = configBuilder.Build().Get<Configs>() ?? new Configs();
                // When binding yields null, for example because no source set any key, a default
                // Configs is used. DataPath passes through NamingHelpers.FixFilePath here and
                // later becomes the base of the four parts' data folders.
                configs.DataPath = NamingHelpers.FixFilePath(configs.DataPath, true);
                Console.WriteLine($"Configs.DataPath = {configs.DataPath}");
                // A failure to create the folder is ignored, and startup continues.
                if (!Directory.Exists(configs.DataPath))
                {
                    try { Directory.CreateDirectory(configs.DataPath); } catch { }
                }
                // Each debugger flag is printed only when it is true.
                if (configs.AllowExternalDebuggers)
                {
                    Console.WriteLine($"Configs.AllowExternalDebuggers = true");
                }
                if (configs.AllowUnauthenticatedExternalDebuggers)
                {
                    Console.WriteLine($"Configs.AllowUnauthenticatedExternalDebuggers = true");
                }

                // StartAsync reads every part's settings from here; if Registry.Configs is still
                // null, the ?? fallbacks in StartAsync apply.
                Registry.Configs = configs;
            }
            catch (Exception ex)
            {
                // The inner message and stack trace are folded into the new exception's text,
                // which Main prints before returning -1.
                throw new Exception($"Could not load config file ({ex.Message}).\r\n{ex.StackTrace}");
            }
            Console.WriteLine();

            // register error reporting
            try
            {
                // licenseType and userId are both 0.
                Registry.ErrorReporting = new ErrorReporting(
                        source: "Reactor",
                        version: Registry.VersionStr,
                        productId: Registry.ProductID,
                        licenseType: 0,
                        userId: 0,
                        traceTypesToReport: DebugEx.eTraceType.Error
                    )
                {
                    ReportErrors = true
                };
            }
            catch (Exception ex)
            {
                // Startup goes on without error reporting.
                DebugEx.Assert(ex);
                // ignore
            }
        }

        public static void ConfigureServices(IServiceCollection services, IConfiguration configs)
        {
            // Both parts receive null! instead of the configs argument.
            Lighthouse.Program.ConfigureServices(services, null!);
            Kaleidoscope.Program.ConfigureServices(services, null!);
        }

        /// <summary>
        /// Starts the parts one after another, awaiting each before the next. Kaleidoscope comes
        /// first, and the other three are handed a connection string for it. Each optional callback
        /// runs right after its part has started and receives the port value.
        /// </summary>
        public static async Task StartAsync(IServiceProvider services, Func<string, Task>? OnKaleidoscopeStarted = null, Func<string, Task>? OnLighthouseStarted = null, Func<string, Task>? OnPrismStarted = null, Func<string, Task>? OnFireflyStarted = null)
        {
            // Registers the resolvers again, so this method also works when Initialize was not
            // called.
            Resolvers.RegisterResolvers();
            Registry.Services = services;
            bool allowUnauthenticatedExternalDebuggers = (Registry.Configs?.AllowUnauthenticatedExternalDebuggers ?? false);
            // Allowing unauthenticated debuggers implies allowing debuggers: with only
            // AllowUnauthenticatedExternalDebuggers true, both locals become true.
            bool allowExternalDebuggers = (Registry.Configs?.AllowExternalDebuggers ?? false) || allowUnauthenticatedExternalDebuggers;
            var dataPath = Registry.Configs?.DataPath ?? "%Home%/.welbelio/glow/reactor";

            string? port = null;
            string connectionString = port != null ? $"Host=.;Port={port};Transport=NamedPipes" : $"Host=127.0.0.1;p2p=false;";

            Kaleidoscope.Configs kaleidoscopeConfigs = new Kaleidoscope.Configs()
            {
                DataPath = Path.Combine(dataPath, "kaleidoscope"),
                ClusterNodes = new List<string>(),
                AllowUnauthenticatedClient = allowUnauthenticatedExternalDebuggers
            };
            // Lighthouse gets its own new SecurityInfo, filled from the two localhost-only flags,
            // which default to false.
            var lighthouseConfigs = new Lighthouse.Configs()
            {
                DataPath = Path.Combine(dataPath, "lighthouse"),
                KaleidoscopeConnectionString = connectionString,
                EntityAuthKey = null,
                IsP2PEnabled = false,
                AllowOnlyLocalConnections = true,
                DefaultUser = Registry.Configs?.DefaultUser,
                WebUI = Registry.Configs?.WebUI,
                Init = Registry.Configs?.Init,
                ExposeRootUser = Registry.Configs?.ExposeRootUser ?? false,
                Security = new Lighthouse.Configs.SecurityInfo()
                {
                    AcceptOnlyLocalhost = Registry.Configs?.LighthouseLocalhostOnly ?? false,
                    AcceptOnlyLocalhostPrism = Registry.Configs?.PrismLocalhostOnly ?? false
                }
            };
            // Unset flags give false, except ResponseCompression, which gives true.
            var prismConfigs = new Prism.Configs()
            {
                DataPath = Path.Combine(dataPath, "prism"),
                KaleidoscopeConnectionString = connectionString,
                EntityAuthKey = null,
                IsP2PEnabled = false,
                TCP_ReverseProxies = Registry.Configs?.TCP_ReverseProxies,
                SignalR = Registry.Configs?.SignalR,
                SSL = Registry.Configs?.SSL,
                ResponseCaching = Registry.Configs?.ResponseCaching,
                HttpPort = Registry.Configs?.HttpPort,
                HttpsPort = Registry.Configs?.HttpsPort,
                XForwardedFor = Registry.Configs?.XForwardedFor ?? false,
                XForwardedProto = Registry.Configs?.XForwardedProto ?? false,
                XForwardedHost = Registry.Configs?.XForwardedHost ?? false,
                ForwardedIP_Headers = Registry.Configs?.ForwardedIP_Headers,
                ResolveDomainFromHeader = Registry.Configs?.ResolveDomainFromHeader,
                ResolveQuantumSpaceFromHeader = Registry.Configs?.ResolveQuantumSpaceFromHeader,
                ResponseCompression = Registry.Configs?.ResponseCompression ?? true
            };
            var fireflyConfigs = new Firefly.Configs()
            {
                DataPath = Path.Combine(dataPath, "firefly"),
                KaleidoscopeConnectionString = connectionString,
                EntityAuthKey = null,
                IsP2PEnabled = false,
            };

            if (lighthouseConfigs.Security != null)
            {
                lighthouseConfigs.Security.AcceptOnlyLocalhost = Registry.Configs?.LighthouseLocalhostOnly ?? false;
            }
            // The web UI is turned off for Lighthouse whenever a WebUI section is present.
            if (lighthouseConfigs?.WebUI != null)
            {
                lighthouseConfigs.WebUI.IsEnabled = false;  // disable web UI
            }

            Console.WriteLine("Starting Kaleidoscope...");
            await Kaleidoscope.Program.StartAsync(true, port, kaleidoscopeConfigs, null, allowExternalDebuggers, allowUnauthenticatedExternalDebuggers);
            if (OnKaleidoscopeStarted != null)
            {
                await (OnKaleidoscopeStarted?.Invoke(port));
            }

            Console.WriteLine("Starting Lighthouse...");
            await Lighthouse.Program.StartAsync(services, true, lighthouseConfigs, null);
            if (OnLighthouseStarted != null)
            {
                await (OnLighthouseStarted?.Invoke(port));
            }

            // Read after Lighthouse has started. The Registry value and then false are used only
            // if Security is null. For example, PrismLocalhostOnly = true gives LocalhostOnly =
            // true.
            prismConfigs.LocalhostOnly = lighthouseConfigs.Security?.AcceptOnlyLocalhostPrism ?? Registry.Configs?.PrismLocalhostOnly ?? false;
            Console.WriteLine("Starting Prism...");
            await Prism.Program.StartAsync(true, prismConfigs, null);
            if (OnPrismStarted != null)
            {
                await (OnPrismStarted?.Invoke(port));
            }

            Console.WriteLine("Starting Firefly...");
            await Firefly.Program.StartAsync(true, fireflyConfigs, null);
            if (OnFireflyStarted != null)
            {
                await (OnFireflyStarted?.Invoke(port));
            }

            // Forces a blocking, compacting full collection once all four parts have started, and
            // schedules another one five minutes later.
            try { GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true); } catch { }
            // The delayed task is passed to IgnoreWarning instead of being awaited, so StartAsync
            // returns without waiting the five minutes; errors from the collection are swallowed.
            Welbelio.Extensions.IgnoreWarning(Task.Delay(TimeSpan.FromMinutes(5)).ContinueWith(_ => { try { GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true); } catch { } }));

        }

        /// <summary>
        /// Stops the parts in the reverse order of StartAsync, with Firefly first and Kaleidoscope
        /// last. It returns true only when all four stop calls return true.
        /// </summary>
        public static async Task<bool> StopAsync()
        {
            bool success = true;

            Console.WriteLine("Stopping Firefly...");
            // The non-short-circuit & still calls every later StopAsync when an earlier one
            // returned false. For example, true & false & true & true gives false, and all four
            // parts are still stopped.
            success = success & (await Firefly.Program.StopAsync());

            Console.WriteLine("Stopping Prism...");
            success = success & (await Prism.Program.StopAsync());

            Console.WriteLine("Stopping Lighthouse...");
            success = success & (await Lighthouse.Program.StopAsync());

            Console.WriteLine("Stopping Kaleidoscope...");
            success = success & (await Kaleidoscope.Program.StopAsync(Kaleidoscope.ExitCodes.Ok));
            return success;
        }
    }
}
