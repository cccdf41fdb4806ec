namespace Welbelio.Glow.SDK;

/// <summary>
/// Assembly attribute carrying the SDK compatibility level (written for its callers: Firefly reads it from the
/// SDK assembly, the hologram compiler from the SDK a service references, by name, first constructor argument).
/// Holograms built against another level are not deployed; 0 on either side skips that check.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
public sealed class SDK_Compatibility : Attribute
{
	public uint Version { get; }

	public SDK_Compatibility(uint Version)
	{
		this.Version = Version;
	}
}
