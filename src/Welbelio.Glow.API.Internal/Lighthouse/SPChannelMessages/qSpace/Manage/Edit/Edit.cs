/*
 * Request and response pair for editing a quantum space's settings in one message. It covers the
 * name and description, domain bindings, type and environment, a deployments switch, per-category
 * PII handling modes, and log levels and logging flags for four components. It also holds child
 * ids, extra CORS origins, the X-Frame-Options value, a global rate limit, server timings, and
 * compression and caching policies. The response reports the outcome together with a list of
 * strings under NeedsDeployment.
 */
using MessagePack;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Kaleidoscope;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.Create;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Edit
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Request : SafeType
    {
        [Key("qSpaceName")]
        public string qSpaceName { get; set; }

        [Key("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Reuses the DomainInfo type nested in the Create request, so any change to that type also
        /// changes what this message carries.
        /// </summary>
        [Key("Domains")]
        public Dictionary<string, qSpaceManagement.Create.Request.DomainInfo> Domains { get; set; }

        [Key("Type")]
        public QuantumSpaceTypes Type { get; set; }

        [Key("EnvironmentName")]
        public string EnvironmentName { get; set; }

        [Key("DisableDeployments")]
        public bool DisableDeployments { get; set; }

        [Key("LoggingHandlingMode_IP")]
        public PIIHandlingModes LoggingHandlingMode_IP { get; set; }

        [Key("LoggingHandlingMode_Email")]
        public PIIHandlingModes LoggingHandlingMode_Email { get; set; }

        [Key("LoggingHandlingMode_Telephone")]
        public PIIHandlingModes LoggingHandlingMode_Telephone { get; set; }

        [Key("LoggingHandlingMode_CreditCard")]
        public PIIHandlingModes LoggingHandlingMode_CreditCard { get; set; }

        /// <summary>
        /// LogLevel is the Microsoft.Extensions.Logging enum, sent as its underlying number, so the
        /// receiver must use the same enum values.
        /// </summary>
        [Key("LogLevel_Prism")]
        public LogLevel LogLevel_Prism { get; set; }

        [Key("LogLevel_Kaleidoscope")]
        public LogLevel LogLevel_Kaleidoscope { get; set; }

        [Key("LogLevel_Firefly")]
        public LogLevel LogLevel_Firefly { get; set; }

        [Key("LogLevel_Lighthouse")]
        public LogLevel LogLevel_Lighthouse { get; set; }

        /// <summary>
        /// The component types share the name LoggingFlags, so the qualified names pick the right
        /// one. The unqualified type on the Lighthouse property is found by C# lookup through the
        /// enclosing namespaces before the file's using directives are consulted.
        /// </summary>
        [Key("LoggingFlags_Prism")]
        public Prism.LoggingFlags LoggingFlags_Prism { get; set; }

        [Key("LoggingFlags_Kaleidoscope")]
        public Kaleidoscope.LoggingFlags LoggingFlags_Kaleidoscope { get; set; }

        [Key("LoggingFlags_Firefly")]
        public Firefly.LoggingFlags LoggingFlags_Firefly { get; set; }

        [Key("LoggingFlags_Lighthouse")]
        public LoggingFlags LoggingFlags_Lighthouse { get; set; }

        [Key("Children")]
        public List<long> Children { get; set; }

        [Key("ExtraCORS")]
        public List<string> ExtraCORS { get; set; }

        [Key("XFrameOptions")]
        public string XFrameOptions { get; set; }

        [Key("GlobalRateLimit")]
        public int GlobalRateLimit { get; set; }

        [Key("ServerTimings")]
        public bool ServerTimings { get; set; }

        [Key("ResponseCompression")]
        public ResponseCompressionPolicy ResponseCompression { get; set; }

        [Key("ResponseCaching")]
        public ResponseCachingPolicy ResponseCaching { get; set; }

        /// <summary>
        /// Explicit parameterless constructor for the serializer; it sets nothing, so the lists and
        /// the dictionary stay null unless assigned.
        /// </summary>
        public Request()
        {
        }
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string Message { get; set; }
        [Key("NeedsDeployment")]
        public List<string> NeedsDeployment { get; set; }
    }
}
