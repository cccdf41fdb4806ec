/*
 * Serves as the entry point of the Photino-hosted Blazor desktop app. It parses arguments, starts
 * error reporting and a version check, records the update-check time and makes sure the database
 * folder exists. Next it registers the UI and app services and builds the main window. Window size
 * and maximized state are restored from and saved back to user settings through window event
 * handlers. A corrupt settings file is deleted when reading it fails. Startup blocks on the
 * master-password check before app.Run shows the window.
 */
using BlazorContextMenu;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using MudBlazor.Services;
using MudExtensions.Services;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Dekstop.Blazor;
using Welbelio.Glow.Base.GUI.Desktop.Blazor;
using Welbelio.Glow.Blaze.Pages.Login;
using Welbelio.Glow.Blaze.Properties;
using Welbelio.Glow.Blaze.Services;
using Welbelio.Glow.Blaze.Services.Authorization;
using Welbelio.Glow.Blaze.Transports;
using Welbelio.Glow.Hologram.Compiler;
using Welbelio.Glow.SDK;
using Photino.Blazor;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze
{
    sealed class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Sends Trace output to the console, and AutoFlush writes each message right away.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            Trace.AutoFlush = true;
            Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();
            Dictionary<string, string>? arguments = new Dictionary<string, string>();
            // Any argument-parsing error is swallowed, which leaves arguments as an empty
            // dictionary.
            try
            {
                (Dictionary<string, string>? args_Dict, List<string> args_List) = EnvironmentEx.ParseCommandLineArgumentsToParameterDictionary(args);
                arguments = args_Dict ?? new Dictionary<string, string>();
                string? arg = args_List.TryGetOrDefault(0);
                // A first positional argument of "help" ends the program before any UI is built.
                if (arg == "help")
                {
                    return;
                }
            }
            catch
            {
            }
            // Serves the web assets embedded in this assembly under the
            // "Welbelio.Glow.Blaze.wwwroot" resource prefix.
            var contentProvider = new DesktopFileProvider(typeof(Program).Assembly, "Welbelio.Glow.Blaze.wwwroot");
            var appBuilder = PhotinoBlazorAppBuilder.CreateDefault(args);
            var services = appBuilder.Services;
            appBuilder.Services.AddLogging();
            appBuilder.RootComponents.Add<App>("app");

            Task<Welbelio.Services.Glow.Report.v1.API.DataModels.VersionReport>? versionCheckTask = null;
            try
            {
                ErrorReporting errorReporter = new ErrorReporting("Welbelio Glow Lighthouse Web UI", Registry.VersionStr, ErrorReporting.Platform.Windows);
                errorReporter.ReportErrors = true;
                RegistryEx.ErrorReporting = errorReporter;
                // The version check starts now and runs while startup continues. If the reporter
                // cannot be created, the task stays null and that null is what gets stored below.
                versionCheckTask = errorReporter.GetVersionAsync();
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, "Unhandled exception caught while loading", false);

            }
            Registry.AppName = "Welbelio Glow Blaze";
            Registry.AppIcon = "/icon.png";
            RegistryEx.VersionUpdateTask = versionCheckTask;
            try
            {
                // The previous check time is read before it is overwritten with now. Reversing
                // these two steps would lose the earlier value.
                RegistryEx.LastUpdateCheck = Settings.Default.last_update_check;
                Settings.Default.last_update_check = DateTime.Now;
                Settings.Default.Save();
            }
            catch (ConfigurationErrorsException e)
            {
                // The name of the broken settings file may sit on the exception or up to two
                // levels of inner exceptions. That file is deleted so a later load does not hit
                // the same unreadable file.
                string? filename = e.Filename;
                filename ??= (e.InnerException as ConfigurationErrorsException)?.Filename;
                filename ??= (e.InnerException?.InnerException as ConfigurationErrorsException)?.Filename;
                try
                {
                    if (filename != null)
                        File.Delete(filename);
                }
                catch
                {
                }
            }

            try
            {
                string? dbpath = Path.GetDirectoryName(DB.dbPathName);
                // A failure here is fatal: it is rethrown with the database path, and startup
                // stops before any services are registered.
                if (!Directory.Exists(dbpath))
                    Directory.CreateDirectory(dbpath!);
            }
            catch (Exception e)
            {
                throw new Exception($"Could not create database ({e.Message}) at path {DB.dbPathName}");
            }

            Registry.LoginPage = typeof(LoginPage);

            // Add device-specific services used by the Glow.Base.GUI.Blazor
            services.AddMudServices();
            services.AddMudExtensions();
            services.AddBlazorContextMenu();
            services.AddSingleton<IAlertService, AlertService>();
            services.AddSingleton<ITransport, SPChannelConnection>();
            services.AddSingleton<IConnectionManager, ConnectionManager>();
            services.AddSingleton<BusyPanelService>();
            // The concrete type and its interface resolve to the same singleton instance, not two
            // separate ones.
            services.AddSingleton<IBusyPanelService>(srv => srv.GetService<BusyPanelService>()!);
            services.AddSingleton<IBreadcrumbService, BreadcrumbServicer>();
            services.AddSingleton<ICloudAccountService, CloudAccountService>();
            services.AddSingleton<IDeploymentService, DeploymentService>();
            services.AddSingleton<IFileProvider>(contentProvider);
            PlatformServices platformservices = new PlatformServices(Settings.Default);
            services.AddSingleton<IPlatformServices>(platformservices);

            services.AddAuthorizationCore();
            services.AddSingleton<AuthenticationStateProvider, AppAuthenticationStateProvider>();
            // Lets code ask for the concrete AppAuthenticationStateProvider and get the instance
            // registered as AuthenticationStateProvider.
            services.AddSingleton(sp => (AppAuthenticationStateProvider)sp.GetRequiredService<AuthenticationStateProvider>());
            var app = appBuilder.Build();
            app.MainWindow.LogVerbosity = 0;
            int width;
            int height;
            // Starts from 350 by 350. A saved size replaces a dimension only when it is larger; a
            // saved width of 300, for example, stays 350.
            width = 350;
            height = 350;
            try
            {
                width = Settings.Default.Startup_Width > 350 ? Settings.Default.Startup_Width : 350;
                height = Settings.Default.Startup_Height > 350 ? Settings.Default.Startup_Height : 350;
            }
            catch (ConfigurationErrorsException e)
            {
                // If reading the settings fails, the file is deleted and the 350 defaults remain.
                try
                {
                    File.Delete(e.Filename!);
                }
                catch
                { }
            }

            // This is only the initial size; the window-created handler below resizes the window
            // to fit the monitor.
            app.MainWindow.SetTitle("Welbelio Glow Blaze").SetUseOsDefaultSize(false).SetSize(width, height).SetGrantBrowserPermissions(true);


            // Developer tools are turned on only when a "devtools" argument was given.
            app.MainWindow.SetContextMenuEnabled(false).SetDevToolsEnabled(arguments?.ContainsKey("devtools") ?? false);

            AppDomain.CurrentDomain.UnhandledException += (sender, error) =>
            {
                DebugEx.Assert($"Fatal exception : {error.ExceptionObject}");
                // Any unhandled exception is reported through DebugEx.Assert and then shown to the
                // user in a message box.
                app.MainWindow.ShowMessage("Fatal exception", $"{error.ExceptionObject}");
            };

            // Stays false until the window-created handler finishes. The restored handler checks
            // it so that restore events during startup do not clear the saved maximized flag.
            bool windowLoaded = false;
            app.MainWindow.RegisterWindowCreatedHandler((sender, args) =>
            {
                try
                {
                    var mainWindow = app.MainWindow;
                    var monitor = app.MainWindow.MainMonitor;
                    // Size is 85% of the monitor work area, passed through ClampFloor(350f) and
                    // truncated to int. For a 1366 by 728 work area, 1161.1 gives 1161 and 618.8
                    // gives 618.
                    int new_width = (int)(monitor.WorkArea.Width * 0.85f).ClampFloor(350f);
                    int new_height = (int)(monitor.WorkArea.Height * 0.85f).ClampFloor(350f);
                    app.MainWindow.SetSize(new_width, new_height).Center();
                    bool maximized = false;
                    try
                    {
                        maximized = Settings.Default.Startup_Maximized;
                    }
                    catch
                    {

                    }
                    if (!maximized)
                    {
                        // When not maximized, a second Center call runs on a continuation 350 ms
                        // later.
                        Task.Delay(350).ContinueWith(_ => app.MainWindow.Center());
                    }
                    try
                    {
                        // The computed size is saved as the startup size that the next launch
                        // reads.
                        Settings.Default.Startup_Width = new_width;
                        Settings.Default.Startup_Height = new_height;
                        Settings.Default.Save();
                    }
                    catch
                    { }
                }
                catch (Exception error)
                {
                    // If the monitor cannot be read, the window keeps its earlier size and the
                    // failure is only asserted.
                    DebugEx.Assert(error, "Could not detect monitor size");
                }

                try
                {
                    // Maximizing is applied after sizing and centering, and any settings error
                    // leaves the window as sized.
                    app.MainWindow.SetMaximized(Settings.Default.Startup_Maximized);
                }
                catch
                {
                }
                // The window is handed to platform services only once it actually exists.
                platformservices.SetPhotinoWindow(app.MainWindow);

                windowLoaded = true;
            });
            // Maximizing saves the flag at once, with no windowLoaded check.
            app.MainWindow.RegisterMaximizedHandler((_, _) =>
            {
                try
                {
                    Settings.Default.Startup_Maximized = true;
                    Settings.Default.Save();
                }
                catch
                { }
            });
            app.MainWindow.RegisterRestoredHandler((_, _) =>
            {
                if (windowLoaded)
                {
                    try
                    {
                        Settings.Default.Startup_Maximized = false;
                        Settings.Default.Save();
                    }
                    catch
                    { }
                }
            });

            // Blocks the main thread until the database's password protection is known, so
            // HasMasterPassword is set before the UI starts running.
            Task.Run(() =>
            {
                Registry.HasMasterPassword = DB.IsPasswordProtected();
            }).Wait();
            app.Run();
        }

    }
}
