/*
 * Describes one deployable service as a string-keyed MessagePack map. It carries identity and
 * assembly, modules by name, configuration and secrets, hosting and containerization choices,
 * container platform options, and failure, shutdown and upgrade policies. The nested option
 * classes and policy objects serialize as their own maps inside it. Every reference-typed member
 * is nullable, so an absent key leaves null rather than an empty value.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public sealed class ServiceDescriptor
    {
        /// <summary>
        /// Values are bit positions, so several can be set at once; for example, IsAsp |
        /// IsStaticFiles is 3.
        /// </summary>
        [Flags]
        public enum eFlags
        {
            NONE = 0,
            IsAsp = 1 << 0,
            IsStaticFiles = 1 << 1,
            IgnoreDeploymentVersion = 1 << 2,
            IsSingletonService = 1 << 4,
        }

        /// <summary>
        /// Serialized under the key eFlags as the enum's integer value, so existing bit values must
        /// not be renumbered.
        /// </summary>
        [Key("eFlags")]
        public eFlags Flags { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Name")]
        public string? Name { get; set; }

        [Key("HasDefaultModule")]
        public bool HasDefaultModule { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("AssemblyFileName")]
        public string? AssemblyFileName { get; set; }

        [Key("Modules")]
        public Dictionary<string, ModuleDescriptor>? Modules { get; set; }

        [Key("Git")]
        public GitInfo? Git { get; set; }

        [Key("ServiceGroups")]
        public List<string>? ServiceGroups { get; set; }

        [Key("AppSettings")]
        public string? AppSettings { get; set; }

        [Key("Configurations")]
        public Dictionary<string, ConfigEntry>? Configurations { get; set; }

        [Key("ConfigurationBlueprints")]
        public Dictionary<string, ConfigEntry>? ConfigurationBlueprints { get; set; }

        [Key("Secrets")]
        public Dictionary<string, string>? Secrets { get; set; }

        /// <summary>
        /// ServiceHosts is a plain enum with NONE at -1. The obsolete DotNet shares 0 with
        /// DotNet_Portable, so both names denote the same stored value.
        /// </summary>
        [Key("ServiceHost")]
        public ServiceHosts ServiceHost { get; set; }

        /// <summary>
        /// Containerize and PreferContainers occupy separate bits, so a combined value such as 3
        /// round-trips as its integer.
        /// </summary>
        [Key("Containerization")]
        public ContainerizationMethods Containerization { get; set; }

        [Key("EnvironmentVariables")]
        public Dictionary<string, string>? EnvironmentVariables { get; set; }

        [Key("ContainerOptions")]
        public ContainerOptionsDescriptor? ContainerOptions { get; set; }

        [Key("DockerOptions")]
        public DockerOptionsDescriptor? DockerOptions { get; set; }

        [Key("KubernetesOptions")]
        public KubernetesOptionsDescriptor? KubernetesOptions { get; set; }

        /// <summary>
        /// Policy objects are nullable. When present, ServiceFailurePolicy starts from its Default
        /// constants, so a key missing from the payload keeps that default; shutdown and upgrade
        /// timings stay null unless set.
        /// </summary>
        [Key("FailurePolicy")]
        public ServiceFailurePolicy? FailurePolicy { get; set; }

        [Key("ShutdownPolicy")]
        public ServiceShutdownPolicy? ShutdownPolicy { get; set; }

        [Key("UpgradePolicy")]
        public ServiceUpgradePolicy? UpgradePolicy { get; set; }

        [Key("AppFeatureFlags")]
        public Dictionary<string, AppFeatureFlagDescriptor>? AppFeatureFlags { get; set; }

        /// <summary>
        /// Raw bytes, written as a MessagePack binary value rather than an array of numbers.
        /// </summary>
        [Key("DataSeed")]
        public byte[]? DataSeed { get; set; }


        #region Policies and Nested Classes

        /// <summary>
        /// Resource limits and requests: CPU values are floats, while memory and storage are kept
        /// as text as given.
        /// </summary>
        [MessagePackObject(false)]
        public class ContainerOptionsDescriptor
        {
            [Key("Image")]
            public string? Image { get; set; }

            [Key("Limits_CPU")]
            public float? Limits_CPU { get; set; }

            [Key("Limits_Memory")]
            public string? Limits_Memory { get; set; }

            [Key("Limits_Storage")]
            public string? Limits_Storage { get; set; }

            [Key("Requests_CPU")]
            public float? Requests_CPU { get; set; }

            [Key("Requests_Memory")]
            public string? Requests_Memory { get; set; }

            [Key("Requests_Storage")]
            public string? Requests_Storage { get; set; }
        }

        [MessagePackObject(false)]
        public class DockerOptionsDescriptor
        {
            [Key("Image")]
            public string? Image { get; set; }

            [Key("Network")]
            public string? Network { get; set; }

            [Key("Ports")]
            public string? Ports { get; set; }
        }

        [MessagePackObject(false)]
        public class KubernetesOptionsDescriptor
        {
            [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
            [Key("Image")]
            public string? Image { get; set; }

            [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
            [Key("ImagePullPolicy")]
            public string? ImagePullPolicy { get; set; }

            [Key("Replicas")]
            public int? Replicas { get; set; }

            [Key("Ports")]
            public string? Ports { get; set; }
        }
        #endregion
    }
}
