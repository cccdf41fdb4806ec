/*
 * Writes colored console lines prefixed with a service name, and finds, starts and detects a
 * separate agent process. TryHideWindow hides the console on Windows only after the agent is seen
 * running. It stores the window handle and a hidden flag, which TryShowWindow reads, so showing
 * does nothing unless a hide succeeded first. LaunchReactorAgent tries the agent beside a running
 * host process, then fixed install directories, then a path read from a config file, and stops at
 * the first launch that succeeds. Marker files in the app-data directory switch hiding and
 * launching, and nearly every step swallows exceptions.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.NET.StringTools;
using Welbelio;
using Welbelio.Tools;

namespace Welbelio.Glow.Reactor.Debugger
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static class Helpers
    {
        /// <summary>
        /// Guards every console write so that one call's color change, line and reset are not
        /// interleaved with another thread's output.
        /// </summary>
        private static object console_locker = new();
        /// <summary>
        /// Console window handle captured by TryHideWindow; TryShowWindow reuses it instead of
        /// querying again.
        /// </summary>
        private static nint ConsoleWindowPtr = nint.Zero;
        /// <summary>
        /// Set only after a successful hide and cleared only after a successful show, so
        /// TryShowWindow acts only when something was hidden.
        /// </summary>
        private static bool windowHidden = false;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string WeakInternSafe(string str)
        {
            // Null and empty strings are returned as they are instead of being passed to the
            // interning call.
            return string.IsNullOrEmpty(str) ? str : Strings.WeakIntern(str);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string WeakInternSafe(Span<char> str)
        {
            // The span overloads have no empty check and pass straight through.
            return Strings.WeakIntern(str);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string WeakInternSafe(ReadOnlySpan<char> str)
        {
            return Strings.WeakIntern(str);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void WriteServiceFormattedOutput(string serviceName, string line, ConsoleColor? color = null, bool addLineMargins = false, int margin = 0)
        {
            // A null line prints nothing, not even the service prefix.
            if (line == null) return;

            lock (console_locker)
            {
                bool requireReset = false;
                // An explicit color wins. Otherwise warning words are checked before error words,
                // so a line containing both "warning " and "error " turns yellow. Each keyword
                // needs a trailing space, so "error:" alone leaves the default color.
                if (color != null)
                {
                    Console.ForegroundColor = color.Value;
                    requireReset = true;
                }
                else if (line.Contains("warn ", StringComparison.OrdinalIgnoreCase) || line.Contains("warning ", StringComparison.OrdinalIgnoreCase))
                {
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    requireReset = true;
                }
                else if (line.Contains("err ", StringComparison.OrdinalIgnoreCase) || line.Contains("error ", StringComparison.OrdinalIgnoreCase))
                {
                    Console.ForegroundColor = ConsoleColor.Red;
                    requireReset = true;
                }

                // margin becomes the alignment width of the service name. With margin 10 and
                // service "db" the format is "{0,10} > {1}", printing eight spaces, "db > " and
                // the line. A negative margin left-aligns. Margin mode adds a blank line before
                // and after the entry.
                if (addLineMargins) Console.WriteLine(Environment.NewLine + "{0," + margin.ToString() + "} > {1}" + Environment.NewLine, serviceName, line);
                else Console.WriteLine("{0," + margin.ToString() + "} > {1}", serviceName, line);

                // Resets only when this call changed the color, so a color set elsewhere survives
                // plain lines.
                if (requireReset) Console.ResetColor();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void TryHideWindow()
        {
            try
            {
                // Hiding needs Windows, the hide marker file and no suppress marker, so
                // suppressing the agent always keeps the console visible.
                if (EnvironmentEx.IsRunningOnWindows && CheckConfigFileExists("reactor-debugger-hide-window.txt") && !CheckConfigFileExists("reactor-debugger-suppress-agent.txt"))
                {
                    bool agentRunning = false;
                    // wait up to 1.5 sec for the agent to be up and running
                    for (int i = 0; i < 15; i++)
                    {
                        if (IsAgentRunning())
                        {
                            agentRunning = true;
                            break;
                        }

                        System.Threading.Thread.Sleep(100);
                    }

                    // If the agent never appears, the window stays visible and windowHidden stays
                    // false.
                    if (agentRunning)
                    {
                        try
                        {
                            ConsoleWindowPtr = WindowsNativeConsole.GetConsoleWindow();
                            WindowsNativeConsole.ShowWindow(
                                ConsoleWindowPtr,
                                WindowsNativeConsole.SW_HIDE
                            );

                            windowHidden = true;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void TryShowWindow()
        {
            if (windowHidden)
            {
                try
                {
                    // Uses the handle stored at hide time. If this throws, windowHidden stays
                    // true, so a later call tries again.
                    WindowsNativeConsole.ShowWindow(
                        ConsoleWindowPtr,
                        WindowsNativeConsole.SW_SHOW
                    );

                    windowHidden = false;
                }
                catch
                {
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool CheckConfigFileExists(string filename)
        {
            try
            {
                // Marker files are resolved against Registry.AppDataPath. Any error while building
                // the path or checking it counts as absent.
                return File.Exists(Path.Combine(Registry.AppDataPath, filename));
            }
            catch
            {
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetConfigFileValue(string filename)
        {
            try
            {
                string ext_filename = Path.Combine(Registry.AppDataPath, filename);
                // Returns the whole text untrimmed. A missing file or a read error gives null,
                // which callers must handle.
                if (File.Exists(ext_filename)) return File.ReadAllText(ext_filename);
                else return null;
            }
            catch
            {
                return null;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool IsAgentRunning()
        {
            try
            {
                // Tries several name variants in order: a lowercase form, forms with an .exe
                // suffix, and the Systray variant. A match on any of them counts as running.
                Process p = Process.GetProcessesByName("Welbelio.Glow.Reactor.Agent").FirstOrDefault() ??
                            Process.GetProcessesByName("welbelio.glow.reactor.agent").FirstOrDefault() ??
                            Process.GetProcessesByName("Welbelio.Glow.Reactor.Agent.exe").FirstOrDefault() ??
                            Process.GetProcessesByName("Welbelio.Glow.Reactor.Agent.Systray").FirstOrDefault() ??
                            Process.GetProcessesByName("Welbelio.Glow.Reactor.Agent.Systray.exe").FirstOrDefault();

                return p != null;
            }
            catch
            {
                return false;
            }
        }

        internal static bool LaunchAgent(string agentPath)
        {
            try
            {
                if (File.Exists(agentPath))
                {
                    // Starts the file only when the companion .dll has the expected public key
                    // token. That path is built by passing agentPath through RemoveLast with
                    // ".exe", then appending ".dll".
                    if (VFTools.GetAssemblyPublicKeyToken(Extensions.RemoveLast(agentPath, ".exe", false) + ".dll") == "1D4B9525AB72C3FA")
                    {
                        // A null Process is turned into an exception, which the catch below maps
                        // to false.
                        if (Process.Start(new ProcessStartInfo(agentPath) { UseShellExecute = true }) == null)
                            throw new Exception("Could not launch process");

                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch
            {
                // Any exception gives false, so the caller moves on to its next candidate path.
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static async Task LaunchReactorAgent()
        {
            try
            {
                // The suppress marker disables launching entirely, matching its effect on window
                // hiding.
                if (CheckConfigFileExists("reactor-debugger-suppress-agent.txt")) return;

                if (IsAgentRunning()) return;

                try
                {
                    Process reactorProcess = Process.GetProcessesByName("Welbelio.Glow.Reactor").FirstOrDefault() ??
                                Process.GetProcessesByName("Welbelio.Glow.Reactor.exe").FirstOrDefault() ??
                                Process.GetProcessesByName("Welbelio.Glow.Reactor.WinService").FirstOrDefault() ??
                                Process.GetProcessesByName("Welbelio.Glow.Reactor.WinService.exe").FirstOrDefault();

                    // Reading MainModule can throw for a process the caller cannot inspect; the
                    // catch below then falls through to the fixed install paths.
                    string? reactorPath = reactorProcess?.MainModule?.FileName;

                    if (!string.IsNullOrEmpty(reactorPath))
                    {
                        string reactorFileName = Path.GetFileName(reactorPath);

                        // Only these two host file names are accepted as a location clue. Any
                        // other name skips straight to the fixed paths.
                        if (reactorFileName == "Welbelio.Glow.Reactor.exe" ||
                            reactorFileName == "Welbelio.Glow.Reactor.WinService.exe")
                        {
                            string? reactorDir = Path.GetDirectoryName(reactorPath);
                            string agentPath = Path.Combine(reactorDir, "Welbelio.Glow.Reactor.Agent.exe");

                            if (LaunchAgent(agentPath)) return;
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    if (EnvironmentEx.IsRunningOnWindows)
                    {
                        string env_agentPath1 = @"C:\Program Files\Welbelio\Glow\Blaze\Welbelio.Glow.Reactor.Agent.exe"; // Windows / Program Files
                        string env_agentPath2 = @"C:\Program Files (x86)\Welbelio\Glow\Blaze\Welbelio.Glow.Reactor.Agent.exe"; // Windows / Program Files (x86)

                        // LaunchAgent returns false for a missing file, so the candidates are
                        // tried in order until one starts.
                        if (LaunchAgent(env_agentPath1)) return;

                        if (LaunchAgent(env_agentPath2)) return;
                    }
                    else
                    {
                        // An .exe name and an extensionless name are tried in each of two
                        // directories, four candidates in all.
                        string env_agentPath1 = "/usr/lib/welbelio/glow/blaze/Welbelio.Glow.Reactor.Agent.exe";
                        string env_agentPath2 = "/usr/lib/welbelio/glow/blaze/Welbelio.Glow.Reactor.Agent";
                        if (LaunchAgent(env_agentPath1)) return;

                        if (LaunchAgent(env_agentPath2)) return;

                        string env_agentPath3 = "/usr/lib/welbelio/glow/reactor/Welbelio.Glow.Reactor.Agent.exe";
                        string env_agentPath4 = "/usr/lib/welbelio/glow/reactor/Welbelio.Glow.Reactor.Agent";
                        if (LaunchAgent(env_agentPath3)) return;

                        if (LaunchAgent(env_agentPath4)) return;
                    }
                }
                catch
                {
                }

                // if the agent is not running, try to launch it
                // check if there is some clue in the config directory
                if (CheckConfigFileExists("reactor-agent-path.txt"))
                {
                    // The file's contents are trimmed of surrounding whitespace before use. A null
                    // from an unreadable file reaches LaunchAgent, where File.Exists(null) returns
                    // false.
                    if (LaunchAgent(GetConfigFileValue("reactor-agent-path.txt")?.Trim())) return;
                }
            }
            catch
            {
            }
        }
    }
}
