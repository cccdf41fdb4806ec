/*
 * Starts the hologram viewer as a Blazor app inside a Photino desktop window. It escapes newlines
 * in the arguments, sends trace output to the console and registers serializer resolvers. It then
 * fills the service container with UI, alert, busy-panel and breadcrumb services, a no-op
 * transport and a no-op connection manager. The window gets its final size, and the platform
 * services get the window, only after the window has been created. App is the root component: a
 * Router over this assembly and two base GUI assemblies, with NoLayout used for every page.
 */
using System;
using System.Diagnostics;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;

using Photino.Blazor;
using Welbelio.Glow.Base.GUI;
using Photino.NET;
using Welbelio.Glow.Base.GUI.Desktop.Blazor;
using BlazorContextMenu;
using MudBlazor.Services;
using MudExtensions.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Welbelio.Glow.Base.GUI.Layouts;

// Ignore Spelling: app Blazor

namespace Welbelio.Glow.Hologram.Viewer.Desktop;

sealed class Program
{
    /// <summary>
    /// Holds the arguments after newline escaping, or null when Main received null.
    /// </summary>
    static public string[]? s_args;

    [STAThread]
    static void Main(string[]? args)
    {
        if (args != null)
        {
            for (int i = 0; i < args.Length; ++i)
            {
                // Keeps each argument on one line, so "a\nb" becomes "a\\nb"; null elements stay
                // null because of the null-conditional call.
                args[i] = args[i]?.Replace("\n", "\\n");
            }
        }
        s_args = args;

        Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
        // Without AutoFlush, console trace output could stay buffered and be lost on a crash.
        Trace.AutoFlush = true;


        // Register serializer meta resolvers before anything else, so all generated code works
        Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();

        // The same instance is also registered as IFileProvider, so services read the same
        // embedded content the webview serves.
        var fileProvider = new DesktopFileProvider(typeof(Program).Assembly, "Welbelio.Glow.Hologram.Viewer.Desktop.wwwroot");
        var appBuilder = PhotinoBlazorAppBuilder.CreateDefault(fileProvider, args);
        var srv = appBuilder.Services;
        appBuilder.Services.AddLogging();
        appBuilder.RootComponents.Add<App>("app");
        srv.AddMudServices().AddMudExtensions();
        srv.AddBlazorContextMenu();
        srv.AddSingleton<IAlertService, AlertService>();
        srv.AddSingleton<ITransport, NoopTransport>();
        srv.AddSingleton<IConnectionManager, NoopConnectionManager>();
        srv.AddSingleton<BusyPanelService>();
        // Resolving through the concrete registration shares one BusyPanelService instance under
        // both types; a separate registration would create two singletons.
        srv.AddSingleton<IBusyPanelService>(srv => srv.GetService<BusyPanelService>()!);
        srv.AddSingleton<IBreadcrumbService, BreadcrumbServicer>();
        srv.AddSingleton<IFileProvider>(fileProvider);
        // Created before any window exists and kept in a local so the window-created handler can
        // pass it the window later.
        var platformServices = new Welbelio.Glow.Base.GUI.Dekstop.Blazor.PlatformServices(null);
        srv.AddSingleton<IPlatformServices>(platformServices);

        var app = appBuilder.Build(null); // no app builder handler
        app.MainWindow.LogVerbosity = 0;
        app.MainWindow
            .SetTitle("Welbelio Glow Hologram Viewer")
            .SetSize(250, 250)
            .SetGrantBrowserPermissions(true)
            .SetDevToolsEnabled(true)
            ;
        app.MainWindow.SetContextMenuEnabled(false);

        AppDomain.CurrentDomain.UnhandledException += (sender, error) =>
        {
            DebugEx.Assert("Fatal exception : " + error.ExceptionObject?.ToString());
            // The dialog is shown on the main window, after the assert has reported the same text.
            app.MainWindow.ShowMessage("Fatal exception", error.ExceptionObject?.ToString(), PhotinoDialogButtons.Ok, PhotinoDialogIcon.Info);
        };

        app.MainWindow.RegisterWindowCreatedHandler((sender, e) =>
        {
            try
            {
                var monitor = app.MainWindow.MainMonitor;
                // Uses 85% of the monitor work area, so a width of 1920 gives 1632 before
                // ClampFloor with 250 is applied.
                int w = (int)Extensions.ClampFloor(monitor.WorkArea.Width * 0.85f, 250);
                int h = (int)Extensions.ClampFloor(monitor.WorkArea.Height * 0.85f, 250);
                app.MainWindow.SetSize(w, h).Center();
            }
            catch (Exception exp)
            {
                // On failure the window keeps the 250x250 size set earlier and the handler still
                // goes on.
                DebugEx.Assert(exp, "Could not detect monitor size");
            }

            // Runs whether or not sizing succeeded, so platform services always receive the
            // window.
            platformServices.SetPhotinoWindow(app.MainWindow);
        });

        // Blocks until the main window closes.
        app.Run();
    }

}

public class App : ComponentBase
{
    /// <summary>
    /// The sequence numbers 0 to 12 are fixed per element, and Blazor diffing relies on them
    /// staying the same between renders.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Router>(0);
        __builder.AddComponentParameter(1, "AppAssembly", typeof(App).Assembly);
        __builder.AddComponentParameter(2, "PreferExactMatches", true);
        // Lets the router find routable pages in the two base GUI libraries as well as in this
        // assembly.
        __builder.AddComponentParameter(3, "AdditionalAssemblies", new System.Reflection.Assembly[]
        {
            typeof(Welbelio.Glow.Base.GUI.AssemblyMarker).Assembly,
            typeof(Welbelio.Glow.Base.GUI.Desktop.AssemblyMarker).Assembly,
        });
        __builder.AddAttribute(4, "Found", (Microsoft.AspNetCore.Components.RenderFragment<RouteData>)((RouteData routeData) => (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<RouteView>(5);
            __builder2.AddComponentParameter(6, "RouteData", routeData);
            __builder2.AddComponentParameter(7, "DefaultLayout", typeof(NoLayout));
            __builder2.CloseComponent();
        }
        ));
        __builder.AddAttribute(8, "NotFound", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<LayoutView>(9);
            __builder2.AddComponentParameter(10, "Layout", typeof(NoLayout));
            __builder2.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
            {
                // The not-found case shows only this alert paragraph, inside NoLayout.
                __builder3.AddMarkupContent(12, "<p role=\"alert\">Sorry, there\'s nothing at this address.</p>");
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }
}
