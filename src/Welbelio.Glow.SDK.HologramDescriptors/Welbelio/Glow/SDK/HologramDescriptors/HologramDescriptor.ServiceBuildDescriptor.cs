/*
 * Pairs a target build value with the files produced for it and two assembly root paths, one
 * marked relative; Hologram.CollectAllFileHashes reads the hashes of these files.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.SDK.HologramDescriptors;

[MessagePackObject]
public sealed class ServiceBuildDescriptor {
	[Key(nameof(Build))]
	public ServiceBuilds Build { get; set; }

	[Key(nameof(Files))]
	public List<FileInfo> Files { get; set; }

	[Key(nameof(AssemblyRootPath))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string AssemblyRootPath { get; set; }

	[Key(nameof(RelativeAssemblyRootPath))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string RelativeAssemblyRootPath { get; set; }
}
