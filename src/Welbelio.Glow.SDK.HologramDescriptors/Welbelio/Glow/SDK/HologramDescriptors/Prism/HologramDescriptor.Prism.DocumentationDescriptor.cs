/*
 * Points an action's documentation at source: a summary plus two file path and line number pairs,
 * one labelled Api and one Body; the paths and summary are interned strings.
 */
using MessagePack;
using MessagePack.Formatters;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism {
	[MessagePackObject]
	public sealed class DocumentationDescriptor {
		[Key(nameof(Summary))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string Summary { get; set; }

		[Key(nameof(Api_FilePath))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string Api_FilePath { get; set; }

		[Key(nameof(Api_LineNumber))]
		public int Api_LineNumber { get; set; }

		[Key(nameof(Body_FilePath))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string Body_FilePath { get; set; }

		[Key(nameof(Body_LineNumber))]
		public int Body_LineNumber { get; set; }
	}
}
