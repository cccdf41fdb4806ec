/*
 * Exposes the product name and the version taken from this assembly's informational version
 * attribute, defaulting to "0.0.0". VersionStr keeps the part left of "+" and Version parses the
 * part of that left of "-", so text that is not a valid Version fails at type initialization.
 */
using System;
using System.Reflection;

namespace Welbelio.Glow.SwaggerGenCli;


internal static class Registry
{
    public const string ProductName = "Welbelio Glow SwaggerGen Cli";

    public static readonly string AssemblyInformationalVersion = (Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
    public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+", 1)!;
    public static readonly Version Version = new Version(VersionStr.LeftOf("-", 1)!);
}
