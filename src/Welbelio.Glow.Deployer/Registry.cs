/*
 * Reads the assembly's informational version once, falling back to "0.0.0" if the attribute is
 * absent, and derives a version string and a Version from it.
 */
using System;
using System.Reflection;

namespace Welbelio.Glow.Deployer;

internal static class Registry
{
    // Constants
    public const string ProductName = "Welbelio Glow Deployer";
    public const int ProductID = 80;
    public static readonly string AssemblyInformationalVersion = (Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
    public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+");
    /// <summary>
    /// The Version constructor throws on text that isn't a dotted numeric version, which makes the
    /// whole type fail to initialize.
    /// </summary>
    public static readonly Version Version = new Version(VersionStr.LeftOf("-"));
}
