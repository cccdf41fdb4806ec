/*
 * Product constants plus version values read from the assembly's informational version attribute,
 * or "0.0.0" without one; Program prints VersionStr in its banner and help text.
 */
using System;
using System.Reflection;

namespace Welbelio.Glow.Hologram.Compiler
{
    internal static class Registry
    {
        public const string ProductName = "Welbelio Glow Hologram Compiler";
        public const int ProductID = 70;
        public static readonly string AssemblyInformationalVersion = (Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
        public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+", 1, 0, true);
        public static readonly Version Version = new(VersionStr.LeftOf("-", 1, 0, true));
    }
}
