/*
 * Reads the assembly's informational version once, using "0.0.0" when the attribute is absent, and
 * derives a display string and a System.Version from it; Program prints VersionStr in its banner
 * and help.
 */
using System.Reflection;

namespace Welbelio.Glow.Reactor.Configurator;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
static class Registry
{
    public static readonly string AssemblyInformationalVersion =
        (Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";

    public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+");

    public static readonly System.Version Version = new(VersionStr.LeftOf("-"));
}
