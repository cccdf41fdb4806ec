/*
 * Starts the desktop agent. It sets the working directory, parses command-line switches, allows
 * one instance per Windows user unless the new switch is given, and builds a Photino Blazor host
 * whose services, embedded file provider and login and index pages are set here. A user settings
 * file that throws ConfigurationErrorsException when saved or read is deleted. The window size and
 * maximized state live in Settings and are updated from window events; the created-window handler
 * also passes the window to PlatformServices. On Windows a companion tray process is started in
 * the background if it is not already running.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using BlazorContextMenu;

using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;

using MudBlazor.Services;
using MudExtensions.Services;

using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Desktop.Blazor;
using Welbelio.Glow.Base.GUI.Dekstop.Blazor;
using Welbelio.Glow.Base.MsgPack;
using Welbelio.Glow.Blaze;
using Welbelio.Glow.Blaze.Services.Authorization;
using Welbelio.Glow.Blaze.Transports;
using Welbelio.Glow.Reactor.Agent.Properties;
using Welbelio.Glow.Reactor.Agent.Services;

using Photino.Blazor;
using Photino.NET;

using DB = Welbelio.Glow.Blaze.DB;

namespace Welbelio.Glow.Reactor.Agent;

internal sealed class Program
{
  /// <summary>
  /// Kept in a static field so the named semaphore stays referenced for the life of the process,
  /// while later launches find it already exists.
  /// </summary>
  private static Semaphore singleInstanceLock;
  [STAThread()]
  private static void Main(string[] args)
  {

    try
    {
      // Makes relative paths resolve beside the agent binary; any failure leaves the directory as
      // it was.
      Environment.CurrentDirectory = Path.GetDirectoryName(typeof(Program).Assembly.Location);
    }
    catch
    {
    }

    System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(Console.Out));
    System.Diagnostics.Trace.AutoFlush = true;

    Resolvers.RegisterResolvers();

    var processedCommandLineParams = new Dictionary<string, string>();
    try
    {
      (processedCommandLineParams, var rest) = args.ParseCommandLineArgumentsToParameterDictionary("-", ":", false);
      // A null dictionary from the parser is replaced, and a parse exception keeps the empty one
      // created above, so the later ContainsKey calls always have a dictionary.
      processedCommandLineParams ??= new Dictionary<string, string>();

      if (rest.TryGetOrDefault(0, null) == "help")
        return;
    }
    catch
    {
    }

    if (EnvironmentEx.IsRunningOnWindows && !processedCommandLineParams.ContainsKey("new"))
    {
      // The Global\ prefix makes the name visible across sessions, and the stripped user name
      // gives each user a separate lock.
      var singleInstanceLockName = "Global\\Glow-Reactor-Agent-" + Environment.UserName.StripNonAlphaNumeric();
      // createdNew is false when another process already holds a semaphore under this name.
      singleInstanceLock = new Semaphore(0, 1, singleInstanceLockName, out bool createdNew);

      if (!createdNew)
      {
        Console.WriteLine("Only one instance of agent can be running at a time...");
        // Leaves five seconds to read the message before this process exits.
        Thread.Sleep(5000);
        return;
      }
    }

    // Web assets come from resources embedded under this assembly's wwwroot namespace; the same
    // instance is registered as IFileProvider below.
    var dekstopFileProvider = new DesktopFileProvider(typeof(Program).Assembly, "Welbelio.Glow.Reactor.Agent.wwwroot");
    var builder = PhotinoBlazorAppBuilder.CreateDefault(dekstopFileProvider, args);

    var services = builder.Services;

    services.AddLogging();

    builder.RootComponents.Add<App>("app");

    AppName = "Welbelio Glow Reactor Agent";
    AppIcon = "/icon.png";
    IsInAgent = true;

    try
    {
      Settings.Default.Save();
    }
    catch (ConfigurationErrorsException err)
    {
      // The file name is taken from the exception itself or from up to two levels of nested
      // ConfigurationErrorsException. Deletion happens only when one of them names a file.
      var fileName = err.Filename ?? ((((err.InnerException as ConfigurationErrorsException)?.Filename)) ?? (((err.InnerException?.InnerException) as ConfigurationErrorsException)?.Filename));
      try
      {
        if (fileName != null)
          File.Delete(fileName);
      }
      catch
      {

      }
    }

    //Setup DB
    try
    {
      // A folder that cannot be created ends startup with an exception that carries the database
      // path.
      var dbFolder = Path.GetDirectoryName(DB.dbPathName);
      if (!Directory.Exists(dbFolder))
        Directory.CreateDirectory(dbFolder);
    }
    catch (Exception err)
    {
      throw new Exception("Could not create database (" + err.Message + ") at path " + DB.dbPathName);
    }

    LoginPage = typeof(Pages.LoginPage);
    IndexPage = "/Agent/";

    services.AddMudServices().AddMudExtensions();
    services.AddBlazorContextMenu();
    services.AddSingleton<IAlertService, AlertService>();
    services.AddSingleton<ITransport, SPChannelConnection>();
    services.AddSingleton<IConnectionManager, Welbelio.Glow.Blaze.ConnectionManager>();

    services.AddSingleton<BusyPanelService>();
    // A forwarding registration: IBusyPanelService resolves to the same BusyPanelService
    // singleton, not to a second instance.
    services.AddSingleton<IBusyPanelService>(srv => srv.GetService<BusyPanelService>());

    services.AddSingleton<IBreadcrumbService, BreadcrumbServicer>();
    services.AddSingleton<ICloudAccountService, NoopCloudAccountService>();

    services.AddSingleton<IFileProvider>(dekstopFileProvider);

    var platformServices = new PlatformServices(Settings.Default);
    services.AddSingleton<IPlatformServices>(platformServices);

    services.AddAuthorizationCore();
    services.AddSingleton<AuthenticationStateProvider, AppAuthenticationStateProvider>();
    // Same pattern. The cast means both service types resolve to the single instance registered as
    // AuthenticationStateProvider.
    services.AddSingleton<AppAuthenticationStateProvider>(sp => (AppAuthenticationStateProvider)sp.GetRequiredService<AuthenticationStateProvider>());

    services.AddSingleton<FireflyServiceDetector>();

    // Every service registration must come before Build; window settings follow it.
    var app = builder.Build();

    app.MainWindow.LogVerbosity = 0;

    int windowWidth = 350;
    int windowHeight = 350;

    try
    {
      // Stored sizes of 350 or less fall back to 350, so a saved width of 200 gives 350 and 1200
      // stays 1200. If settings cannot be read, the file named in the exception is deleted and
      // both values stay 350.
      windowWidth = Settings.Default.Startup_Width > 350 ? Settings.Default.Startup_Width : 350;
      windowHeight = Settings.Default.Startup_Height > 350 ? Settings.Default.Startup_Height : 350;
    }
    catch (ConfigurationErrorsException err)
    {
      try
      {
        File.Delete(err.Filename);
      }
      catch
      {

      }
    }

    app.MainWindow.SetTitle("Welbelio Glow Reactor Agent")
      .SetUseOsDefaultSize(false)
      .SetSize(windowWidth, windowHeight)
      .SetGrantBrowserPermissions(true);

    app.MainWindow.SetContextMenuEnabled(false)
      .SetDevToolsEnabled(processedCommandLineParams?.ContainsKey("devtools") ?? false);

    AppDomain.CurrentDomain.UnhandledException += (sender, error) =>
    {
      DebugEx.Assert("Fatal exception : " + error.ExceptionObject?.ToString());
      app.MainWindow.ShowMessage("Fatal exception", error.ExceptionObject?.ToString());
    };

    // Set only at the end of the created handler, so a restore event raised during setup does not
    // clear Startup_Maximized.
    bool windowLoaded = false;
    app.MainWindow.RegisterWindowCreatedHandler((sender, arg) =>
    {
      try
      {
        var w = app.MainWindow;
        var m = w.MainMonitor;
        // A 1920×1040 work area, for example, gives 1632×884; results below 350 are raised to 350.
        var width = (m.WorkArea.Width * 0.85f).ClampFloor(350);
        var height = (m.WorkArea.Height * 0.85f).ClampFloor(350);

        w.SetSize((int) width, (int) height).Center();

        bool startMaximized = false;
        try
        {
          startMaximized = Settings.Default.Startup_Maximized;
        }
        catch
        {
        }

        if (!startMaximized)
        {
          // Re-centers once more after 350 ms on a continuation that is not awaited.
          _ = Task.Delay(350).ContinueWith((_) => app.MainWindow.Center());
        }

        try
        {
          // The monitor-based size replaces the saved size, so the value read from Settings before
          // the window opens applies only until this handler runs.
          Settings.Default.Startup_Width = (int) width;
          Settings.Default.Startup_Height = (int) height;
          Settings.Default.Save();
        }
        catch
        {

        }
      }
      catch (Exception err)
      {
        DebugEx.Assert(err, "Could not detect monitor size");
      }

      try
      {
        if (Settings.Default.Startup_Maximized)
        {
          app.MainWindow.SetMaximized(true);
        }
      }
      catch
      {
      }

      // The live window goes to PlatformServices only after sizing, and then loading is marked
      // complete.
      platformServices.SetPhotinoWindow(app.MainWindow);
      windowLoaded = true;
    });
    app.MainWindow.RegisterMaximizedHandler((sender, arg) =>
    {
      try
      {
        Settings.Default.Startup_Maximized = true;
        Settings.Default.Save();
      }
      catch
      {

      }
    });
    app.MainWindow.RegisterRestoredHandler((sender, arg) =>
    {
      if (windowLoaded)
      {
        try
        {
          Settings.Default.Startup_Maximized = false;
          Settings.Default.Save();
        }
        catch
        {

        }
      }
    });

    if (EnvironmentEx.IsRunningOnWindows)
    {
      _ = Task.Run(() =>
      {
        try
        {
          // Both process names are checked, and a match under either means nothing is started.
          var currentAgentAve = Process.GetProcessesByName("Welbelio.Glow.Reactor.Agent.Systray").FirstOrDefault() ?? Process.GetProcessesByName("Welbelio.Glow.Reactor.Agent.Systray.exe").FirstOrDefault();
          if (currentAgentAve != null)
            return;

          var fullPathToAve = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "Welbelio.Glow.Reactor.Agent.Systray.exe");
          // Starts the tray only if its exe exists and the dll beside it reports this exact public
          // key token.
          if (File.Exists(fullPathToAve) && Welbelio.Tools.VFTools.GetAssemblyPublicKeyToken(fullPathToAve.RemoveLast(".exe") + ".dll") == "1D4B9525AB72C3FA")
          {
            Process.Start(new ProcessStartInfo()
            {
              UseShellExecute = true,
              FileName = fullPathToAve
            });
          }
        }
        catch
        {

        }
      });
    }

    // Blocks until the main window closes.
    app.Run();
  }
}

public class _Imports
{
  protected void Execute()
  {
  }
}
