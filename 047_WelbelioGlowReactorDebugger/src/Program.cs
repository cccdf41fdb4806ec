using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.FileProviders;
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.Base.MsgPack;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors;

namespace Welbelio.Glow.Reactor.Debugger
{
  /// <summary>
  /// Serves one service of a (partial) hologram to the local Reactor: its hologram on the entity
  /// bus (GetPartialHologram, asked by Lighthouse) and its files on the file bus (FileSync, asked
  /// by Prism), over a system fiber to the Reactor's Kaleidoscope. Runs until Ctrl+C.
  /// </summary>
  internal static class Program
  {
    /// <summary>
    /// The served service; Lighthouse and Prism address it by its lower-cased name.
    /// </summary>
    public static string ServiceName = null!;
    public static Hologram hologram = null!;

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
      string? hologramFile;
      try
      {
        var (_parameters, _arguments) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args);
        parameters = _parameters;
        hologramFile = _arguments.TryGetOrDefault(0)?.TrimOrNull();
      }
      catch (Exception ex)
      {
        Console.WriteLine("**** ERROR **** Could not parse command line arguments (" + ex.Message + ")");
        return (int)ErrorCodes.ArgumentParsingFailed;
      }
      if (hologramFile == null)
      {
        Console.WriteLine("<HologramFilePath> [-service:name] [-files:directory] [-kaleidoscope:connectionstring]");
        return (int)ErrorCodes.ArgumentParsingFailed;
      }

      // the hologram and the service it serves
      hologram = File.Exists(hologramFile) ? (await HologramTools.DeserializeAsync(hologramFile))! : null!;
      ServiceName = (parameters.TryGetOrDefault("service")?.TrimOrNull() ?? hologram?.Services?.FirstOrDefault()?.Name)!;
      if (hologram == null || ServiceName == null)
      {
        Console.WriteLine("**** ERROR **** Could not load a service from hologram '" + hologramFile + "'");
        return (int)ErrorCodes.LoadFromHologramFailed;
      }

      // Files come from -files, else the directory the compiler recorded for the reactor, else
      // the hologram's own directory.
      var filesDir = parameters.TryGetOrDefault("files")?.TrimOrNull()
                     ?? hologram.PrismSchema?.Services?.FirstOrDefault(s => string.Equals(s.Name, ServiceName, StringComparison.OrdinalIgnoreCase))?.ReactorAssemblyDirectory
                     ?? Path.GetDirectoryName(Path.GetFullPath(hologramFile))!;
      Registry.StaticFileProvider = createFileProvider(filesDir);
      Console.WriteLine($"Service : {ServiceName}");
      Console.WriteLine($"Files : {filesDir}");

      await Helpers.LaunchReactorAgent();

      // system fiber
      try
      {
        fiber = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber(
          qSpaceName          : "Glow.System",
          qSpaceId            : 0,
          FiberProtocol       : Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types,
          EntityID            : NamingHelpers.GetProperEntityId("ReactorDebugger", null, null, null),
          EntityType          : "ReactorDebugger",
          ConnectionString    : parameters.TryGetOrDefault("kaleidoscope")?.TrimOrNull() ?? "Host=127.0.0.1;p2p=false;",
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
      Console.WriteLine("Serving (Ctrl+C to stop) ...");

      Helpers.TryHideWindow();

      var stop = new TaskCompletionSource();
      Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
      AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();
      await stop.Task;

      Helpers.TryShowWindow();
      fiber.Dispose();
      return (int)ErrorCodes.None;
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
