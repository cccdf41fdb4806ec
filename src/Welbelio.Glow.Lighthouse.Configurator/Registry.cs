using System.Reflection;

namespace Welbelio.Glow.Lighthouse.Configurator;

internal static class Registry
{
    public const string EntityType = "Lighthouse";

    public static readonly string AssemblyInformationalVersion = (Assembly.GetExecutingAssembly().GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
    /// <summary>
    /// Build metadata after "+" is removed, e.g. "1.2.3-beta+abc" becomes "1.2.3-beta".
    /// </summary>
    public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+");

    public static readonly string EntityTypeLower = EntityType.ToLowerInvariant();
}
