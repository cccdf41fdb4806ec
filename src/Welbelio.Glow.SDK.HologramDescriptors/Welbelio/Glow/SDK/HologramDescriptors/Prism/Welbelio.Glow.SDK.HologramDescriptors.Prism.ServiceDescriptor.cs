/*
 * Describes how Prism serves one service, as a string-keyed MessagePack map. It holds behavior
 * flags, routing rules and tags, files, REST routes and modules. It also holds CORS schemes and
 * rate-limit policies, each with a named default, plus static-file content types, a not-found
 * fallback and logging filters. The CORS, rate-limit and logging settings are nested types
 * serialized as their own maps.
 */
using MessagePack;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism
{
    [MessagePackObject(false)]
    public sealed class ServiceDescriptor
    {
        [Flags]
        public enum eFlags
        {
            NONE = 0,
            IsReactorDebugger  = 1 << 0,
            IsRemoteDebugger   = 1 << 1,
            /// <summary>
            /// A composite of both debugger bits (value 3). HasFlag(IsDebugger) needs both bits
            /// set, while (Flags &amp; IsDebugger) != 0 is true when either is set.
            /// </summary>
            IsDebugger         = IsReactorDebugger | IsRemoteDebugger,
            IsAsp              = 1 << 2,
            IsStaticFiles      = 1 << 3,
            IsBlazorWebAssembly= 1 << 4,
            IsOverlappingUpgrade=1 << 5,
            IsSelfHosted       = 1 << 6,
            IgnoreDeploymentVersion = 1 << 7
        }

        /// <summary>
        /// Written under the key eFlags as the integer value, so existing bits must keep their
        /// positions.
        /// </summary>
        [Key("eFlags")]
        public eFlags Flags { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("Name")]
        public string? Name { get; set; }

        [Key("DynamicRoutingRules")]
        public List<string>? DynamicRoutingRules { get; set; } 
        
        /// <summary>
        /// Maps tag names to unsigned 32-bit values.
        /// </summary>
        [Key("ServiceTags")]
        public Dictionary<string, uint>? ServiceTags { get; set; }

        [Key("Files")]
        public List<FileInfo>? Files { get; set; }

        [Key("RestRoutes")]
        public List<RestRoute>? RestRoutes { get; set; }

        [Key("Modules")]
        public List<ModuleDescriptor>? Modules { get; set; }

        [Key("ReactorAssemblyDirectory")]
        public string? ReactorAssemblyDirectory { get; set; }
        
        /// <summary>
        /// Holds CORS schemes by name. CORS_DefaultScheme holds a name, not a descriptor, and
        /// nothing here checks that the name exists among the keys.
        /// </summary>
        [Key("CORS_Schemes")]
        public Dictionary<string, CORS_Descriptor>? CORS_Schemes { get; set; }
        
        [Key("CORS_DefaultScheme")]
        public string? CORS_DefaultScheme { get; set; }

        /// <summary>
        /// Same pattern as CORS: policies are kept by name, and RateLimit_DefaultPolicy and
        /// StaticFiles_RateLimit_DefaultPolicy hold names rather than descriptors.
        /// </summary>
        [Key("RateLimit_Policies")]
        public Dictionary<string, RateLimit_Descriptor>? RateLimit_Policies { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("RateLimit_DefaultPolicy")]
        public string? RateLimit_DefaultPolicy { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("StaticFiles_RateLimit_DefaultPolicy")]
        public string? StaticFiles_RateLimit_DefaultPolicy { get; set; }

        [Key("StaticFileContentTypes")]
        public Dictionary<string, string>? StaticFileContentTypes { get; set; }

        [Key("ResourceNotFoundFallbackPolicy")]
        public ResourceNotFoundFallbackPolicy? ResourceNotFoundFallbackPolicy { get; set; }

        [Key("ModuleVersionAppFeatureFlags")]
        public Dictionary<string, string>? ModuleVersionAppFeatureFlags { get; set; }

        [Key("LoggingFilters")]
        public List<LoggingFilter>? LoggingFilters { get; set; }


        #region Policies and Nested Classes

        [MessagePackObject(false)]
        public class CORS_Descriptor
        {
            [Key("Origins")]
            public string[]? Origins { get; set; }

            [Key("Methods")]
            public Methods? Methods { get; set; }

            [Key("Headers")]
            public string[]? Headers { get; set; }

            [Key("MaxAge")]
            public int? MaxAge { get; set; }

            [Key("Credentials")]
            public bool? Credentials { get; set; }

            [Key("ExposedHeaders")]
            public string[]? ExposedHeaders { get; set; }
        }

        [MessagePackObject(false)]
        public class RateLimit_Descriptor
        {
            // ===== Enums  =====
            public enum RateLimitPolicyTypes
            {
                /// <summary>
                /// Implicitly numbered 0 to 3 and serialized as integers, so inserting or
                /// reordering members changes what stored payloads mean.
                /// </summary>
                None,
                FixedWindow,
                SlidingWindow,
                Concurrency
            }

            // ===== Properties  =====

            [Key("PolicyType")]
            public RateLimitPolicyTypes PolicyType { get; set; }

            /// <summary>
            /// Window, permit, queue and segment counts are plain ints that default to 0 when their
            /// keys are absent; no range is checked here.
            /// </summary>
            [Key("Window")]
            public int Window { get; set; }

            [Key("PermitLimit")]
            public int PermitLimit { get; set; }

            [Key("QueueLimit")]
            public int QueueLimit { get; set; }

            [Key("SegmentsPerWindow")]
            public int SegmentsPerWindow { get; set; }

            [Key("Mode")]
            public RateLimitEnforcementModes Mode { get; set; }

            [Key("PartitionKeySources")]
            public RateLimitPartitionKeySources PartitionKeySources { get; set; }
        }

        /// <summary>
        /// A struct, so default(LoggingFilter) has a null Filter despite its non-nullable type, and
        /// LogLevel 0, which is Trace.
        /// </summary>
        [MessagePackObject(false)]
        public struct LoggingFilter
        {
            [Key("Filter")]
            public string Filter { get; set; }

            [Key("LogLevel")]
            public LogLevel LogLevel { get; set; }
        }
        #endregion
    }
}
