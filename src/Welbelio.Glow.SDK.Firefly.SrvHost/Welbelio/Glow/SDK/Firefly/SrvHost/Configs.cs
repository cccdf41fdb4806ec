/*
 * Holds startup settings carried as a MessagePack map under the strings in the Key attributes. The
 * resolver's formatter writes and matches exactly these strings and types, so any added property,
 * changed Key or changed type must be reflected there as well.
 */
using MessagePack;
using MessagePack.Formatters;

namespace Welbelio.Glow.SDK.Firefly.SrvHost;

[MessagePackObject(keyAsPropertyName: false)]
[HideApiDocumentation]
public sealed class Configs
{
	[Key("ParentPID")] public int ParentPID { get; set; }
	[Key("EntityId")] public string? EntityId { get; set; }
	[Key("EntityAuthKeyId")] public string? EntityAuthKeyId { get; set; }
	[Key("EntityAuthSignature")] public string? EntityAuthSignature { get; set; }
	[Key("ServerPublicKey")] public string? ServerPublicKey { get; set; }
	[Key("ServerPublicKeySalt")] public string? ServerPublicKeySalt { get; set; }
	[Key("KaleidoscopeConnectionString")] public string? KaleidoscopeConnectionString { get; set; }
	[Key("ServiceAssemblyDirectory")] public string? ServiceAssemblyDirectory { get; set; }
	[Key("ServicePersistentDataDir")] public string? ServicePersistentDataDir { get; set; }
	[Key("IsP2PEnabled")] public bool? IsP2PEnabled { get; set; }
	[Key("IsSelfContained")] public bool IsSelfContained { get; set; }
	[Key("SyncFiles")] public bool SyncFiles { get; set; }
	[Key("Hologram")] public byte[]? Hologram { get; set; }
	/// <summary>
	/// The wire keys below are dotted names that differ from the property names. Renaming one of
	/// these properties leaves the wire format unchanged, but changing a Key string does change it.
	/// </summary>
	[Key("mali.cpu.threshold")]
	public float? MaLi_AnomalyDetector_CPU_Threshold { get; set; }
	[Key("mali.cpu.sensitivity")]
	public float? MaLi_AnomalyDetector_CPU_Sensitivity { get; set; }
	[Key("mali.mem.threshold")]
	public float? MaLi_AnomalyDetector_Memory_Threshold { get; set; }
	[Key("mali.mem.sensitivity")]
	public float? MaLi_AnomalyDetector_Memory_Sensitivity { get; set; }
}
