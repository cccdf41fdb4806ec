/*
 * Carries the settings of one quantum space as a MessagePack message. These cover anomaly detector
 * thresholds and sensitivities, PII handling modes for logs, per-component log levels and flags,
 * and domains with their certificates. They also cover IP filter rules, frame and CORS header
 * values, a rate limit, and response compression and caching policies. DomainInfo,
 * IPFilteringRules and IPFilteringRule are nested in the message and serialized with it under
 * their own string keys. Every member of the announcement is required, so an object initializer
 * must set all of them; in DomainInfo only StrictTransportSecurity and DefaultService are
 * required.
 */
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.API.Internal.Kaleidoscope;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using System.Collections.Generic;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class QuantumSpaceUpdateAnnouncement : FiberMsg
{
	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
	/// <summary>
	/// Threshold and sensitivity come in pairs for each signal: request count, request duration,
	/// and status code classes 000, 2xx, 4xx and 5xx. Each value is nullable, and required makes
	/// the sender state even a null.
	/// </summary>
	[MessagePack.Key("MaLi_AnomalyDetector_RequestCount_Threshold")]
	public required float? MaLi_AnomalyDetector_RequestCount_Threshold { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_RequestCount_Sensitivity")]
	public required float? MaLi_AnomalyDetector_RequestCount_Sensitivity { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_RequestDuration_Threshold")]
	public required float? MaLi_AnomalyDetector_RequestDuration_Threshold { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_RequestDuration_Sensitivity")]
	public required float? MaLi_AnomalyDetector_RequestDuration_Sensitivity { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold")]
	public required float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity")]
	public required float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold")]
	public required float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity")]
	public required float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold")]
	public required float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity")]
	public required float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold")]
	public required float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold { get; set; }
	[MessagePack.Key("MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity")]
	public required float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity { get; set; }
	/// <summary>
	/// One PII handling mode for each kind of data in logs: IP, email, telephone and credit card.
	/// </summary>
	[MessagePack.Key("LoggingHandlingMode_IP")]
	public required PIIHandlingModes LoggingHandlingMode_IP { get; set; }
	[MessagePack.Key("LoggingHandlingMode_Email")]
	public required PIIHandlingModes LoggingHandlingMode_Email { get; set; }
	[MessagePack.Key("LoggingHandlingMode_Telephone")]
	public required PIIHandlingModes LoggingHandlingMode_Telephone { get; set; }
	[MessagePack.Key("LoggingHandlingMode_CreditCard")]
	public required PIIHandlingModes LoggingHandlingMode_CreditCard { get; set; }
	/// <summary>
	/// A separate LogLevel for each of the four components, so one can be made more verbose without
	/// the others.
	/// </summary>
	[MessagePack.Key("LogLevel_Prism")]
	public required LogLevel LogLevel_Prism { get; set; }
	[MessagePack.Key("LogLevel_Kaleidoscope")]
	public required LogLevel LogLevel_Kaleidoscope { get; set; }
	[MessagePack.Key("LogLevel_Firefly")]
	public required LogLevel LogLevel_Firefly { get; set; }
	[MessagePack.Key("LogLevel_Lighthouse")]
	public required LogLevel LogLevel_Lighthouse { get; set; }
	/// <summary>
	/// Each component has its own LoggingFlags type; the namespace prefix picks which one is meant.
	/// </summary>
	[MessagePack.Key("LoggingFlags_Prism")]
	public required Prism.LoggingFlags LoggingFlags_Prism { get; set; }
	[MessagePack.Key("LoggingFlags_Kaleidoscope")]
	public required Kaleidoscope.LoggingFlags LoggingFlags_Kaleidoscope { get; set; }
	[MessagePack.Key("LoggingFlags_Firefly")]
	public required Firefly.LoggingFlags LoggingFlags_Firefly { get; set; }
	/// <summary>
	/// This unqualified LoggingFlags is looked up in the enclosing namespaces before the using
	/// directives are consulted.
	/// </summary>
	[MessagePack.Key("LoggingFlags_Lighthouse")]
	public required LoggingFlags LoggingFlags_Lighthouse { get; set; }
	/// <summary>
	/// Domain entries keyed by string; the dictionary allows one DomainInfo per key.
	/// </summary>
	[MessagePack.Key("Domains")]
	public required Dictionary<string, DomainInfo> Domains { get; set; }
	[MessagePack.Key("IPFilters")]
	public required IPFilteringRules IPFilters { get; set; }
	[MessagePack.Key("Children")]
	public required List<long> Children { get; set; }
	[MessagePack.Key("XFrameOptions")]
	public required string? XFrameOptions { get; set; }
	[MessagePack.Key("ExtraCORS")]
	public required List<string> ExtraCORS { get; set; }
	/// <summary>
	/// A plain int with no nullable form, so a sender always supplies a number.
	/// </summary>
	[MessagePack.Key("GlobalRateLimit")]
	public required int GlobalRateLimit { get; set; }
	[MessagePack.Key("ServerTimings")]
	public required bool ServerTimings { get; set; }
	[MessagePack.Key("ResponseCompression")]
	public required ResponseCompressionPolicy ResponseCompression { get; set; }
	[MessagePack.Key("ResponseCaching")]
	public required ResponseCachingPolicy ResponseCaching { get; set; }
}

/// <summary>
/// Per-domain entry. Certificate members are not required, so when an initializer or the serialized
/// data omits them they keep their defaults: 0, the enum default, or null.
/// </summary>
[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class DomainInfo
{
	[MessagePack.Key("CertificateId")]
	public long CertificateId { get; set; }
	[MessagePack.Key("CertificateDeploymentVersion")]
	public uint CertificateDeploymentVersion { get; set; }
	[MessagePack.Key("CertificateType")]
	public CertificateTypes CertificateType { get; set; }
	[MessagePack.Key("CertificatePassword")]
	public string CertificatePassword { get; set; }
	[MessagePack.Key("CertificateFileData")]
	public byte[] CertificateFileData { get; set; }
	[MessagePack.Key("StrictTransportSecurity")]
	public required bool StrictTransportSecurity { get; set; }
	/// <summary>
	/// StringInterningFormatter interns the string on deserialization, so a service name repeated
	/// across many domains shares one instance.
	/// </summary>
	[MessagePack.Key("DefaultService")]
	[MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public required string DefaultService { get; set; }
}

/// <summary>
/// One rule made of two strings, deny and exclude; this code stores them whole and does not parse
/// their format.
/// </summary>
[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class IPFilteringRule
{
	/// <summary>
	/// Interned like DefaultService, so identical rule strings arriving in many messages share
	/// memory.
	/// </summary>
	[MessagePack.Key("DenyIPs")]
	[MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public required string DenyIPs { get; set; }
	[MessagePack.Key("ExcludeIPs")]
	[MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
	public required string ExcludeIPs { get; set; }
}

/// <summary>
/// Wraps the rule list so IPFilters serializes as an object with a Rules key rather than a bare
/// array.
/// </summary>
[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class IPFilteringRules
{
	[MessagePack.Key("Rules")]
	public required List<IPFilteringRule> Rules { get; set; }
}
