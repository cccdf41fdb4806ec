/*
 * Describes the header of a packed hologram: a magic number and format version, payload and
 * unpacked sizes, flag bits, deployment identity, and a map from a string key to each embedded
 * file's offset and sizes. Properties are keyed by name for MessagePack, while the nested file
 * info uses integer keys.
 */
using MessagePack;

namespace Welbelio.Glow.SDK;

public partial class Hologram {
	[MessagePackObject]
	public sealed class PackedHologramHeader {
		public const ulong MagicNumber = 281484896186143UL;
		public const int CurrentPackedFormatVersion = 1;

		[MessagePackObject]
		public struct EmbeddedFileInfo {
			[Key(0)] public long Offset;
			[Key(1)] public long Size;
			[Key(2)] public long OriginalSize;
		}

		[System.Flags]
		public enum HeaderFlags {
			None = 0,
			Compressed = 1 << 0,
			Encrypted = 1 << 1,
			SelfContained = 1 << 2,
		}

		[Key(nameof(PackedFormatVersion))]
		public int PackedFormatVersion { get; set; }

		/// <summary>
		/// Held as int, so a payload is limited to int.MaxValue bytes.
		/// </summary>
		[Key(nameof(PayloadSize))]
		public int PayloadSize { get; set; }

		[Key(nameof(HologramSizeUnPacked))]
		public int HologramSizeUnPacked { get; set; }

		[Key(nameof(Flags))]
		public HeaderFlags Flags { get; set; }

		[Key(nameof(DeploymentId))]
		public long DeploymentId { get; set; }

		[Key(nameof(DeploymentVersion))]
		public ulong DeploymentVersion { get; set; }

		[Key(nameof(EmbeddedFiles))]
		public Dictionary<string, EmbeddedFileInfo> EmbeddedFiles { get; set; }
	}

}
