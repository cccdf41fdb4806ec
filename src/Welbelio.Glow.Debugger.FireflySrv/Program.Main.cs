/*
 * Runs one .NET service assembly in this process, attached for debugging to a remote quantum
 * space. Main goes through a fixed sequence: parse arguments, pick a saved connection profile,
 * compile a one-service hologram from the assembly, connect to the lighthouse, choose a quantum
 * space, read its deployment info, open a debugging tunnel to kaleidoscope, then copy all of this
 * into the SrvHost.DotNet Program statics and call LoadService. The static fields carry the
 * connection, channels and descriptors between steps. Most failures print an error, wait eight
 * seconds and return a nonzero code. Once started, Main idles until an exit signal, then shuts the
 * service down.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using Welbelio.ConsoleLogger;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo;
using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Hologram.Compiler;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly.SrvHost;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.Sockets;
using Welbelio.SPChannel.Transport.TunnelChannel;
using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;
using Spectre.Console;
using static Welbelio.EnvironmentEx;

namespace Welbelio.Glow.Debugger.FireflySrv;

public partial class Program
{
    /// <summary>
    /// Lighthouse connection; the later failure paths dispose it and set it back to null before
    /// returning.
    /// </summary>
    private static Connection? client = null;
    private static AsyncChannel? qSpaceChannel = null;
    /// <summary>
    /// Outgoing connection over the kaleidoscope tunnel; handed to the service host as its
    /// DebugTunnelConnection.
    /// </summary>
    private static TunnelConnection? fiberConnection = null;

    private static string? EnvironmentName;
    private static QuantumSpaceTypes QuantumSpaceType;
    private static HologramServiceDescriptor? HologramServiceDescriptor;
    private static Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor? FireflyServiceDescriptor;

    /// <summary>
    /// Filled from the saved connection descriptors and offered as the choices of the profile
    /// prompt.
    /// </summary>
    private static readonly List<ConnectionDescriptor> ConnectionList = new();

    public static async Task<int> Main(string[] args)
    {        
        // Cancelled by the exit signal handler, which ends the idle loop near the end of Main.
        var isRunning = new CancellationTokenSource();
        // The signal handler blocks on this until Main has finished shutting the service down;
        // RunContinuationsAsynchronously keeps SetResult from running awaiting continuations
        // inline.
        var shutdownCompletion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        System.Diagnostics.Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
        System.Diagnostics.Trace.AutoFlush = true;

        // Encoding changes are attempted separately and any exception is ignored, so startup
        // continues with the console's existing encodings.
        try{ System.Console.InputEncoding = System.Text.Encoding.UTF8; } catch { }
        try{ System.Console.OutputEncoding = System.Text.Encoding.UTF8; } catch { }        

        // Registered first, ahead of every lighthouse and tunnel request made below.
        Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();
        
        Action ShowUsage = () =>
        {
            ConsoleWriter.WriteLine("");
            ConsoleWriter.WriteLine("Syntax : Welbelio.Glow.Debugger.FireflySrv.exe AssemblyFilePath [-QuantumSpace:string] [-EnvironmentName:string]");
            ConsoleWriter.WriteLine("");
            ConsoleWriter.WriteLine("Parameters :");
            ConsoleWriter.WriteLine("    AssemblyFilePath - the filepath of the assembly (.dll) for the service.");
            ConsoleWriter.WriteLine("");
            ConsoleWriter.WriteLine("Optional Parameters :");
            ConsoleWriter.WriteLine("        QuantumSpace - the name of the quantum space that service will run in.");
            ConsoleWriter.WriteLine("     EnvironmentName - the environment name to be used.");
            ConsoleWriter.WriteLine("");                
        };

        try
        {
            // parameters holds the named options and rest the positional values; the first
            // positional value is the assembly path.
            var (parameters, rest) = args.ParseCommandLineArgumentsToParameterDictionary();

            // No arguments, or "help" as the first positional value, prints usage and exits with
            // code 0.
            if(args == null || args.Length == 0 || rest.TryGetOrDefault(0) == "help")
            {
                ShowUsage();
                return 0;
            }

            AssemblyFilePath = FixDirectorySeparator(rest.TryGetOrDefault(0));
            AssemblyFilePathLower = AssemblyFilePath?.ToLowerInvariant();

            // The path as given is checked first (exit 100); after it is made absolute it is
            // checked again (exit 101).
            if(!File.Exists(AssemblyFilePath)){

                ConsoleWriter.WriteLine($"**** ERROR **** Assembly file does not exists ({AssemblyFilePath ?? "unspecified"}), exiting..");
                DebugEx.TraceError($"Assembly file does not exists ({AssemblyFilePath ?? "unspecified"}), exiting..");

                ShowUsage();

                await Task.Delay(8000);

                return 100;
            }

            // GetFullPath resolves a relative path against the current directory.
            AssemblyFilePath = Path.GetFullPath(FixDirectorySeparator(AssemblyFilePath));

            if(!File.Exists(AssemblyFilePath)){

                ConsoleWriter.WriteLine($"**** ERROR **** Assembly file does not exists ({AssemblyFilePath ?? "unspecified"}), exiting..");
                DebugEx.TraceError($"Assembly file does not exists ({AssemblyFilePath ?? "unspecified"}), exiting..");

                ShowUsage();

                await Task.Delay(8000);

                return 101;
            }


            // Either -QuantumSpace or -qs may supply it; if both are missing it stays null and the
            // user picks one after connecting.
            QuantumSpace = 
                parameters.TryGetOrDefault("QuantumSpace".ToLowerInvariant())
                ??
                parameters.TryGetOrDefault("qs")
            ;

            // A failed parse is ignored; TryParse then leaves QuantumSpaceType at the enum
            // default, so "-qsType:Foo" behaves like no option at all.
            if(!Enum.TryParse(
                parameters.TryGetOrDefault("QuantumSpaceType".ToLowerInvariant()) 
                    ?? 
                parameters.TryGetOrDefault("qsType")
                    ??
                default(QuantumSpaceTypes).ToString()
                ,
                out QuantumSpaceType
            )){}

            // Precedence: the option, then FIREFLY_<assembly name>_ENVIRONMENT,
            // FIREFLY_ENVIRONMENT, ASPNETCORE_ENVIRONMENT, DOTNET_ENVIRONMENT. For MyService.dll
            // the second lookup is FIREFLY_MyService_ENVIRONMENT.
            EnvironmentName = 
                (parameters.TryGetOrDefault("EnvironmentName".ToLowerInvariant())
                    ??
                parameters.TryGetOrDefault("env"))
            ?.TrimOrNull()
                    ??
                Environment.GetEnvironmentVariable("FIREFLY_"+Path.GetFileNameWithoutExtension(AssemblyFilePath)+"_ENVIRONMENT")
                    ??
                Environment.GetEnvironmentVariable("FIREFLY_ENVIRONMENT")
                    ??
                Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT")
                    ??
                Environment.GetEnvironmentVariable("DOTNET_ENVIRONMENT")
            ;
        }
        catch(Exception exc)
        {
            // Any exception while parsing ends the process with -1, so nothing after this block
            // runs with partly set values.
            ConsoleWriter.WriteLine($"Failed to parse input ({exc.Message})");

            await Task.Delay(8000);

            Environment.Exit(-1);
        }

        // Used as the location of the in-memory project file, the working directory of the
        // service, and the host's assembly directory.
        ServiceDirectory = Path.GetDirectoryName(AssemblyFilePath);


        ConsoleWriter.WriteLine("----------------------------------------------", Style: "cyan");
        ConsoleWriter.WriteLine("          Welbelio Glow Firefly Service Debugger", Style: "cyan");
        ConsoleWriter.WriteLine("----------------------------------------------", Style: "cyan");
        ConsoleWriter.WriteLineMarkup($"[cyan]Version :[/] [white]{Registry.VersionStr}[/]");
        ConsoleWriter.WriteLineMarkup($"[cyan]Running in[/] [grey66]{(EnvironmentEx.IsRunningOnWindows?"Windows":"Unix")} mode[/]");
        ConsoleWriter.WriteLineMarkup($"[cyan]Assembly Path :[/] [grey66]{AssemblyFilePath}[/]");
        ConsoleWriter.WriteLineMarkup($"[cyan]Quantum Space :[/] [white]{QuantumSpace}[/]");
        if(EnvironmentName != null)
            ConsoleWriter.WriteLineMarkup($"[cyan]Environment Name :[/] [white]{EnvironmentName}[/]");        
        ConsoleWriter.WriteLineMarkup($"[cyan]NET version :[/] [grey66]{Environment.Version}[/]");
        ConsoleWriter.WriteLine();

        // Descriptors are added to the static ConnectionList through an IList-typed alias; the
        // alias is nulled straight away so later code uses only ConnectionList.
        IList<ConnectionDescriptor> connectionList = ConnectionList;
        {
            connectionList.AddFromSource(await ConnectionDescriptorTools.ReadDescriptors());
            connectionList = null;
        }

        // The profiles are the ones saved by Blaze; without any there is nothing to pick.
        if(ConnectionList.Count == 0){

            ConsoleWriter.WriteLine("**** ERROR : No saved connection profiles found (add one in Blaze first)");
            ConsoleWriter.WriteLine("Exiting...");

            await Task.Delay(8000);

            return -1;
        }


        // Profiles are listed by FullPathHuman; the pick becomes the static ConnectionDescriptor
        // used for the lighthouse connection.
        ConnectionDescriptor = 
            ConsoleWriter.Prompt(
                new SelectionPrompt<ConnectionDescriptor>()
                    .Title("[bold yellow]Select connection profile[/]")
                    .PageSize(30)
                    .MoreChoicesText("[grey](Move up and down to reveal more choices)[/]")
                    .AddChoices(ConnectionList)
                    .UseConverter((ConnectionDescriptor c)=> c.FullPathHuman)
                )
        ;
        
        ConsoleWriter.WriteLine($"Selected connection profile '{ConnectionDescriptor.Name}'");



        Welbelio.Glow.SDK.Hologram hologram;

        // loading hologram
        {
            try{ System.Console.Title = $"{Path.GetFileNameWithoutExtension(AssemblyFilePath)} [Compiling...]"; } catch {}
            ConsoleWriter.WriteLine($"Compiling partial hologram...");
            // An in-memory project with a single enabled service: DotNet_Portable host and one
            // AnyCpu build that points at the assembly.
            var project = new Welbelio.Glow.API.Internal.Project.Project()
            {
                Services = new()
                {
                    new Welbelio.Glow.API.Internal.Project.ServiceDescriptor{
                        IsEnabled = true,
                        ServiceHost = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts.DotNet_Portable,
                        Builds = new()
                        {
                            new Welbelio.Glow.API.Internal.Project.ServiceBuildDescriptor{
                                Build = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds.AnyCpu,
                                AssemblyFilePath = AssemblyFilePath,
                            },
                        },
                    },
                },
            };

            // The result pairs the log entries (Item1, each a level and a message) with the
            // compiled hologram (Item2).
            var holoRes = await new HologramCompiler().Compile(
                Path.Combine(ServiceDirectory, "$project.pgproject"),
                project
            );

            // Only Error-level entries abort, but every entry, warnings included, is then printed
            // to the trace and the console.
            if(holoRes.Item1.Any(e => e.Item1 == LogLevel.Error))
            {
                DebugEx.TraceLog($"Hologram compilation errors : ");
                foreach(var e in holoRes.Item1)
                    DebugEx.TraceLog($"- {e.Item1} : {e.Item2}");
                DebugEx.TraceLog($"Exiting...");

                ConsoleWriter.WriteLine();
                ConsoleWriter.WriteLine($"Hologram compilation errors : ");
                ConsoleWriter.WriteLine();
                foreach(var e in holoRes.Item1)
                    ConsoleWriter.WriteLine($"- {e.Item1} : {e.Item2}");
                ConsoleWriter.WriteLine($"Exiting...");

                await Task.Delay(8000);

                ConsoleWriter.WriteLine();

                return -1;
            }


            hologram = holoRes.Item2;

            // The first Prism service is taken as the only one and flagged IsRemoteDebugger; this
            // schema is later sent with the tunnel request.
            Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor prismServiceSchema = hologram.PrismSchema.Services[0];
            hologram.QuantumSpaceType = QuantumSpaceType;
            hologram.EnvironmentName = EnvironmentName;

            prismServiceSchema.Flags |= Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.eFlags.IsRemoteDebugger;

            // The hologram service is found by the first service's name, and the Firefly
            // descriptor is then matched by that name; its AssemblyFileName keeps the file name
            // only, without the directory.
            HologramServiceDescriptor = hologram.Services?.FirstOrDefault(s => s.Name == hologram.Services[0].Name);
            FireflyServiceDescriptor = hologram.FireflySchema.Services.FirstOrDefault(_s => _s.Name == HologramServiceDescriptor.Name);
            if(FireflyServiceDescriptor != null)
                FireflyServiceDescriptor.AssemblyFileName = Path.GetFileName(AssemblyFilePath);

            ServiceName = HologramServiceDescriptor?.Name;
            ServiceNameLower = ServiceName?.ToLowerInvariant();
        }
        



        var connectionDescriptor = ConnectionDescriptor;

        try{ System.Console.Title = $"{ServiceName} [Connecting...]"; } catch {}
        ConsoleWriter.WriteLine($"Connecting to lighthouse {connectionDescriptor.Hostname}:{connectionDescriptor.Port} ...");      
            
        // With SSL on, the connection is made over SSL.
        SecurityModes sslMode = connectionDescriptor.UseSSL ? SecurityModes.SSL : SecurityModes.RSA_AES;
        // Receives the reason from the connection helper when it fails to connect, and is printed
        // with the error.
        AsyncRef<string?> failureMessage = new();
        client = await Welbelio.Glow.Base.LighthouseConnectionHelper.StartLighthouseConnection(
            connectionDescriptor.Hostname,
            connectionDescriptor.Port,
            sslMode,
            connectionDescriptor.Username,
            connectionDescriptor.PasswordHash,
            false,
            connectionDescriptor.ServerPublicKey,
            false,
            default,
            failureMessage
        );
        
        if(client == null){
            ConsoleWriter.WriteLine($"**** ERROR : Could not connect to lighthouse. {failureMessage.Value}");
            ConsoleWriter.WriteLine("Exiting...");

            await Task.Delay(8000);

            return -1;
        }
        failureMessage = null;

        // The quantum space list is fetched and shown only when no quantum space was given on the
        // command line.
        if(string.IsNullOrWhiteSpace(QuantumSpace)){
            ConsoleWriter.WriteLine($"Fetching Quantum Spaces...");


            var response = await client.MainChannel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Response>(
                new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Request()
            );

            if(response == null){
    
                await client.DisposeAsync();
                client = null;

                ConsoleWriter.WriteLine($"**** ERROR : Could not fetch qspaces");
                ConsoleWriter.WriteLine("Exiting...");

                await Task.Delay(8000);

                return -1;
            }


            // Only enabled quantum spaces that the user owns or has access to are offered, by
            // name.
            var qSpaces = response?.qSpaces?
                .Where(q => q.IsEnabled && (q.IsOwner || q.HasAccess))
                .Select(q => q.Name)
                .ToList();

            if(qSpaces == null || qSpaces.Count == 0){

                await client.DisposeAsync();
                client = null;

                ConsoleWriter.WriteLine("**** ERROR : No available qspaces found");
                ConsoleWriter.WriteLine("Exiting...");

                await Task.Delay(8000);

                return -1;
            }


            QuantumSpace = ConsoleWriter.Prompt(
                new SelectionPrompt<string>()
                .Title("[bold yellow]Select quantum space[/]")
                .PageSize(30)
                .MoreChoicesText("[grey](Move up and down to reveal more choices)[/]")
                .AddChoices(qSpaces!)
            );
        }
        ConsoleWriter.WriteLine($"Selected Quantum Space '{QuantumSpace}'");

        
        try{ System.Console.Title = $"{ServiceName} [Opening qSpace...]"; } catch {}
        ConsoleWriter.WriteLine($"Opening qSpace '{QuantumSpace}' ...");

        // A channel scoped to the chosen quantum space; the info and tunnel requests below go
        // through it rather than MainChannel.
        qSpaceChannel = await client.MainChannel.CreateNewChannelAsync<AsyncChannel>(
            new OpenChannel.Request{
                qSpaceName = QuantumSpace,
            }
        );

        if(qSpaceChannel == null){
            
            await client.DisposeAsync();
            client = null;

            ConsoleWriter.WriteLine($"**** ERROR : Could not open qSpace '{QuantumSpace}'");
            ConsoleWriter.WriteLine("Exiting...");

            await Task.Delay(8000);

            return -1;
        }


        long qspaceId = 0, deploymentId = 0;
        System.UInt64 deploymentVersion = 0;


        ConsoleWriter.WriteLine($"Fetching deployment information ...");

        // Supplies the space Id and the deployment id and version; the deployment values are
        // stamped on the hologram that is handed to the host.
        var getqspaceinfoRes = await qSpaceChannel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetSpaceInfo.Response>(
            new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetSpaceInfo.Request()
        );

        if(getqspaceinfoRes == null){
            
            await client.DisposeAsync();
            client = null;

            ConsoleWriter.WriteLine($"**** ERROR : Could not fetch info for '{QuantumSpace}'");
            ConsoleWriter.WriteLine("Exiting...");

            await Task.Delay(8000);

            return -1;
        }

        qspaceId = getqspaceinfoRes.Id;
        deploymentId = getqspaceinfoRes.DeploymentId;
        deploymentVersion = getqspaceinfoRes.DeploymentVersion;

        hologram.DeploymentId = deploymentId;
        hologram.DeploymentVersion = deploymentVersion;

        
        ConsoleWriter.WriteLine($"Attaching to qSpace '{QuantumSpace}' using deployment id {deploymentId} and version {deploymentVersion}");



        try{ System.Console.Title = $"{ServiceName} [Tunneling...]"; } catch {}
        ConsoleWriter.WriteLine($"Opening tunnel to kaleidoscope ...");

        // A Debugging tunnel that names the service in lowercase and carries the prism schema
        // flagged as remote debugger, serialized with MsgPack.
        TunnelChannel? tunnel =
            await qSpaceChannel.CreateNewChannelAsync<TunnelChannel>(
                new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenKaleidoscopeTunnel.Request{
                    TunnelType = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenKaleidoscopeTunnel.Request.TunnelTypes.Debugging,
                    AttachingToService = ServiceNameLower,
                    Debugger_PrismSchema = hologram.PrismSchema,
                },
                Welbelio.SPChannel.Serializers.MsgPack.Serializer
            )
        ;

        if(tunnel == null){
            
            if(qSpaceChannel != null){
                await qSpaceChannel.DisposeAsync();
                qSpaceChannel = null;
            }

            await client.DisposeAsync();
            client = null;
            
            ConsoleWriter.WriteLine($"**** ERROR : Could not open tunnel channel to kaleidoscope");
            ConsoleWriter.WriteLine("Exiting...");

            await Task.Delay(8000);

            return -1;
        }
        
        

        // The tunnel connection speaks the kaleidoscope protocol (name, version and message types)
        // and is opened from this side, so it is not incoming.
        var protocol = new Protocol(
            Welbelio.Glow.Kaleidoscope.Protocol.Name,
            Welbelio.Glow.Kaleidoscope.Protocol.Version,
            Welbelio.Glow.Kaleidoscope.Protocol.Types
        );
        fiberConnection = new TunnelConnection(
            isIncomingConnection: false,
            tunnelChannel: tunnel!,
            protocol: protocol
        );
        
        // Marked non-persistent; Connect waits up to 60 seconds before the failure path runs.
        fiberConnection.IsPersistent = false;
        if(!await fiberConnection.Connect(timeout:TimespanEx.FromSeconds(60)))
        {
            await client.DisposeAsync();
            client = null;
            
            ConsoleWriter.WriteLine($"**** ERROR : Could not open connect tunnel to kaleidoscope");
            ConsoleWriter.WriteLine("Exiting...");

            await Task.Delay(8000);

            return -1;
        }
        
        // Temporary storage per quantum space and service, each name filtered to alphanumeric
        // characters; for example "dev-1" and "my.svc" become the folders "dev1" and "mysvc".
        string tempPath = Path.Combine(
            Path.GetTempPath(),
            "welbelio",
            "glow",
            "firefly_debugger",
            QuantumSpace.FilterCharacterSet(Extensions.AlphaNumeric),
            ServiceNameLower.FilterCharacterSet(Extensions.AlphaNumeric)
        );

        string tempPersistentPath = Path.Combine(tempPath, "data");
        // The data folder is created if missing, and a failure to create it is ignored.
        if(!Directory.Exists(tempPersistentPath))
            try { Directory.CreateDirectory(tempPersistentPath); } catch {}

        // launch service
        {
            // The host reads all of these statics in LoadService, so every one is set before the
            // call.
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.IsDebugging = true;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.DebugTunnelConnection = fiberConnection;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.QuantumSpaceId = qspaceId;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.QuantumSpace = QuantumSpace;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ServiceName = ServiceName;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ServiceNameLower = ServiceNameLower;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.Hologram = hologram;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.DeploymentId = deploymentId;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ServiceAssemblyDirectory = ServiceDirectory;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ServiceAssemblyFilePath = AssemblyFilePath;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ServiceDatabaseDir = tempPath;
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ServiceDescriptor = FireflyServiceDescriptor;
    
            // Runs under the fixed entity id "Firefly-Debugger" with P2P off, keeping persistent
            // data under the temporary data folder.
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Registry.Configs = new Configs{
                EntityId = "Firefly-Debugger",
                ServicePersistentDataDir = tempPersistentPath,
                IsP2PEnabled = false,
            };

            // The service runs with its assembly folder as the working directory, so relative
            // paths resolve there; a failure leaves the current directory unchanged.
            try{ System.Environment.CurrentDirectory = Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ServiceAssemblyDirectory; } catch {}


            // Callback that sets up the service's default logging with the Welbelio console
            // logger.
            Welbelio.Glow.SDK.Firefly.FireflyService._cb_SetupDefaultLogger = (ILoggingBuilder _logBuilder, Microsoft.Extensions.Configuration.IConfiguration _configs) =>
            {
                _logBuilder.AddWelbelioConsoleLogger();
            };

            // Routes the host's console output through ConsoleWriter.
            Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ConsoleWriteLine = _str =>
            {
                ConsoleWriter.WriteLine(_str);
            };


            try{ System.Console.Title = $"{ServiceName} [Starting...]"; } catch {}
            ConsoleWriter.WriteLine($"Starting service...");
            // LoadService runs on the thread pool; a false result while the host is already
            // shutting down counts as a normal exit with 0.
            if(!await Task.Run(Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.LoadService))
            {
                if(Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.IsShuttingDown)
                    return 0;

                ConsoleWriter.WriteLine($"*** ERROR **** Could not start service");
                ConsoleWriter.WriteLine("Exiting...");

                await Task.Delay(8000);

                return -1;
            }
        }

        

        try{ System.Console.Title = $"{ServiceName} [Running]"; } catch {}
        ConsoleWriter.WriteLine();
        ConsoleWriter.WriteLine("--------------------------------------------", Style: "green");
        ConsoleWriter.WriteLine("|             Service started!             |", Style: "green");
        ConsoleWriter.WriteLine("--------------------------------------------", Style: "green");
        ConsoleWriter.WriteLine();

        // Both Ctrl+C and the other captured exit signals go to the same handler.
        System.Console.CancelKeyPress += new ConsoleCancelEventHandler((__a, __e) => ___callExitSignalHandler(ConsoleEx.CtrlType.CTRL_C_EVENT));
        ConsoleEx.RegisterExitCaptureHandler((sig) => ___callExitSignalHandler(sig));


        // Cancels isRunning, then blocks the signal callback until shutdownCompletion is set at
        // the end of Main; it returns false.
        bool ___callExitSignalHandler(ConsoleEx.CtrlType sig)
        {        
            try{ isRunning.Cancel(); } catch{}
            shutdownCompletion.Task.GetAwaiter().GetResult();
            return false;
        }


        // The long delay is cut short by cancellation; the resulting exception is swallowed and
        // the loop condition then ends the wait.
        while(!isRunning.Token.IsCancellationRequested)
            try{ await Task.Delay(100000, isRunning.Token); } catch {}

            

        try{ System.Console.Title = $"{ServiceName} [Stopping...]"; } catch {}
        ConsoleWriter.WriteLine($"");
        ConsoleWriter.WriteLine($"");
        ConsoleWriter.WriteLine($"--------------------------", Style: "yellow");
        ConsoleWriter.WriteLine($"   Service stopping...", Style: "yellow");
        ConsoleWriter.WriteLine($"--------------------------", Style: "yellow");
        // shutdown local service
        {
            try{
                // ShutDown runs only if a Firefly descriptor was found during compilation; any
                // exception is ignored so shutdown still completes.
                if(FireflyServiceDescriptor != null)
                    await Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.ShutDown(true);
            }catch{}
        }

        try{ System.Console.Title = $"{ServiceName} [Stopped]"; } catch {}
        ConsoleWriter.WriteLine($"Service stopped.", Style:"yellow");


        await Task.Delay(1000);
        // Releases the signal handler blocked in ___callExitSignalHandler, after a one-second
        // pause; the 250 ms delay comes before Main returns 0.
        shutdownCompletion.SetResult(true);

        await Task.Delay(250);
        return 0;
    }
}
