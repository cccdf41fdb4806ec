using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.FileProviders;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base.MsgPack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors;
using SrvHost = Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program;
using SrvHostRegistry = Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Registry;

namespace Welbelio.Glow.Reactor.Debugger
{
  /// <summary>
  /// Runs one service in-process against the local Reactor's space, as the FireflySrv debugger
  /// does against a remote one: it compiles the service's partial hologram from its
  /// assembly, connects a system fiber to the Reactor's Kaleidoscope, serves the hologram on the
  /// entity bus (GetPartialHologram, asked by Lighthouse) and the service's files on the file bus
  /// (FileSync, asked by Prism), attaches the service to the space's Prism as a Reactor debugger
  /// and starts it through SrvHost.DotNet, its output shown under its name. Runs until Ctrl+C or
  /// SIGTERM; each failure ends with its ErrorCodes value.
  /// </summary>
  internal static class Program
  {
    /// <summary>
    /// The served service; Lighthouse and Prism address it by its lower-cased name.
    /// </summary>
    public static string ServiceName = null!;
    public static Welbelio.Glow.SDK.Hologram hologram = null!;

    private static Welbelio.Glow.Fiber.Kaleidoscope.Fiber? fiber;

    /// <summary>
    /// The console window handle; zero off Windows or when there is none.
    /// </summary>
    public static IntPtr getHandle() => WindowsNativeConsole.TryGetConsoleWindow() ?? IntPtr.Zero;

    private static async Task<int> Main(string[] args)
    {
      try { Console.InputEncoding = Encoding.UTF8; } catch { }
      try { Console.OutputEncoding = Encoding.UTF8; } catch { }

      Resolvers.RegisterResolvers();

      Console.WriteLine($"{Registry.ProductName} {Registry.VersionStr}");

      Dictionary<string, string> parameters;
      string? assemblyFile;
      try
      {
        var (_parameters, _arguments) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args);
        parameters = _parameters;
        assemblyFile = _arguments.TryGetOrDefault(0)?.TrimOrNull();
      }
      catch (Exception ex)
      {
        Console.WriteLine("**** ERROR **** Could not parse command line arguments (" + ex.Message + ")");
        return (int)ErrorCodes.ArgumentParsingFailed;
      }
      if (assemblyFile == null)
      {
        Console.WriteLine("<AssemblyFilePath> [-qs:quantumspace] [-kaleidoscope:connectionstring]");
        return (int)ErrorCodes.ArgumentParsingFailed;
      }

      // the service's assembly, relative and then as a full path
      assemblyFile = EnvironmentEx.FixDirectorySeparator(assemblyFile);
      if (!File.Exists(assemblyFile))
      {
        Console.WriteLine("**** ERROR **** Assembly file does not exist (" + assemblyFile + ")");
        return (int)ErrorCodes.AssemblyNotFound;
      }
      assemblyFile = Path.GetFullPath(assemblyFile);
      if (!File.Exists(assemblyFile))
      {
        Console.WriteLine("**** ERROR **** Assembly file does not exist (" + assemblyFile + ")");
        return (int)ErrorCodes.AssemblyAbsolutePathNotFound;
      }
      var serviceDir = Path.GetDirectoryName(assemblyFile)!;
      var quantumSpace = parameters.TryGetOrDefault("qs")?.TrimOrNull() ?? "Default";

      // the partial hologram of the one service, compiled for the reactor debugger
      Console.WriteLine("Compiling partial hologram ...");
      try
      {
        var project = new Welbelio.Glow.API.Internal.Project.Project()
        {
          Services = [new() { IsEnabled = true, ServiceHost = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceHosts.DotNet_Portable,
                              Builds = [new() { Build = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds.AnyCpu, AssemblyFilePath = assemblyFile }] }],
        };
        var holoRes = await new Welbelio.Glow.Hologram.Compiler.HologramCompiler().Compile(Path.Combine(serviceDir, "$project.pgproject"), project, IsReactorDebugger: true);
        foreach (var e in holoRes.Item1.Where(e => e.Item1 == Microsoft.Extensions.Logging.LogLevel.Error))
          Console.WriteLine($"- {e.Item1} : {e.Item2}");
        if (holoRes.Item1.Any(e => e.Item1 == Microsoft.Extensions.Logging.LogLevel.Error) || holoRes.Item2 == null)
          return (int)ErrorCodes.HologramCompilationFailed;
        hologram = holoRes.Item2;
      }
      catch (Exception ex)
      {
        Console.WriteLine("**** ERROR **** Could not compile the hologram (" + ex.Message + ")");
        return (int)ErrorCodes.HologramCompilationFailed;
      }
      ServiceName = hologram.Services?.FirstOrDefault()?.Name!;
      var fireflyServiceDescriptor = hologram.FireflySchema?.Services?.FirstOrDefault(s => s.Name == ServiceName);
      if (ServiceName == null || fireflyServiceDescriptor == null)
      {
        Console.WriteLine("**** ERROR **** Could not load a service from the hologram of '" + assemblyFile + "'");
        return (int)ErrorCodes.LoadFromHologramFailed;
      }
      fireflyServiceDescriptor.AssemblyFileName = Path.GetFileName(assemblyFile);

      // Files come from the directory the compiler recorded for the reactor, else the assembly's.
      var filesDir = hologram.PrismSchema?.Services?.FirstOrDefault(s => string.Equals(s.Name, ServiceName, StringComparison.OrdinalIgnoreCase))?.ReactorAssemblyDirectory ?? serviceDir;
      Registry.StaticFileProvider = createFileProvider(filesDir);
      Console.WriteLine($"Service : {ServiceName}");
      Console.WriteLine($"Quantum Space : {quantumSpace}");
      Console.WriteLine($"Files : {filesDir}");

      await Helpers.LaunchReactorAgent();

      // system fiber
      var connectionString = parameters.TryGetOrDefault("kaleidoscope")?.TrimOrNull() ?? "Host=127.0.0.1;p2p=false;";
      try
      {
        fiber = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber(
          qSpaceName          : "Glow.System",
          qSpaceId            : 0,
          FiberProtocol       : Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types,
          EntityID            : NamingHelpers.GetProperEntityId("ReactorDebugger", null, null, null),
          EntityType          : "ReactorDebugger",
          ConnectionString    : connectionString,
          AuthKeyId           : null,
          AuthKey             : null,
          ServerPublicKey     : null,
          ServerPublicKeySalt : null,
          IsP2PEnabled        : false
        );
      }
      catch (Exception ex)
      {
        Console.WriteLine("**** ERROR **** Could not create fiber (" + ex.Message + ")");
        return (int)ErrorCodes.CouldNotCreateSystemFiber;
      }

      try
      {
        await fiber.StartAsync();
      }
      catch (Exception ex)
      {
        Console.WriteLine("**** ERROR **** Could not connect fiber (" + ex.Message + ")");
        fiber.Dispose();
        return (int)ErrorCodes.CouldNotConnectSystemFiber;
      }

      var routingKey = fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicSharedToken, ServiceName.ToLowerInvariant(), true);
      if (fiber.RegisterConsumer(
            Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ReactorDebuggerExchangeName,
            $"{Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ReactorDebuggerExchangeName} => {ServiceName.ToLowerInvariant()}",
            [routingKey], true, QueueTypes.AsyncQueue, EntityBusHandlers.Bus.OnRx) is null
          || fiber.RegisterConsumer(
            Welbelio.Glow.API.Internal.Fiber.FileBus.Constants.ReactorDebuggerExchangeName,
            $"{Welbelio.Glow.API.Internal.Fiber.FileBus.Constants.ReactorDebuggerExchangeName} => {ServiceName.ToLowerInvariant()}",
            [routingKey], true, QueueTypes.AsyncQueue, FileBusHandlers.Bus.OnRx) is null)
      {
        Console.WriteLine("**** ERROR **** Could not register fiber consumers");
        fiber.Dispose();
        return (int)ErrorCodes.CouldNotStartService;
      }

      // The space's Prism takes the service's schema and routes its calls and files to this
      // debugger; its answer names the space's id. A Reactor started a moment ago has its spaces
      // from Lighthouse's hail a little later, so the attach is tried for up to 10 seconds.
      Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Response? attached = null;
      for (int attempt = 0; attempt < 10 && attached == null; attempt++)
      {
        try
        {
          if (attempt > 0)
            await Task.Delay(1000);
          attached = (await fiber.BroadcastCallAsync<Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Response>(
            Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName,
            fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, "Prism"),
            attachRequest(quantumSpace, true), CancellationToken.None, TimespanEx.FromSeconds(10))).FirstOrDefault(r => r.IsSuccess);
        }
        catch (Exception ex)
        {
          Console.WriteLine("**** ERROR **** Could not attach to the quantum space (" + ex.Message + ")");
        }
      }
      if (attached == null)
      {
        Console.WriteLine($"**** ERROR **** Prism did not attach the service to quantum space '{quantumSpace}'");
        fiber.Dispose();
        return (int)ErrorCodes.CouldNotActivateHologram;
      }
      if (attached.QuantumSpaceId is not long qSpaceId || qSpaceId == 0)
      {
        Console.WriteLine($"**** ERROR **** Could not detect the id of quantum space '{quantumSpace}'");
        fiber.Dispose();
        return (int)ErrorCodes.CouldNotDetectQuantumSpaceId;
      }

      // The deployment running now (its version is in the routing keys Prism calls with).
      var deployed = await fiber.CallAsync(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName,
        fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true),
        new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Request { QuantumSpaceId = qSpaceId },
        CancellationToken.None, TimespanEx.FromSeconds(10)) as Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Response;
      if (deployed?.IsSuccess == true && HologramTools.Deserialize(deployed.Payload) is { } deployedHologram)
      {
        hologram.DeploymentId = deployedHologram.DeploymentId;
        hologram.DeploymentVersion = deployedHologram.DeploymentVersion;
      }

      // the service, in-process
      var stdout = Console.Out;
      int exitCode = (int)ErrorCodes.SubServiceClosed;
      try
      {
        var tempPath = Path.Combine(Path.GetTempPath(), "welbelio", "glow", "reactor_debugger", quantumSpace.FilterCharacterSet(Extensions.AlphaNumeric), ServiceName.ToLowerInvariant().FilterCharacterSet(Extensions.AlphaNumeric));
        Directory.CreateDirectory(Path.Combine(tempPath, "data"));
        SrvHost.IsDebugging = true;
        SrvHost.QuantumSpace = quantumSpace;
        SrvHost.QuantumSpaceId = qSpaceId;
        SrvHost.ServiceName = ServiceName;
        SrvHost.ServiceNameLower = ServiceName.ToLowerInvariant();
        SrvHost.Hologram = hologram;
        SrvHost.DeploymentId = hologram.DeploymentId;
        SrvHost.ServiceAssemblyDirectory = serviceDir;
        SrvHost.ServiceAssemblyFilePath = assemblyFile;
        SrvHost.ServiceDatabaseDir = tempPath;
        SrvHost.ServiceDescriptor = fireflyServiceDescriptor;
        SrvHostRegistry.IsRunningInReactorDebugger = true;
        SrvHostRegistry.SystemFiberMQ = fiber;
        SrvHostRegistry.Configs = new() { EntityId = "Reactor-Debugger", KaleidoscopeConnectionString = connectionString, ServicePersistentDataDir = Path.Combine(tempPath, "data"), IsP2PEnabled = false };
        try { Environment.CurrentDirectory = serviceDir; } catch { }

        Console.SetOut(new ServiceOutputWriter(stdout));
        if (!await Task.Run(SrvHost.LoadService))
        {
          stdout.WriteLine("**** ERROR **** Could not start service");
          exitCode = (int)ErrorCodes.CouldNotStartService;
        }
      }
      catch (Exception ex)
      {
        stdout.WriteLine("**** ERROR **** Could not start service (" + ex.Message + ")");
        exitCode = (int)ErrorCodes.CouldNotStartServiceUnhandledException;
      }

      if (exitCode == (int)ErrorCodes.SubServiceClosed)
      {
        stdout.WriteLine("Serving (Ctrl+C to stop) ...");
        Helpers.TryHideWindow();

        // Ctrl+C or SIGTERM stops it (a second one forces the exit); else the service closing
        // on its own does.
        var stop = new TaskCompletionSource();
        Action<PosixSignalContext> onSignal = ctx =>
        {
          ctx.Cancel = true;
          if (!stop.TrySetResult())
            Environment.Exit((int)ErrorCodes.ForcesShutDown);
        };
        using var sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal);
        using var sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal);
        await Task.WhenAny(stop.Task, Task.Delay(Timeout.Infinite, SrvHost.serviceLifetime.ApplicationStopping).ContinueWith(_ => { }));
        if (stop.Task.IsCompleted)
          exitCode = (int)ErrorCodes.None;

        Helpers.TryShowWindow();
        stdout.WriteLine("Stopping ...");
      }

      // detach from Prism, then stop the service
      try { await fiber.BroadcastCallAsync<Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Response>(Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants.ExchangeName, fiber.BuildRoutingKey(Welbelio.Glow.API.Internal.Fiber.Common.Constants.TopicBroadcastToken, "Prism"), attachRequest(quantumSpace, false), CancellationToken.None, TimespanEx.FromSeconds(5)); } catch { }
      try
      {
        await SrvHost.ShutDown(true);
      }
      catch (Exception ex)
      {
        stdout.WriteLine("**** ERROR **** Service did not stop cleanly (" + ex.Message + ")");
        exitCode = (int)ErrorCodes.ForcesShutDown_AfterException;
      }
      Console.SetOut(stdout);
      fiber.Dispose();
      stdout.WriteLine("Stopped.");
      return exitCode;
    }

    /// <summary>
    /// The attach (or detach) of this debugger's service on the named space, with its Prism
    /// schema; Prism then asks this debugger for the service's files.
    /// </summary>
    private static Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Request attachRequest(string quantumSpace, bool attached) => new()
    {
      QuantumSpaceName = quantumSpace,
      ServiceName = ServiceName.ToLowerInvariant(),
      Attached = attached,
      PrismSchema = attached ? hologram.PrismSchema : null!,
      IsReactorDebugger = true,
    };

    /// <summary>
    /// The console while the service runs: each line written is shown under the service's name
    /// (Helpers.WriteServiceFormattedOutput, which writes to the console it wraps).
    /// </summary>
    private sealed class ServiceOutputWriter(TextWriter console) : TextWriter
    {
      [ThreadStatic] private static bool forwarding;
      private readonly StringBuilder line = new();
      public override Encoding Encoding => console.Encoding;

      public override void Write(char value)
      {
        if (forwarding) { console.Write(value); return; }
        if (value == '\r') return;
        if (value != '\n') { line.Append(value); return; }
        var text = line.ToString();
        line.Clear();
        forwarding = true;
        try { Helpers.WriteServiceFormattedOutput(ServiceName, text); }
        finally { forwarding = false; }
      }
    }

    /// <summary>
    /// The files under directory, keyed as the hologram names them ("wwwroot\\index.html"), and
    /// before them the static web assets its "*.staticwebassets.runtime.json" manifests map (from
    /// other folders, e.g. a project's wwwroot) under "wwwroot\\".
    /// </summary>
    internal static IFileProvider createFileProvider(string directory)
    {
      var extra = new ExtraFileProvider();
      if (!Directory.Exists(directory))
        return extra;

      foreach (var manifestFile in Directory.GetFiles(directory, "*.staticwebassets.runtime.json"))
      {
        var manifest = JsonSerializer.Deserialize<StaticWebAssetsManifest>(File.ReadAllText(manifestFile));
        if (manifest?.Root != null)
          addStaticWebAssets(extra, manifest, manifest.Root, "wwwroot");
      }
      addFiles(extra, directory, null);
      return extra;
    }

    private static void addStaticWebAssets(ExtraFileProvider extra, StaticWebAssetsManifest manifest, StaticWebAssetNode node, string path)
    {
      if (node.Asset != null)
        extra.files.TryAdd(path, Path.Combine(manifest.ContentRoots[node.Asset.ContentRoot], node.Asset.SubPath));

      // a pattern stands for every file under its content root
      foreach (var pattern in node.Patterns ?? [])
        addFiles(extra, manifest.ContentRoots[pattern.ContentRoot], path);

      foreach (var (segment, child) in node.Children ?? [])
        addStaticWebAssets(extra, manifest, child, path + "\\" + segment);
    }

    private static void addFiles(ExtraFileProvider extra, string root, string? prefix)
    {
      if (!Directory.Exists(root))
        return;
      foreach (var file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
      {
        var relativeName = Path.GetRelativePath(root, file).Replace('/', '\\');
        extra.files.TryAdd(prefix == null ? relativeName : prefix + "\\" + relativeName, file);
      }
    }
  }
}
