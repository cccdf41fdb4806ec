/*
 * Wraps Win32 calls on the console window: finding it, showing or hiding it, and replacing its
 * icon. Both SetConsoleIcon overloads look up the target window through Program.getHandle and do
 * nothing when it is zero or the platform is not Windows NT. They send the icon once as the small
 * icon and once as the large one, and swallow every exception so that a missing or bad icon never
 * interrupts the caller.
 */
using System.Runtime.InteropServices;
using Welbelio;
using System.ComponentModel;

namespace Welbelio.Glow.Reactor.Debugger
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal static class WindowsNativeConsole
  {
    [EditorBrowsable(EditorBrowsableState.Never)]
    private enum WinMessages : uint
    {
      /// <summary>
      /// Value of the Win32 WM_SETICON message; its wParam selects the small (0) or large (1) icon.
      /// </summary>
      SETICON = 0x0080
    }

    [DllImport("kernel32.dll")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static extern IntPtr GetConsoleWindow();

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);

    // ShowWindow commands Helpers.TryHideWindow/TryShowWindow pass.
    internal const int SW_HIDE = 0;
    internal const int SW_SHOW = 5;

    [DllImport("user32.dll")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);


    
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static IntPtr? TryGetConsoleWindow()
    {
      // Off Windows this returns null without calling into kernel32; on failure the catch also
      // yields null, since default of IntPtr? is null.
      if (!EnvironmentEx.IsRunningOnWindows)
        return null;
      try
      {
        // A process without a console gets IntPtr.Zero here, not null.
        return GetConsoleWindow();
      }
      catch { return default; }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void SetConsoleIcon(string iconFilePath)
    {
#pragma warning disable CA1416 // Validate platform compatibility
        try
        {
          // A null, empty or missing path returns quietly before any icon is loaded.
          if (string.IsNullOrEmpty(iconFilePath) || !File.Exists(iconFilePath))
            return;

          if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            SetWindowIcon(new System.Drawing.Icon(iconFilePath));
        }
        catch { }
#pragma warning restore CA1416 // Validate platform compatibility
    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void SetConsoleIcon(System.Drawing.Bitmap bmp)
    {
        if (bmp == null || Environment.OSVersion.Platform != PlatformID.Win32NT)
        return;

        try
        {
        // GetHicon creates a new icon handle from the bitmap on every call.
        IntPtr iconHandle = bmp.GetHicon();
        IntPtr hWnd = Program.getHandle();

        if (hWnd != IntPtr.Zero)
        {
            SendMessage(hWnd, (int)WinMessages.SETICON, 0, iconHandle); // Small icon
            SendMessage(hWnd, (int)WinMessages.SETICON, 1, iconHandle); // Large icon
        }
        }
        catch { }
    }


    /// <param name="icon">The ico to be associated with the console form</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    private static void SetWindowIcon(System.Drawing.Icon icon)
    {
        if (icon == null || Environment.OSVersion.Platform != PlatformID.Win32NT)
        return;

        try
        {
        IntPtr hWnd = Program.getHandle();
        if (hWnd != IntPtr.Zero)
        {
            SendMessage(hWnd, (int)WinMessages.SETICON, 0, icon.Handle); // Small icon
            SendMessage(hWnd, (int)WinMessages.SETICON, 1, icon.Handle); // Large icon
        }
        }
        catch { }
    }
  }
}
