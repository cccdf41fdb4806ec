/*
 * Defines a response with a status code, an optional default quantum space, the Lighthouse
 * version, process-level anomaly detector settings, named credentials and a list of quantum
 * spaces. Each QuantumSpaceInfo gathers one space's state flags, RSA key bytes, maintenance and
 * inspect settings, and per-metric anomaly thresholds and sensitivities. It also holds PII logging
 * modes, log level, domains, HTTP policies and per-service enabled switches. Members use their
 * property names as MessagePack keys, so renaming a property changes the key it is read and
 * written under.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.API.Internal.Annotations;
using Welbelio.Glow.API.Internal.Credentials;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail;

/// <summary>
/// Only ClientSDK is set here, unlike the sibling messages that also set ServerSDK to None.
/// </summary>
[Shiny(ClientSDK = ClientSDK.None)]
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
    [Key(nameof(StatusCode))] public HttpStatusCode StatusCode { get; set; }
    /// <summary>
    /// Nullable, so a response can leave out a default quantum space.
    /// </summary>
    [Key(nameof(DefaultQuantumSpace))] public long? DefaultQuantumSpace { get; set; }

    [Offline, Key(nameof(LighthouseVersion))] [MessagePackFormatter(typeof(StringInterningFormatter))]
    public string? LighthouseVersion { get; set; }

    [Offline, Key(nameof(MaLi_AnomalyDetector_CPU_Threshold))]
    public float? MaLi_AnomalyDetector_CPU_Threshold { get; set; }

    [Offline, Key(nameof(MaLi_AnomalyDetector_CPU_Sensitivity))]
    public float? MaLi_AnomalyDetector_CPU_Sensitivity { get; set; }

    [Offline, Key(nameof(MaLi_AnomalyDetector_Memory_Threshold))]
    public float? MaLi_AnomalyDetector_Memory_Threshold { get; set; }

    [Offline, Key(nameof(MaLi_AnomalyDetector_Memory_Sensitivity))]
    public float? MaLi_AnomalyDetector_Memory_Sensitivity { get; set; }

    /// <summary>
    /// Credentials may be null. QuantumSpaces has no initializer, so it also starts null on a new
    /// instance.
    /// </summary>
    [Key(nameof(Credentials))] public List<CredentialInfo>? Credentials { get; set; }

    [Key(nameof(QuantumSpaces))] public List<QuantumSpaceInfo> QuantumSpaces { get; set; }


    [EditorBrowsable(EditorBrowsableState.Never)]
    [MessagePackObject]
    public sealed class CredentialInfo
    {
        [Key(nameof(Name))] [MessagePackFormatter(typeof(StringInterningFormatter))]
        public string? Name { get; set; }

        [Key(nameof(Descriptor))] public CredentialDescriptor? Descriptor { get; set; }
    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    [MessagePackObject]
    public sealed class QuantumSpaceInfo
    {
        [Key(nameof(Id))] public long Id { get; set; }

        [Key(nameof(Name))] [MessagePackFormatter(typeof(StringInterningFormatter))]
        public string? Name { get; set; }

        [Key(nameof(IsEnabled))] public bool IsEnabled { get; set; }

        [Key(nameof(IsVirtual))] public bool IsVirtual { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Flags]
        public enum qFlags : byte
        {
            None = 0,
            IsEnabled = 1,
            IsVirtual = 1 << 1,
            HasOverlappingServices = 1 << 2,
            NewHologramAvailable = 1 << 3,
            IsEntitySuspended = 1 << 4,
            /// <summary>A changed deployment must be rebuilt from its hologram (Prism waits before reloading it).</summary>
            ForceHologramRegeneration = 1 << 5
        }

        /// <summary>
        /// IsEnabled and IsVirtual exist both as bool members and as qFlags bits under separate
        /// keys. Nothing in this class links them, so the two are set independently.
        /// </summary>
        [Key(nameof(Flags))] public qFlags Flags { get; set; }

        /// <summary>
        /// Key material travels as raw byte arrays, and either one is null when not sent.
        /// </summary>
        [Key(nameof(RSA_PublicKey))] public byte[]? RSA_PublicKey { get; set; }

        [Key(nameof(RSA_PrivateKey))] public byte[]? RSA_PrivateKey { get; set; }

        [Key(nameof(IsInMaintenance))] public bool IsInMaintenance { get; set; }

        [Key(nameof(IsInInspect))] public bool IsInInspect { get; set; }

        [Key(nameof(Inspect_UrlFilter))] public string? Inspect_UrlFilter { get; set; }

        /// <summary>
        /// The anomaly detector members come in Threshold and Sensitivity pairs for request count,
        /// request duration and the status code buckets 000, 2xx, 4xx and 5xx. All of them are
        /// nullable floats marked Offline.
        /// </summary>
        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_RequestCount_Threshold))]
        public float? MaLi_AnomalyDetector_RequestCount_Threshold { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_RequestCount_Sensitivity))]
        public float? MaLi_AnomalyDetector_RequestCount_Sensitivity { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_RequestDuration_Threshold))]
        public float? MaLi_AnomalyDetector_RequestDuration_Threshold { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_RequestDuration_Sensitivity))]
        public float? MaLi_AnomalyDetector_RequestDuration_Sensitivity { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold))]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity))]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold))]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity))]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold))]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity))]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold))]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold { get; set; }

        [Offline]
        [Key(nameof(MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity))]
        public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity { get; set; }

        /// <summary>
        /// One PIIHandlingModes value for each kind of personal data named here: IP, email,
        /// telephone and credit card.
        /// </summary>
        [Key(nameof(LoggingHandlingMode_IP))] public PIIHandlingModes LoggingHandlingMode_IP { get; set; }

        [Key(nameof(LoggingHandlingMode_Email))]
        public PIIHandlingModes LoggingHandlingMode_Email { get; set; }

        [Key(nameof(LoggingHandlingMode_Telephone))]
        public PIIHandlingModes LoggingHandlingMode_Telephone { get; set; }

        [Key(nameof(LoggingHandlingMode_CreditCard))]
        public PIIHandlingModes LoggingHandlingMode_CreditCard { get; set; }

        /// <summary>
        /// Uses the Microsoft.Extensions.Logging level enum, written out in full.
        /// </summary>
        [Key(nameof(LogLevel))] public Microsoft.Extensions.Logging.LogLevel LogLevel { get; set; }
        [Key(nameof(LoggingFlags))] public uint LoggingFlags { get; set; }
        [Key(nameof(DeploymentId))] public long DeploymentId { get; set; }
        [Key(nameof(Domains))] public Dictionary<string, DomainInfo>? Domains { get; set; }

        /// <summary>
        /// Children is tagged with minimum version 1.0.8, and the members from XFrameOptions
        /// through IPFiltering with 1.0.7. Members without MinVersion carry no such tag.
        /// </summary>
        [MinVersion(1, 0, 8)] [Key(nameof(Children))]
        public List<long>? Children { get; set; }

        [MinVersion(1, 0, 7)] [Key(nameof(XFrameOptions))] [MessagePackFormatter(typeof(StringInterningFormatter))]
        public string? XFrameOptions { get; set; }

        [MinVersion(1, 0, 7)] [Key(nameof(ExtraCORS))]
        public List<string>? ExtraCORS { get; set; }

        /// <summary>
        /// A plain int, so a limit the sender leaves unset reads as 0.
        /// </summary>
        [MinVersion(1, 0, 7)] [Key(nameof(GlobalRateLimit))]
        public int GlobalRateLimit { get; set; }

        [MinVersion(1, 0, 7)] [Key(nameof(ServerTimings))]
        public bool ServerTimings { get; set; }

        [MinVersion(1, 0, 7)] [Key(nameof(ResponseCompression))]
        public ResponseCompressionPolicy? ResponseCompression { get; set; }

        [MinVersion(1, 0, 7)] [Key(nameof(ResponseCaching))]
        public ResponseCachingPolicy? ResponseCaching { get; set; }

        /// <summary>
        /// Keyed by a long, unlike Domains and Services, which use string keys.
        /// </summary>
        [MinVersion(1, 0, 7)] [Key(nameof(IPFiltering))]
        public Dictionary<long, IPFilteringRules>? IPFiltering { get; set; }

        /// <summary>
        /// Maps a service name to its runtime info, which holds only IsEnabled.
        /// </summary>
        [Key(nameof(Services))] public Dictionary<string, ServiceRuntimeInfo>? Services { get; set; }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [MessagePackObject]
        public sealed class ServiceRuntimeInfo
        {
            [Key(nameof(IsEnabled))] public bool IsEnabled { get; set; }
        }
    }
}
