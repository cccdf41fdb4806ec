/*
 * Holds the process settings as plain properties with inline defaults, laid out for JSON
 * deserialization given the System.Text.Json converter attributes on its enum properties. Nested
 * sealed classes group related options: HTTP protocol versions, response caching, TLS, SignalR,
 * TCP reverse proxies and OpenTelemetry exporters. Most sections are created eagerly with new(),
 * so a configuration that omits a section still yields its defaults. Six HTML page constants
 * supply the starting values that DefaultPageHTMLs copies into its settable properties. The class
 * has no behaviour of its own and only carries data for other code to read.
 */
using Welbelio.Glow.API.Internal;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Prism
{
    /// <summary>
    /// Root settings object. Every property has a public setter, and most have inline defaults, so
    /// a freshly constructed instance is already a complete configuration before any values are
    /// read in.
    /// </summary>
    [Obfuscation(Exclude = true)]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class Configs
    {
        /// <summary>
        /// Each fallback page is a standalone HTML document with inline CSS, so it renders without
        /// any other asset being served. The six page constants repeat nearly the same stylesheet,
        /// so a style change has to be made in each one separately.
        /// </summary>
        public const string DefaultMaintenancePageHTML = @"<!DOCTYPE html><html> <head> <title>Site is down for maintenance</title> <meta http-equiv=""Content-Type"" content=""text/html; charset=UTF-8""> <meta name=""viewport"" content=""width=device-width, initial-scale=1"" /> <style type=""text/css""> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Site is temporarily unavailable</h1> <p>Scheduled maintenance is currently in progress.<br/>Please check back soon.</p> <p>We apologize for any inconvenience.</p></article><br/><span style=""font-size: 0.65rem;"">Powered by <a href=""https://gateway.example"">Welbelio Glow</a></span> </body></html>";
        public const string DefaultServiceUnavailablePageHTML = @"<!DOCTYPE html><html> <head> <title>503 Service Unavailable</title> <meta http-equiv=""Content-Type"" content=""text/html; charset=UTF-8""> <meta name=""viewport"" content=""width=device-width, initial-scale=1"" /> <style type=""text/css""> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Service Unavailable</h1> <p>The server is temporarily unable to service your request due to maintenance downtime or capacity problems.<br/>Please try again later.</p> <p>We apologize for any inconvenience.</p></article><br/><span style=""font-size: 0.65rem;"">Powered by <a href=""https://gateway.example"">Welbelio Glow</a></span> </body></html>";
        /// <summary>
        /// Shares the 503 title and heading with the service-unavailable page and differs from it
        /// only in the paragraph text.
        /// </summary>
        public const string DefaultQSpaceDisabledPageHTML = @"<!DOCTYPE html><html> <head> <title>503 Service Unavailable</title> <meta http-equiv=""Content-Type"" content=""text/html; charset=UTF-8""> <meta name=""viewport"" content=""width=device-width, initial-scale=1"" /> <style type=""text/css""> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Service Unavailable</h1> <p>The server is temporarily disabled and cannot service your request.<br/>Please try again later.</p> <p>We apologize for any inconvenience.</p></article><br/><span style=""font-size: 0.65rem;"">Powered by <a href=""https://gateway.example"">Welbelio Glow</a></span> </body></html>";
        public const string DefaultNotFoundPageHTML = @"<!DOCTYPE html><html> <head> <title>404 Not Found</title> <meta http-equiv=""Content-Type"" content=""text/html; charset=UTF-8""> <meta name=""viewport"" content=""width=device-width, initial-scale=1"" /> <style type=""text/css""> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Not Found</h1> <p>The resource you are trying to access cannot be located.</p> </article><br/><span style=""font-size: 0.65rem;"">Powered by <a href=""https://gateway.example"">Welbelio Glow</a></span> </body></html>";
        /// <summary>
        /// Unlike the other pages, this one centres both the h1 and the article text (text-align:
        /// center).
        /// </summary>
        public const string DefaultTooManyRequestsPageHTML = @"<!DOCTYPE html><html> <head> <title>429 Too Many Requests</title> <meta http-equiv=""Content-Type"" content=""text/html; charset=UTF-8""> <meta name=""viewport"" content=""width=device-width, initial-scale=1"" /> <style type=""text/css""> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; text-align: center; } article { display: block; text-align: center; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2;  } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Too Many Requests</h1> <p>The user or device has sent too many requests.<br/>Please try again later.</p></article><br/><span style=""font-size: 0.65rem;"">Powered by <a href=""https://gateway.example"">Welbelio Glow</a></span> </body></html>";
        /// <summary>
        /// This is the only page that carries a literal [[RAYID]] token in its markup. This class
        /// stores it verbatim and performs no substitution.
        /// </summary>
        public const string DefaultInternalServerErrorPageHTML = @"<!DOCTYPE html><html> <head> <title>500 Internal Server Error</title> <meta http-equiv=""Content-Type"" content=""text/html; charset=UTF-8""> <meta name=""viewport"" content=""width=device-width, initial-scale=1"" /> <style type=""text/css""> body { text-align: center; padding: 10%; font: 18px Helvetica, sans-serif; color: #333; background-color: #eee; } h1 { font-size: 50px; margin: 0; } article { display: block; text-align: left; max-width: 800px; margin: 0 auto; } a { color: #00449c; } a:hover { color: #3a75c2; } @media only screen and (max-width : 480px) { h1 { font-size: 40px; } } </style> </head> <body> <article> <h1>Internal Server Error</h1> <p>An unexpected error has occurred. Our team has been alerted, and we're working to fix the issue.<br/>Please try again later, we apologize for any inconvenience.<br/><span style=""font-size: 0.65rem; color:#779;"">Ray-Id: [[RAYID]]</span></p></article><br/><span style=""font-size: 0.65rem;"">Powered by <a href=""https://gateway.example"">Welbelio Glow</a></span> </body></html>";
        /// <summary>
        /// Opt-out setting: telemetry stays on unless the configuration sets false.
        /// </summary>
        public bool Telemetry { get; set; } = true;
        public string? EntitySeed { get; set; }
        /// <summary>
        /// The default is a literal template string, not a computed id. This class never expands
        /// %Hash(EntitySeed)%, so reading EntityId directly yields that text unless something
        /// assigns a new value.
        /// </summary>
        public string EntityId { get; set; } = "%Hash(EntitySeed)%";
        public bool IsEphemeral { get; set; }
        /// <summary>
        /// Nullable, so a configuration that omits the flag leaves null, which readers can tell
        /// apart from an explicit false.
        /// </summary>
        public bool? IsP2PEnabled { get; set; }
        public string? EntityAuthKey { get; set; }
        /// <summary>
        /// As with EntityId, the default keeps the %Home% token unexpanded.
        /// </summary>
        public string DataPath { get; set; } = "%Home%/.welbelio/glow/prism";
        public string KaleidoscopeConnectionString { get; set; } = @"Host=auto";
        /// <summary>
        /// Read and written as the enum member name, for example "High" rather than its numeric
        /// value 128. The default is Normal.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ProcessPriorityClass ProcessPriority { get; set; } = ProcessPriorityClass.Normal;
        public bool TestPortIsOpen { get; set; } = true;
        /// <summary>
        /// Stored as long so limits above int.MaxValue (2,147,483,647) fit. The default is
        /// 30,000,000, and no unit conversion is applied here.
        /// </summary>
        public long MaxRequestSizeLimit { get; set; } = 30_000_000;
        public bool ResponseCompression { get; set; } = true;
        public SecretsProviderInfo? SecretsProvider { get; set; }
        /// <summary>
        /// Lists allow several listeners per scheme. The default of null stays distinct from an
        /// empty list.
        /// </summary>
        public List<int>? HttpPort { get; set; }
        public List<int>? HttpsPort { get; set; }
        public bool XForwardedFor { get; set; }
        public bool XForwardedProto { get; set; }
        public bool XForwardedHost { get; set; }
        /// <summary>
        /// A HashSet keeps a header name listed twice only once. Its default comparer is ordinal
        /// and case-sensitive, so "X-Real-IP" and "x-real-ip" are stored as two entries.
        /// </summary>
        public HashSet<string>? ForwardedIP_Headers { get; set; }
        public string? ResolveDomainFromHeader { get; set; }
        public string? ResolveQuantumSpaceFromHeader { get; set; }
        public bool EnrichLoggingFromJwt { get; set; } = true;
        /// <summary>
        /// Created with new(), so the six page properties start as the constants above.
        /// Deserializing a section that sets only one page leaves the other five at their defaults.
        /// </summary>
        public DefaultPageHTMLs DefaultHTML { get; set; } = new();
        /// <summary>
        /// Unlike the sibling sections, Http has no initializer and stays null when not configured.
        /// </summary>
        public HTTPConfigurations? Http { get; set; }
        public ResponseCachingConfigurations ResponseCaching { get; set; } = new();
        public SSLConfigurations SSL { get; set; } = new();
        public SignalRConfigurations SignalR { get; set; } = new();
        /// <summary>
        /// Starts as an empty list via a collection expression, so it can be enumerated without a
        /// null check.
        /// </summary>
        public List<TCPReverseProxyConfigurations> TCP_ReverseProxies { get; set; } = [];
        public bool DisableRoutingCookie { get; set; }
        public bool DisableFingerprintCookie { get; set; }
        public bool LocalhostOnly { get; set; }
        public OpenTelemetryConfigurations OpenTelemetry { get; set; } = new();

        [Obfuscation(Exclude = true)]
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public sealed class HTTPConfigurations
        {
            /// <summary>
            /// Each protocol flag is nullable, so null means unset rather than disabled.
            /// </summary>
            public bool? Http1 { get; set; }
            public bool? Http2 { get; set; }
            public bool? Http3 { get; set; }
        }

        public sealed class ResponseCachingConfigurations
        {
            public bool IsEnabled { get; set; } = true;
            /// <summary>
            /// 32 &lt;&lt; 20 is 32 × 1,048,576 = 33,554,432 bytes.
            /// </summary>
            public int MaximumBodySize { get; set; } = 32 << 20; // 32MB
            /// <summary>
            /// 200 &lt;&lt; 20 = 209,715,200, which fits in int. A shift of 2048 &lt;&lt; 20 or
            /// more would overflow int.
            /// </summary>
            public int SizeLimit { get; set; } = 200 << 20; // 200MB
        }

        [Obfuscation(Exclude = true)]
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public sealed class SSLConfigurations
        {
            public bool IsEnabled { get; set; } = true;
            /// <summary>
            /// Tls10 through Tls13 are nullable, so null leaves a version unset while true and
            /// false are explicit choices.
            /// </summary>
            public bool? Tls10 { get; set; }
            public bool? Tls11 { get; set; }
            public bool? Tls12 { get; set; }
            public bool? Tls13 { get; set; }
        }

        [Obfuscation(Exclude = true)]
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public sealed class SignalRConfigurations
        {
            public bool IsEnabled { get; set; } = true;
            public int MaximumParallelInvocationsPerClient { get; set; } = 8;
            /// <summary>
            /// 64 &lt;&lt; 10 = 65,536.
            /// </summary>
            public int MaximumReceiveMessageSize { get; set; } = 64 << 10;
            /// <summary>
            /// The name carries no unit, and 15 is the raw default for both this and
            /// HandshakeTimeout.
            /// </summary>
            public int KeepAliveInterval { get; set; } = 15;
            public int HandshakeTimeout { get; set; } = 15;
            public bool EnableDetailedErrors { get; set; } = true;
            /// <summary>
            /// The three transport flags default to true, so all three transports start enabled.
            /// </summary>
            public bool Transports_WebSockets { get; set; } = true;
            public bool Transports_LongPolling { get; set; } = true;
            public bool Transports_ServerSentEvents { get; set; } = true;
            /// <summary>
            /// Left null by default, so reading MessagePack.IsEnabled needs a null check first.
            /// </summary>
            public MessagePackConfigurations? MessagePack { get; set; }
            [Obfuscation(Exclude = true)]
            [Obfuscation(Exclude = true, ApplyToMembers = false)]
            public sealed class MessagePackConfigurations
            {
                public bool IsEnabled { get; set; }
            }
        }

        /// <summary>
        /// Each property starts from the matching Default…PageHTML constant. Assigning a new string
        /// replaces only that instance's page and leaves the constant unchanged.
        /// </summary>
        public sealed class DefaultPageHTMLs
        {
            public string NotFound { get; set; } = DefaultNotFoundPageHTML;
            public string Maintenance { get; set; } = DefaultMaintenancePageHTML;
            public string ServiceUnavailable { get; set; } = DefaultServiceUnavailablePageHTML;
            public string QuantumSpaceDisabled { get; set; } = DefaultQSpaceDisabledPageHTML;
            public string TooManyRequests { get; set; } = DefaultTooManyRequestsPageHTML;
            public string InternalServerError { get; set; } = DefaultInternalServerErrorPageHTML;
        }

        /// <summary>
        /// One entry per TCP listener. Port defaults to 0 and the list properties to null, while
        /// IsEnabled and MaxConcurrentConnections default to true and 10,000.
        /// </summary>
        public sealed class TCPReverseProxyConfigurations
        {
            public string? Name { get; set; }
            public int Port { get; set; }
            public List<string>? Destinations { get; set; }
            public List<string>? AllowedIPs { get; set; }
            public string? SSLTerminationDomain { get; set; }
            public bool IsEnabled { get; set; } = true;
            public int MaxConcurrentConnections { get; set; } = 10000;
        }
        /// <summary>
        /// Groups a master IsEnabled switch with three exporter sections. Each section is created
        /// eagerly, and every IsEnabled here, the master included, defaults to false.
        /// </summary>
        public sealed class OpenTelemetryConfigurations()
        {
            public sealed class PrometheusConfigurations
            {
                public bool IsEnabled { get; set; }
                /// <summary>
                /// The default path contains literal $ characters, and this class applies no
                /// escaping or expansion to it.
                /// </summary>
                public string Endpoint { get; set; } = "/$glow$/open-telemetry/metrics";
                public string? Username { get; set; }
                public string? Password { get; set; }
                /// <summary>
                /// Both a single AllowedIp string and an AllowedIps set are available. The set
                /// drops duplicate entries.
                /// </summary>
                public string? AllowedIp { get; set; }
                public HashSet<string>? AllowedIps { get; set; }
            }
            public sealed class OtlpExporterConfigurations
            {
                public bool IsEnabled { get; set; }
                public string? Endpoint { get; set; }
                [JsonConverter(typeof(JsonStringEnumConverter))]
                public OpenTelemetry.Exporter.OtlpExportProtocol Protocol { get; set; }
                /// <summary>
                /// 10000 milliseconds is 10 seconds.
                /// </summary>
                public int TimeoutMilliseconds { get; set; } = 10000;
                public string? Headers { get; set; }
            }
            public sealed class ZipkinConfigurations
            {
                public bool IsEnabled { get; set; }
                public string? Endpoint { get; set; }
                /// <summary>
                /// Nullable with a default of 4096, so it is non-null unless the configuration
                /// explicitly sets null.
                /// </summary>
                public int? MaxPayloadSizeInBytes { get; set; } = 4096;
                public bool UseShortTraceIds { get; set; }
            }
            public bool IsEnabled { get; set; }
            /// <summary>
            /// Null by default, and an array rather than a list.
            /// </summary>
            public string[]? Meters { get; set; }
            public PrometheusConfigurations Prometheus { get; set; } = new();
            public OtlpExporterConfigurations OtlpExporter { get; set; } = new();
            public ZipkinConfigurations Zipkin { get; set; } = new();
        }
    }
}
