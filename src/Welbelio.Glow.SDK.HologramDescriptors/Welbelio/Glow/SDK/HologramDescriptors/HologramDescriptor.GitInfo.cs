/*
 * Records source control details (repository name, origin, branch and commit id), stored on
 * Hologram.Git and keyed by property name; each string goes through StringInterningFormatter, so
 * equal values read from data share one instance.
 */
using MessagePack;
using MessagePack.Formatters;
using System.Diagnostics.CodeAnalysis;

namespace Welbelio.Glow.SDK.HologramDescriptors;


[MessagePackObject]
public sealed class GitInfo {
	[Key(nameof(RepositoryName))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string RepositoryName { get; set; }

	[Key(nameof(Origin))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string Origin { get; set; }

	[Key(nameof(Branch))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string Branch { get; set; }

	[Key(nameof(CommitId))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string CommitId { get; set; }
}
