/*
 * Describes one file in a service build by name, size, hash, flags, cache control and extra
 * headers, serialized by MessagePack under property-name keys. Clone gives a copy whose header
 * list and entries are separate objects.
 */
using MessagePack;
using MessagePack.Formatters;

namespace Welbelio.Glow.SDK.HologramDescriptors;

[MessagePackObject]
public sealed class FileInfo {

	[System.Flags]
	public enum eFlags {
		NONE = 0,
		ResponseCompression = 1 << 0,
	}

	[Key(nameof(Filename))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string Filename { get; set; }

	[Key(nameof(FileSize))]
	public long FileSize { get; set; }

	[Key(nameof(Hash))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string Hash { get; set; }

	/// <summary>
	/// Stored under the key "eFlags", the enum type's name, not the property name.
	/// </summary>
	[Key(nameof(eFlags))]
	public eFlags Flags { get; set; }

	[Key(nameof(CacheControl))]
	[MessagePackFormatter(typeof(StringInterningFormatter))]
	public string CacheControl { get; set; }

	[Key(nameof(Headers))]
	public List<HeaderKV> Headers { get; set; }

	public FileInfo Clone() {
		FileInfo clone = MemberwiseClone() as FileInfo;
		// Without this step the copy would share the header list and its entries with the
		// original.
		if (clone.Headers is not null) {
			clone.Headers = clone.Headers.Select(kv => kv.ShallowClone()).ToList();
		}
		return clone;
	}

	[MessagePackObject]
	public class HeaderKV {
		[Key(0)]
		public string Key { get; set; }

		[Key(1)]
		public string Value { get; set; }

		public HeaderKV ShallowClone() {
			return MemberwiseClone() as HeaderKV;
		}
	}
}
