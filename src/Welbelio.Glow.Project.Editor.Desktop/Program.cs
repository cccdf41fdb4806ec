using System;
using System.Diagnostics;
using System.IO;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;

using Photino.Blazor;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Desktop.Blazor;
using BlazorContextMenu;
using MudBlazor.Services;
using MudExtensions.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Welbelio.Glow.Base.GUI.Layouts;
using Welbelio.Glow.Project.Editor.Desktop.Pages;

namespace Welbelio.Glow.Project.Editor.Desktop;

sealed class Program
{
    /// <summary>Set once the user agreed to leave with unsaved changes.</summary>
    static public bool AllowClose;
    static public PhotinoBlazorApp App = null!;

    [STAThread]
    static void Main(string[]? args)
    {
        Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
        Trace.AutoFlush = true;

        // The project file to edit is the first argument; the /Edit page loads it from Filepath.
        if (args != null && args.Length > 0 && !string.IsNullOrWhiteSpace(args[0]))
            EditProjectPage.Filepath = Path.GetFullPath(args[0]);

        var fileProvider = new DesktopFileProvider(typeof(Program).Assembly, "Welbelio.Glow.Project.Editor.Desktop.wwwroot");
        var appBuilder = PhotinoBlazorAppBuilder.CreateDefault(fileProvider, args);
        var srv = appBuilder.Services;
        srv.AddLogging();
        appBuilder.RootComponents.Add<App>("app");
        srv.AddMudServices().AddMudExtensions();
        srv.AddBlazorContextMenu();
        srv.AddSingleton<IAlertService, AlertService>();
        srv.AddSingleton<ITransport, NoopTransport>();
        srv.AddSingleton<IConnectionManager, NoopConnectionManager>();
        srv.AddSingleton<BusyPanelService>();
        srv.AddSingleton<IBusyPanelService>(srv => srv.GetService<BusyPanelService>()!);
        srv.AddSingleton<IBreadcrumbService, BreadcrumbServicer>();
        srv.AddSingleton<IFileProvider>(fileProvider);
        var platformServices = new Welbelio.Glow.Base.GUI.Dekstop.Blazor.PlatformServices(null);
        srv.AddSingleton<IPlatformServices>(platformServices);

        var app = appBuilder.Build(null);
        App = app;
        app.MainWindow.LogVerbosity = 0;
        app.MainWindow
            .SetTitle("Welbelio Glow Project Editor")
            .SetSize(1280, 900)
            .SetDevToolsEnabled(true);

        app.MainWindow.RegisterWindowCreatedHandler((sender, e) => platformServices.SetPhotinoWindow(app.MainWindow));

        app.Run();
    }
}

/// <summary>
/// Root component: routes over this assembly and Welbelio.Glow.Base.GUI, pages without a layout
/// render inside NoLayout.
/// </summary>
public class App : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // MudBlazor's providers (theme, dialogs, snackbars, popovers) come with NoLayout, the
        // layout of every page here.
        __builder.OpenComponent<Router>(0);
        __builder.AddComponentParameter(1, "AppAssembly", typeof(App).Assembly);
        __builder.AddComponentParameter(2, "AdditionalAssemblies", new System.Reflection.Assembly[]
        {
            typeof(Welbelio.Glow.Base.GUI.AssemblyMarker).Assembly,
        });
        __builder.AddAttribute(3, "Found", (RenderFragment<RouteData>)(routeData => __builder2 =>
        {
            __builder2.OpenComponent<RouteView>(4);
            __builder2.AddComponentParameter(5, "RouteData", routeData);
            __builder2.AddComponentParameter(6, "DefaultLayout", typeof(NoLayout));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(7, "NotFound", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<LayoutView>(8);
            __builder2.AddComponentParameter(9, "Layout", typeof(NoLayout));
            __builder2.AddAttribute(10, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddMarkupContent(11, "<p role=\"alert\">Sorry, there's nothing at this address.</p>");
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
