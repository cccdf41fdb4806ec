/*
 * Starts a service host process: reads positional and dash-prefixed command-line arguments, loads
 * the Configs record and the hologram, finds this service's descriptor, and validates both before
 * anything runs. Each failed check ends the process with its own exit code. With the
 * file-sync-only switch it just calls LoadService and returns. Otherwise it prints a banner,
 * builds and starts a generic host, and loads the service. It then keeps the process alive until
 * the host shuts down, runs ShutDown(true) and returns ProcessExitCode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio;
using Welbelio.Glow.Base;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.SmallTypes;
using IOFile = System.IO.File;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{
    public static partial class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // Fixes the process culture first, so number and date formatting in the parsing below
            // does not depend on the machine locale.
            Welbelio.Glow.Base.Helpers.Enforce_ENUS_Culture();

            // Setting console encodings can throw when there is no console or the handle is
            // redirected; failures are ignored and the default encoding stays.
            try
            {
                Console.InputEncoding = System.Text.Encoding.UTF8;
            }
            catch
            {

            }

            try
            {
                Console.OutputEncoding = System.Text.Encoding.UTF8;
            }
            catch
            {

            }


            // Wraps Console.Out in the capture writer only once. The null check on the static
            // field also stops a second Main call in the same process from wrapping the writer
            // again.
            if (!(Console.Out is StdOutCaptureTextWriter) && StdOutCaptureTextWriter == null)
            {
                StdOutCaptureTextWriter = new StdOutCaptureTextWriter(Console.Out);
                Console.SetOut(StdOutCaptureTextWriter);
            }

            // lets convert any \n to \\n
            if(args != null)
            {
                // Every raw line feed becomes the two characters backslash and n, so no argument
                // reaches the parser below with a real line break in it.
                for(int i = 0; i < args.Length; i++)
                {
                    args[i] = args[i]?.Replace("\n", "\\n");
                }
            }

            (Dictionary<string, string> arguments, List<string> nonParameters) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args, "-", ":");
            {
                // Positional arguments are order-sensitive: 0 is the quantum space, 1 its id, 2
                // the service name and 3 the deployment id. The first three are required and throw
                // if absent. A missing deployment id becomes 0, which the deployment check below
                // accepts as a wildcard.
                QuantumSpace = nonParameters?.TryGetOrDefault(0) ?? throw new ArgumentNullException(nameof(QuantumSpace));
                QuantumSpaceId = nonParameters?.TryGetOrDefault(1)?.ParseToInt64(0L) ?? throw new ArgumentNullException(nameof(QuantumSpaceId));
                ServiceName = nonParameters?.TryGetOrDefault(2) ?? throw new ArgumentNullException(nameof(ServiceName));
                DeploymentId = nonParameters?.TryGetOrDefault(3)?.ParseToInt64(0L) ?? 0;
            }

            // Named options are read from the dictionary; blank values are trimmed to null so the
            // later IsNullOrWhiteSpace checks treat them as not given.
            var holoArg = arguments.TryGetOrDefault("Hologram")?.TrimOrNull();
            var serviceDir = arguments.TryGetOrDefault("ServiceDir")?.TrimOrNull();
            var configsArgPath = arguments.TryGetOrDefault("Configs")?.TrimOrNull();
            var deploymentVersionArg = arguments.TryGetOrDefault("DeploymentVersion")?.ParseToUInt64(0);
            var environmentArg = arguments.TryGetOrDefault("Environment")?.TrimOrNull();
            var quantumSpaceType = arguments.TryGetOrDefault("QuantumSpaceType")?.TrimOrNull();

            // These four options are presence flags only; any value given with them is ignored.
            var RMC = arguments.ContainsKey("RMC");
            var stdin = arguments.ContainsKey("stdin");
            arg_only_filesync = arguments.ContainsKey("onlyfilesync");
            arg_UseDockerBridge = arguments.ContainsKey("UseDockerBridge");

            ServiceNameLower = ServiceName?.ToLowerInvariant();

            Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();

            // Added after the capture writer is installed, so trace output also goes through it.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            Trace.AutoFlush = true;

            try
            {
                Console.Title = $"Glow.Firefly.SrvHost - {ServiceName}";
            }
            catch { }


            DebugEx.LogLevel = DebugEx.eTraceType.Critical | DebugEx.eTraceType.Debug;


            // Configs is filled only if nothing set it earlier. With a path it is a MsgPack file,
            // and a separate hologram file can replace its hologram bytes. Without a path,
            // defaults are used: ParentPID 0 turns off parent monitoring, and the entity id gets a
            // random number suffix.
            if (Registry.Configs == null)
            {
                if (!string.IsNullOrWhiteSpace(configsArgPath))
                {
                    Registry.Configs = (await IOFile.ReadAllBytesAsync(configsArgPath))
                        .FromMsgPack<Configs>();

                    if (!string.IsNullOrWhiteSpace(holoArg))
                    {
                        Registry.Configs.Hologram = await IOFile.ReadAllBytesAsync(holoArg);
                    }
                }
                else
                {
                    Registry.Configs = new Configs()
                    {
                        ParentPID = 0,
                        KaleidoscopeConnectionString = "host=127.0.0.1",
                        Hologram = holoArg.IsNullOrWhiteSpace() ? null : (await IOFile.ReadAllBytesAsync(holoArg)),
                        ServiceAssemblyDirectory = serviceDir,
                        ServicePersistentDataDir = serviceDir,
                        EntityId = "FF-SA-" + MathTools.GetRandomNumber(0f, 10_000_000_000f)
                    };
                }
            }

            // With RMC the configs file is deleted once read; a failed delete is ignored and
            // start-up continues.
            if (RMC && !string.IsNullOrWhiteSpace(configsArgPath))
            {
                try
                {
                    IOFile.Delete(configsArgPath);
                }
                catch
                {

                }
            }

            // Parent PID -1 exits with code 3. Environment.Exit ends the process, so the return
            // after it only satisfies the compiler; the same holds for the exits below.
            int parentResult = Registry.Configs.ParentPID;
            if (parentResult == -1)
            {
                Console.WriteLine("Could not parse parent pid");

                await Task.Delay(250);

                Environment.Exit(3);
                return 3;
            }

            if (parentResult != 0)
            {
                // A non-zero PID must name a live process; it is stored for ParentProcessMonitor,
                // which is started only when ParentPID is non-zero.
                Program.ParentProcess = Process.GetProcessById(parentResult);

                if (Program.ParentProcess == null)
                {
                    Console.WriteLine("Could not find parent");

                    await Task.Delay(250);

                    Environment.Exit(4);
                    return 4;
                }
            }

            try
            {
                // After deserializing, the raw hologram bytes are cleared so they are not kept in
                // memory. A failure is only printed, then caught by the null check as exit code 6.
                Program.Hologram = await HologramTools.DeserializeAsync(Registry.Configs.Hologram, null, null, true);
                Registry.Configs.Hologram = null;
            }
            catch(Exception ex)
            {
                Console.WriteLine($"Could not deserialize hologram. {ex.Message}");
            }

            if (Program.Hologram == null)
            {
                await Task.Delay(250);

                Environment.Exit(6);
                return 6;
            }


            (Program.ServiceDescriptor) = (Program.Schema?.Services?.FirstOrDefault(s => string.Equals(s.Name, ServiceName, StringComparison.OrdinalIgnoreCase)));
            // No service in the schema matching the service name (case-insensitive) gives exit
            // code 7.
            if (Program.ServiceDescriptor == null)
            {
                await Task.Delay(250);

                Environment.Exit(7);
                return 7;
            }


            // The hologram must match the requested deployment unless the argument is 0 or -1.
            // Example: an argument of 42 with hologram 42 goes on, with hologram 41 it exits 8,
            // and a missing argument (0) always goes on.
            if (!(Program.Hologram.DeploymentId == Program.DeploymentId || Program.DeploymentId == -1 || Program.DeploymentId == 0))
            {
                await Task.Delay(250);

                Environment.Exit(8);
                return 8;
            }



            // Separators are normalised here because the assembly file name is joined to the
            // directory further down.
            Program.ServiceDescriptor.AssemblyFileName = EnvironmentEx.FixDirectorySeparator(Program.ServiceDescriptor.AssemblyFileName);
            if (!string.IsNullOrWhiteSpace(environmentArg))
            {
                Program.Hologram.EnvironmentName = environmentArg;
            }
            if (!string.IsNullOrWhiteSpace(quantumSpaceType))
            {
                // Enum.Parse is case-sensitive and throws on an unknown name, which ends Main with
                // an unhandled exception.
                Program.Hologram.QuantumSpaceType = Enum.Parse<QuantumSpaceTypes>(quantumSpaceType);
            }
            if (deploymentVersionArg.HasValue)
            {
                Program.Hologram.DeploymentVersion = deploymentVersionArg.Value;
            }
            // Read after the optional override, so the argument wins over the hologram value.
            Program.DeploymentVersion = Program.Hologram.DeploymentVersion;

            if (Program.Hologram.Services != null)
            {
                // Only this service keeps its build list; every other service's builds are
                // dropped.
                foreach (var hs in Program.Hologram.Services)
                {
                    if (!string.Equals(hs.Name, ServiceName, StringComparison.OrdinalIgnoreCase))
                    {
                        hs.Builds = null; //to not hold it in memory it is not needed
                    }
                }
            }

            ServiceAssemblyDirectory = Registry.Configs.ServiceAssemblyDirectory;
            ServiceAssemblyFilePath = EnvironmentEx.PathCombineSafe(ServiceAssemblyDirectory, ServiceDescriptor.AssemblyFileName);
            ServiceDatabaseDir = Registry.Configs.ServicePersistentDataDir;

            // File-sync-only mode loads the service without building a host. It returns 0 on
            // success or during shutdown, 9 on failure and 10 on an exception; sysLogger is used
            // with ?. because it may not be set yet.
            if (arg_only_filesync)
            {
                try
                {
                    if (await LoadService())
                    {
                        return 0;
                    }

                    if (IsShuttingDown)
                    {
                        return 0;
                    }

                    return 9;
                }
                catch (Exception ex)
                {
                    sysLogger?.LogError(ex, "Unhandled exception caught while loading service");
                    DebugEx.Assert(ex, "Unhandled exception caught while LoadService()");
                    return 10;
                }
            }

            string version = "0.0.0";
            try
            {
                // Falls back to 0.0.0 when the entry assembly or its informational version
                // attribute is missing.
                version = ((Assembly.GetEntryAssembly()?.GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute))) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
            }
            catch { }

            ConsoleWriteLine("----------------------------------------------");
            ConsoleWriteLine("          Welbelio Glow Firefly SrvHost");
            ConsoleWriteLine("----------------------------------------------");
            ConsoleWriteLine($"App Version : {version}");
            ConsoleWriteLine($"Glow Version : {Registry.VersionStr}");
            ConsoleWriteLine($"Running in {(EnvironmentEx.IsRunningOnWindows ? "Windows" : "Unix")} mode");
            ConsoleWriteLine($"Service Dir : {(Registry.Configs.ServiceAssemblyDirectory ?? "null")}");
            ConsoleWriteLine($"Service Name : {ServiceName}");
            ConsoleWriteLine($"QuantumSpace : {QuantumSpace}");
            ConsoleWriteLine($"QuantumSpace Id : {QuantumSpaceId}");
            ConsoleWriteLine($"QuantumSpace Type : {((Program.Hologram?.QuantumSpaceType)) ?? 0}");
            ConsoleWriteLine($"Environment Name : {getEnvironmentNameFromHologram(Program.Hologram)}");
            ConsoleWriteLine($"Entity Id : {Registry.EntityId}");
            ConsoleWriteLine($"Deployment Id : {DeploymentId}");
            ConsoleWriteLine($"Deployment Version : {DeploymentVersion}");
            ConsoleWriteLine($"Timestamp : {DateTime.UtcNow} (UTC)");
            ConsoleWriteLine($"NET version : {Environment.Version}");
            ConsoleWriteLine($"Is Server GC : {GCSettings.IsServerGC}");
            ConsoleWriteLine($"Running in Container : {Registry.IsRunningInContainer}");
            ConsoleWriteLine($"Is self-contained : {Registry.Configs.IsSelfContained}");

            if (arg_UseDockerBridge)
            {
                ConsoleWriteLine("Adding DockerBridge host : welbelio.glow.dockerbridge.localhost");
            }

            if (stdin)
            {
                ConsoleWriteLine("Attaching stdin");
            }

            if(arg_only_filesync)
            {
                ConsoleWriteLine("*** FILE SYNC ONLY MODE ****");
            }

            ConsoleWriteLine(string.Empty);

            // Scope and build-time registration checks are on only when isDevelopmentQSpace
            // reports a development quantum space.
            appHost = new HostBuilder().UseDefaultServiceProvider((context, options) =>
            {
                var dev = isDevelopmentQSpace(Program.Hologram);
                
                // Enforces service provider implementations to validate constructor
                // invocation, including scopes and injection of scoped dependencies into
                // singletons ("captive dependencies").
                // https://learn.microsoft.com/aspnet/core/fundamentals/dependency-injection#scope-validation
                // https://learn.microsoft.com/aspnet/core/fundamentals/host/web-host#validate-scopes
                options.ValidateScopes = dev;

                // Throws an exception on first (re)build request if there are
                // invalid service registrations, e.g. scoped services injected into
                // singletons.
                options.ValidateOnBuild = dev;

            }).ConfigureServices((hostContext, services) =>
            {
                var config = hostContext.Configuration;

                // All service registrations for the host are made by Startup.Configure.
                Startup.Configure(services);
            })
            .Build();

            if (stdin)
            {
                // A background thread, so reading stdin never keeps the process alive once Main
                // finishes.
                new Thread(new ThreadStart(StdInMonitor)) { Name = "StdIn Reader", IsBackground = true }.Start();
            }

            // The using block disposes the host on every path out of it, including the early
            // returns 9 and 10.
            using (appHost)
            {
                await appHost.StartAsync();

                // The shutdown-wait task is taken right after the host starts and before the
                // service is loaded; it is awaited only after loading succeeds.
                Task appHostWaitTask = appHost.WaitForShutdownAsync();
                
                try
                {
                    // A failed load returns 0 if shutdown is already under way, else 9; an
                    // exception returns 10. Neither path calls ShutDown.
                    if (!(await LoadService()))
                    {
                        if (IsShuttingDown)
                        {
                            return 0;
                        }

                        return 9;
                    }
                }
                catch (Exception ex)
                {
                    sysLogger?.LogError(ex, "Unhandled exception caught while loading service");
                    DebugEx.Assert(ex, "Unhandled exception caught while LoadService()");
                    return 10;
                }

                // Parent monitoring runs only when a parent PID was given; it is fire-and-forget
                // and its task is not awaited.
                if (Registry.Configs.ParentPID != 0)
                {
                    (Task.Run(ParentProcessMonitor)).IgnoreWarning();
                }

                // Blocks until the host stops, then runs the service's own shutdown before the
                // host is disposed.
                await appHostWaitTask;

                await ShutDown(true);
            }

            // ProcessExitCode decides the final exit code, and it is also set on
            // Environment.ExitCode.
            ConsoleWriteLine($"Service closing, exitcode:{(int)ProcessExitCode} ({ProcessExitCode}), utc_timestamp:{DateTimeOffset.UtcNow}");
            Environment.ExitCode = (int)ProcessExitCode;
            return (int)ProcessExitCode;
        }
    }
}
