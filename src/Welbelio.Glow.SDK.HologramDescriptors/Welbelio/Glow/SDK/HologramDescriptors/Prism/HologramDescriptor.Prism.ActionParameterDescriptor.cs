/*
 * Describes one parameter of a Prism action: its name, its type name as text, the source its value
 * is bound from and a key for that source, and flags such as IsRequired, each stored under its
 * property name for MessagePack.
 */
using MessagePack;
using MessagePack.Formatters;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism {
	[MessagePackObject]
	public sealed class ActionParameterDescriptor {

		[System.Flags]
		public enum ActionParameterFlags {
			NONE = 0,
			IsRequired = 1 << 0,	// param can not be null
		}

		[Key(nameof(Name))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string Name { get; set; }

		[Key(nameof(Type))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string Type { get; set; }

		[Key(nameof(BindingSource))]
		public ModelBindingSources BindingSource { get; set; }

		[Key(nameof(BindingSourceKey))]
		[MessagePackFormatter(typeof(StringInterningFormatter))]
		public string BindingSourceKey { get; set; }

		[Key(nameof(Flags))]
		public ActionParameterFlags Flags { get; set; }
	}
}
