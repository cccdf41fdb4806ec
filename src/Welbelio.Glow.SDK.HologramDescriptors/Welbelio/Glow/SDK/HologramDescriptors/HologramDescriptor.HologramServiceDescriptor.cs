/*
 * Describes one service in a hologram by name, assembly file, flag bits and per-platform builds.
 * ShallowClone copies it with either no builds or a fresh list holding the same build objects.
 */
using MessagePack;
using MessagePack.Formatters;

namespace Welbelio.Glow.SDK.HologramDescriptors;

[MessagePackObject]
public sealed class HologramServiceDescriptor {
	[System.Flags]
	public enum eFlags {
		NONE = 0,
		IsStaticFileService = 1 << 0,
		IsSelfHosted = 1 << 1,
		IsPrivateService = 1 << 2,
		IsStandaloneService = 1 << 3,
		IsSingletonService = 1 << 4,
		HasMaintenanceSchedule = 1 << 5,
		HasEncryptedMetrics = 1 << 6,
	}

	/// <summary>
	/// Stored under the key "eFlags", the enum type's name, not the property name.
	/// </summary>
	[Key(nameof(eFlags))]
	public eFlags Flags { get; set; }

	[Key(nameof(Name))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string Name { get; set; }

	[Key(nameof(AssemblyFileName))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string AssemblyFileName { get; set; }

	[Key(nameof(Builds))]
	public List<ServiceBuildDescriptor> Builds { get; set; }

	public HologramServiceDescriptor ShallowClone(bool IncludeBuilds = true) {
		HologramServiceDescriptor clone = MemberwiseClone() as HologramServiceDescriptor;

		if (!IncludeBuilds) {
			clone.Builds = null;
		} else {
			// ToList gives the copy its own list, so adding or removing builds leaves the original
			// alone; a null list stays null.
			clone.Builds = clone.Builds?.ToList();
		}

		return clone;
	}
}
