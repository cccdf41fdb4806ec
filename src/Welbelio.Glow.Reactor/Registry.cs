/*
 * Holds product constants, version values read from this assembly's informational-version
 * attribute, and nullable static slots for shared services.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace Welbelio.Glow.Reactor;

internal static class Registry
{
    public const string ProductSmallName = "Reactor";
    public const string ProductName = "Welbelio Glow " + ProductSmallName;
    public const Int32 ProductID = 60;
    /// <summary>
    /// Falls back to "0.0.0" when the attribute is absent or its value is null.
    /// </summary>
    public static readonly string AssemblyInformationalVersion = ((Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0");
    public static readonly String VersionStr = AssemblyInformationalVersion.LeftOf("+");
    /// <summary>
    /// The Version constructor throws during type initialization if the trimmed string isn't a
    /// valid numeric version.
    /// </summary>
    public static readonly Version Version = new(VersionStr.LeftOf("-"));
    /// <summary>
    /// These static slots start null, so readers must check them.
    /// </summary>
    public static Base.ErrorReporting? ErrorReporting;
    public static Configs? Configs;
    public static IServiceProvider? Services;
}
