/*
 * Holds response compression settings: nullable switches plus included and excluded MIME type
 * sets. Two write-only properties, skipped by MessagePack and System.Text.Json, fill those sets
 * from comma-separated text.
 */
using MessagePack;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism {
	[MessagePackObject]
	public class ResponseCompressionPolicy {
		[Key(nameof(Enabled))]
		public bool? Enabled { get; set; }

		[Key(nameof(EnableForHttps))]
		public bool? EnableForHttps { get; set; }

		[Key(nameof(MimeTypes))]
		public HashSet<string> MimeTypes { get; set; }

		[Key(nameof(ExcludedMimeTypes))]
		public HashSet<string> ExcludedMimeTypes { get; set; }


		[IgnoreMember]
		[JsonIgnore]
		public string SetMimeTypes {
			set {
				// Splits on commas, drops empty pieces and trims each: "text/html, text/css,"
				// gives {text/html, text/css}. A null value yields an empty set.
				MimeTypes = [.. value?.Split(',', StringSplitOptions.RemoveEmptyEntries)
					.Where(v => v != null).Select(v => v.Trim())
					?? Enumerable.Empty<string>()];
			}
		}

		[IgnoreMember]
		[JsonIgnore]
		public string SetExcludedMimeTypes {
			set {
				ExcludedMimeTypes = [.. value?.Split(',', StringSplitOptions.RemoveEmptyEntries)
					.Where(v => v != null).Select(v => v.Trim())
					?? Enumerable.Empty<string>()];
			}
		}
	}
}
