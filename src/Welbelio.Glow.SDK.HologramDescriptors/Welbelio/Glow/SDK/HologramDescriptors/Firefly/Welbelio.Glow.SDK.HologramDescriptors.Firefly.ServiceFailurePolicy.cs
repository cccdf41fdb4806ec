using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public class ServiceFailurePolicy
    {
        public const int DefaultRestartDelay = 10; // seconds
        /// <summary>
        /// -1 means unlimited restarts; 0 and above are taken as a count.
        /// </summary>
        public const int DefaultMaxRestarts = -1; // infinite
        public const int DefaultMaxMemoryUsage = 90; // 90% of total memory
        /// <summary>
        /// A null const acts as the initializer, so MaxMemoryUsageSize starts unset and the
        /// percentage limit applies.
        /// </summary>
        public const string DefaultMaxMemoryUsageSize = null; // null means not set, so the policy will be based on MaxMemoryUsage. If set, it will overwrite MaxMemoryUsage's percentage based logic.
        /// <summary>
        /// Durations are in milliseconds, e.g. 1500 = 1.5 s, whereas RestartDelay is in seconds.
        /// </summary>
        public const int DefaultMaxMemoryDuration = 1500; // 1,5 seconds
        public const int DefaultMaxCpuUsage = 95; // 95% of total CPU
        public const int DefaultMaxCpuDuration = 1500; // 1,5 seconds

        /// <summary>
        /// Initializers apply only when a key is missing from the payload; an explicit 0 is kept as
        /// 0.
        /// </summary>
        [Key("RestartDelay")]
        public int RestartDelay { get; set; } = DefaultRestartDelay;

        [Key("MaxRestarts")]
        public int MaxRestarts { get; set; } = DefaultMaxRestarts;

        [Key("MaxMemoryUsage")]
        public int MaxMemoryUsage { get; set; } = DefaultMaxMemoryUsage;

        [Key("MaxMemoryUsageSize")]
        public string? MaxMemoryUsageSize { get; set; } = DefaultMaxMemoryUsageSize;

        [Key("MaxMemoryDuration")]
        public int MaxMemoryDuration { get; set; } = DefaultMaxMemoryDuration;

        [Key("MaxCpuUsage")]
        public int MaxCpuUsage { get; set; } = DefaultMaxCpuUsage;

        [Key("MaxCpuDuration")]
        public int MaxCpuDuration { get; set; } = DefaultMaxCpuDuration;
    }
}
