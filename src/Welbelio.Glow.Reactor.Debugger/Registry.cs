/*
 * Holds process-wide product constants and settings, computed once at type initialization. The
 * version fields all derive from the assembly's informational version, which falls back to "0.0.0"
 * when the attribute is missing. StaticFileProvider stays null until it is assigned, and FileSync
 * answers 500 for as long as it is null.
 */
using Welbelio;
using Welbelio.Glow.Base;
using System.Reflection;
using System.ComponentModel;
using System.Threading.Channels;
using Microsoft.Extensions.FileProviders;
using Welbelio.Glow.Kaleidoscope.Client;

namespace Welbelio.Glow.Reactor.Debugger
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  static class Registry
  {
    public const string ProductSmallName = "Reactor Debugger";
    public const string ProductName = "Welbelio Glow Reactor Debugger";
    public const int ProductID = 61;

    public static readonly string AssemblyInformationalVersion = (Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
    public static readonly string       VersionStr = AssemblyInformationalVersion.LeftOf("+");
    public static readonly Version      Version    = new(VersionStr.LeftOf("-"));
    public static readonly bool         IsPreview  = VersionStr.Contains("-preview");

    public static ErrorReporting?       ErrorReporting;

    public static readonly string       AppDataPath = EnvironmentEx.PathCombineSafe(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welbelio", "Glow", "Reactor Debugger");

    public static IFileProvider?        StaticFileProvider;

    /// <summary>
    /// Only the exact lowercase value "true" counts; "True" or "1" leave this false.
    /// </summary>
    public static bool                  isRunningInContainer = Environment.GetEnvironmentVariable("DOTNET_RUNNING_IN_CONTAINER") == "true";
  }
}
