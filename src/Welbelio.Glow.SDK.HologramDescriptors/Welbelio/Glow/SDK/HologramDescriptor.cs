/*
 * Holds the Hologram's serialized fields: compiler and source control details, build settings, the
 * Prism and Firefly schemas, its service list, and deployment and quantum space values, each keyed
 * by property name for MessagePack. CollectAllFileHashes walks the services, their builds and each
 * build's files to gather the distinct file hashes.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.HologramDescriptors;

namespace Welbelio.Glow.SDK;

public partial class Hologram {
	/// <summary>
	/// New instances start at 1; a value read from serialized data replaces it when the key is
	/// present.
	/// </summary>
	[Key(nameof(SchemaVersion))]
	public uint SchemaVersion { get; set; } = 1;

	[Key(nameof(Id))]
	public long Id { get; set; }

	/// <summary>
	/// StringInterningFormatter interns strings as they are read, so equal values across many
	/// holograms share one instance.
	/// </summary>
	[Key(nameof(CompilerVersion))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string CompilerVersion { get; set; }

	[Key(nameof(Flags))]
	public HologramDescriptors.HologramFlags Flags { get; set; }

	[Key(nameof(Description))]
	public string Description { get; set; }

	[Key(nameof(CompileTimestamp))]
	public DateTime CompileTimestamp { get; set; }

	[Key(nameof(Git))]
	public GitInfo Git { get; set; }

	[Key(nameof(SDK_Compatibility_Version))]
	public uint SDK_Compatibility_Version { get; set; }

	[Key(nameof(PGProjectFile))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string PGProjectFile { get; set; }

	[Key(nameof(PGProjectDir))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string PGProjectDir { get; set; }

	[Key(nameof(Build))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string Build { get; set; }

	[Key(nameof(BuildMacros))]
	public Dictionary<string, string> BuildMacros { get; set; }

	// Deployment hologram (firefly hologram) containted top level schemas /////////////////

	[Key(nameof(PrismSchema))]
	public HologramDescriptors.Prism.Schema PrismSchema { get; set; }

	[Key(nameof(FireflySchema))]
	public HologramDescriptors.Firefly.Schema FireflySchema { get; set; }

	// Deployment hologram (firefly hologram) containted top level schemas /////////////////

	[Key(nameof(Services))]
	public List<HologramServiceDescriptor> Services { get; set; }

	// Deployment dependant /////////////

	[Key(nameof(DeploymentId))]
	public long DeploymentId { get; set; }

	[Key(nameof(DeploymentVersion))]
	public ulong DeploymentVersion { get; set; }

	[Key(nameof(DeploymentTimestamp))]
	public DateTime DeploymentTimestamp { get; set; }

	[Key(nameof(QuantumSpaceId))]
	public long QuantumSpaceId { get; set; }

	[Key(nameof(QuantumSpaceName))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string QuantumSpaceName { get; set; }

	[Key(nameof(QuantumSpaceType))]
	public QuantumSpaceTypes QuantumSpaceType { get; set; }

	[Key(nameof(EnvironmentName))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string EnvironmentName { get; set; }

	[Key(nameof(QuantumSpaceDataSeed))]
	public byte[] QuantumSpaceDataSeed { get; set; }

	// Deployment dependant /////////////

	/// <summary>
	/// Collect all file hashes from all services and builds
	/// </summary>
	public HashSet<string> CollectAllFileHashes() {

		HashSet<string> allHashes = [];

		// A null Services list falls back to the empty sequence, so the result is an empty set;
		// services with no build list, null builds and null file entries are skipped.
		foreach (string? hash in Services?
			.Where(s => s.Builds != null)
			.SelectMany(s => s.Builds
				.Where(b => b != null)
				.SelectMany(b => b.Files)
				.Where(f => f != null)
				.Select(f => f.Hash)
			)
			?? Enumerable.Empty<string>()
		) {
			// Add ignores duplicates, so a hash shared by two builds appears once: builds listing
			// a,b and b,c give {a,b,c}.
			allHashes.Add(hash);
		}

		return allHashes;
	}
}
