// Stand-in for Photino.NET's PhotinoWindow (see Photino.csproj: no native window can open here).
// The "window" is the page the Blazor Server host of PhotinoBlazorApp serves on 127.0.0.1: the
// title goes into that page, size/maximized/centre are only remembered, Close() stops the host.
// There is no monitor to measure, so MainMonitor throws (callers catch it and keep their size).
// Native dialogs can't open from a server page: ShowMessage writes to the console, and the file
// dialogs answer from environment variables, or return null (cancelled) when these are unset:
//   PHOTINO_OPEN_FILE   one or more paths, separated by Path.PathSeparator (':' here)
//   PHOTINO_OPEN_FOLDER a folder path
//   PHOTINO_SAVE_FILE   a file path
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Photino.NET;

public enum PhotinoDialogButtons { Ok, OkCancel, YesNo, YesNoCancel, RetryCancel, AbortRetryIgnore }

public enum PhotinoDialogIcon { Info, Warning, Error, Question }

public enum PhotinoDialogResult { Cancel = -1, Ok, Yes, No, Abort, Retry, Ignore }

public readonly struct Monitor
{
    public Monitor(Rectangle monitorArea, Rectangle workArea, double scale)
    {
        MonitorArea = monitorArea;
        WorkArea = workArea;
        Scale = scale;
    }

    public Rectangle MonitorArea { get; }
    public Rectangle WorkArea { get; }
    public double Scale { get; }
}

public class PhotinoWindow
{
    private readonly List<EventHandler> windowCreated = new();
    private readonly List<EventHandler> maximized = new();
    private readonly List<EventHandler> restored = new();

    internal Action? CloseRequested;

    public int LogVerbosity { get; set; } = 2;
    public string Title { get; private set; } = "Photino";
    public int Width { get; private set; }
    public int Height { get; private set; }
    public bool Maximized { get; private set; }
    public bool UseOsDefaultSize { get; private set; } = true;
    public bool GrantBrowserPermissions { get; private set; }
    public bool DevToolsEnabled { get; private set; }
    public bool ContextMenuEnabled { get; private set; } = true;

    public Monitor MainMonitor
        => throw new InvalidOperationException("Photino stand-in: there is no native window, so no monitor to measure.");

    public PhotinoWindow SetTitle(string title) { Title = title; return this; }

    public PhotinoWindow SetSize(int width, int height)
    {
        Width = width;
        Height = height;
        UseOsDefaultSize = false;
        return this;
    }

    public PhotinoWindow SetUseOsDefaultSize(bool useOsDefaultSize) { UseOsDefaultSize = useOsDefaultSize; return this; }
    public PhotinoWindow SetGrantBrowserPermissions(bool grant) { GrantBrowserPermissions = grant; return this; }
    public PhotinoWindow SetDevToolsEnabled(bool enabled) { DevToolsEnabled = enabled; return this; }
    public PhotinoWindow SetContextMenuEnabled(bool enabled) { ContextMenuEnabled = enabled; return this; }

    /// <summary>No window to move: returns the window unchanged.</summary>
    public PhotinoWindow Center() => this;

    /// <summary>Raises the maximized or restored handlers when the state changes, as the native window does.</summary>
    public PhotinoWindow SetMaximized(bool maximized)
    {
        if (Maximized == maximized)
            return this;
        Maximized = maximized;
        raise(maximized ? this.maximized : restored);
        return this;
    }

    public PhotinoWindow RegisterWindowCreatedHandler(EventHandler handler) { windowCreated.Add(handler); return this; }
    public PhotinoWindow RegisterMaximizedHandler(EventHandler handler) { maximized.Add(handler); return this; }
    public PhotinoWindow RegisterRestoredHandler(EventHandler handler) { restored.Add(handler); return this; }

    internal void OnWindowCreated() => raise(windowCreated);

    private void raise(List<EventHandler> handlers)
    {
        foreach (var handler in handlers.ToArray())
            handler(this, EventArgs.Empty);
    }

    /// <summary>Stops the host, so Run() returns as when the native window closes.</summary>
    public void Close() => CloseRequested?.Invoke();

    /// <summary>Written to the console; only an Ok-only message counts as answered (Ok), others as cancelled.</summary>
    public PhotinoDialogResult ShowMessage(string title, string text, PhotinoDialogButtons buttons = PhotinoDialogButtons.Ok, PhotinoDialogIcon icon = PhotinoDialogIcon.Info)
    {
        Console.Error.WriteLine($"[{icon}] {title}: {text}");
        return buttons == PhotinoDialogButtons.Ok ? PhotinoDialogResult.Ok : PhotinoDialogResult.Cancel;
    }

    public string[]? ShowOpenFile(string title = "Choose file", string? defaultPath = null, bool multiSelect = false, (string Name, string[] Extensions)[]? filters = null)
    {
        var files = fromEnvironment("PHOTINO_OPEN_FILE", title);
        if (files == null)
            return null;
        return multiSelect ? files : files.Take(1).ToArray();
    }

    public string[]? ShowOpenFolder(string title = "Select folder", string? defaultPath = null, bool multiSelect = false)
    {
        var folders = fromEnvironment("PHOTINO_OPEN_FOLDER", title);
        if (folders == null)
            return null;
        return multiSelect ? folders : folders.Take(1).ToArray();
    }

    public string? ShowSaveFile(string title = "Save file", string? defaultPath = null, (string Name, string[] Extensions)[]? filters = null)
        => fromEnvironment("PHOTINO_SAVE_FILE", title)?.FirstOrDefault();

    private static string[]? fromEnvironment(string variable, string title)
    {
        var value = Environment.GetEnvironmentVariable(variable);
        var paths = value?.Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (paths == null || paths.Length == 0)
        {
            Console.Error.WriteLine($"Photino stand-in: dialog \"{title}\" cancelled ({variable} is not set).");
            return null;
        }
        Console.Error.WriteLine($"Photino stand-in: dialog \"{title}\" answered from {variable}.");
        return paths;
    }
}
