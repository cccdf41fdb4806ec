/*
 * Plain configuration model without serialization attributes: a shared Common descriptor plus one
 * per service, each holding app settings text and named member values with an IsJson flag.
 */
namespace Welbelio.Glow.SDK.HologramDescriptors;

public class ConfigMap {

	public List<ConfigurationDescriptor> Services { get; set; }

	public ConfigurationDescriptor Common { get; set; }

	public class ConfigurationDescriptor {
		public string Name { get; set; }

		public string AppSettings { get; set; }

		public List<ConfigurationMemberDescriptor> Configurations { get; set; }

		public class ConfigurationMemberDescriptor {
			public string MemberName { get; set; }
			public string Value { get; set; }
			public bool IsJson { get; set; }
		}
	}
}
