namespace Welbelio.Glow.Base.GUI;

/// <summary>
/// Names this assembly, for example for the router's additional assemblies: typeof(AssemblyMarker).Assembly.
/// </summary>
public sealed class AssemblyMarker
{
}
