namespace Welbelio.Glow.Base.GUI.Desktop;

/// <summary>
/// Names this assembly, for example for the router's additional assemblies: typeof(AssemblyMarker).Assembly.
/// </summary>
public sealed class AssemblyMarker
{
}
