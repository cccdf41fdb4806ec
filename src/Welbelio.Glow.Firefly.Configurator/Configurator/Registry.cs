/*
 * Holds the entity type name and its lowercase form, which Program uses for paths and messages. It
 * also holds version strings taken from the assembly's informational version, which fall back to
 * 0.0.0 when the attribute is absent.
 */
using System.Reflection;

namespace Welbelio.Glow.Firefly.Configurator;

internal static class Registry
{
	public const string EntityType = "Firefly";

	public static readonly string AssemblyInformationalVersion = (Assembly.GetExecutingAssembly().GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
	public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+");
	public static readonly System.Version Version = new(VersionStr.LeftOf("-"));

	public static readonly string EntityTypeLower = EntityType.ToLowerInvariant();
}
