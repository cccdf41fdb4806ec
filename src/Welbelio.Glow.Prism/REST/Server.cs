/*
 * Sets up the ASP.NET Core host and supplies the per-request helpers that the rest of the partial
 * `Server` class uses. `ConfigureServices` registers routing, SignalR with MessagePack, the gzip
 * level, YARP and the OpenTelemetry exporters. `Configure` builds the request pipeline in a fixed
 * order: YARP, forwarded headers, an optionally guarded Prometheus scrape endpoint, the Glow
 * middlewares, SignalR, caching and compression, and finally `RESTHandler`. Both methods read
 * their settings from `Registry.Configs` and fall back to defaults when a section is missing. The
 * other static members copy request headers, cookies and Accept items into caller-supplied
 * dictionaries, and they decide whether and how a response is logged through `Helpers`. They share
 * state through static caches, object recyclers and a challenge table.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using Cysharp.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.HttpOverrides;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using OpenTelemetry.Metrics;
using OpenTelemetry.Trace;
using Welbelio;
using Welbelio.Glow.API.Internal.Photon;
using Welbelio.Glow.Prism.REST.Middleware;
using Welbelio.Glow.Prism.SubSystems;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

using _MessagePackSerializerOptions = MessagePack.MessagePackSerializerOptions;
using _MessagePackSecurity = MessagePack.MessagePackSecurity;
using HttpStatusCode = Welbelio.Glow.SDK.HttpStatusCode;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;
using Message = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg;
using StaticFileOptions = Microsoft.AspNetCore.Builder.StaticFileOptions;
using _UTF8 = System.Text.UTF8Encoding;

#pragma warning disable CS1591 // Ignore missing XML commentary
#pragma warning disable CA1716
#pragma warning disable CS0162 // Ignore unreachable code
#pragma warning disable CA1307 // StartsWith string comparison culture match
#pragma warning disable CA1305 // Specify IFormatProvider
#pragma warning disable CA1869

namespace Welbelio.Glow.Prism.REST
{
	internal sealed partial class Server
	{
		/// <summary>
		/// Changing either cookie name means cookies already held by clients are no longer found
		/// under the new key.
		/// </summary>
		internal const string Consumerfingerprint_CookieName = "__pg.fnp__";
		internal const string ConsumerId_CookieName = "__pg.srk__";
		/// <summary>
		/// While this stays false, any branch guarded by it is unreachable.
		/// </summary>
		private const bool IsDebug = false;

		/// <summary>
		/// These descriptors are shared static instances with only `ResultCode` set, so changing a
		/// property on one changes it for every use.
		/// </summary>
		private static readonly Message.ExitInfoDescriptor exitInfo_InternalServerError = new() { ResultCode = 500 };
		private static readonly Message.ExitInfoDescriptor exitInfo_NotFound = new() { ResultCode = 404 };
		private static readonly Message.ExitInfoDescriptor exitInfo_Unauthorized = new() { ResultCode = 401 };
		private static readonly Message.ExitInfoDescriptor exitInfo_BadRequest = new() { ResultCode = 400 };

		/// <summary>
		/// Encoded once to UTF-8 so the message can be written as a response body without encoding
		/// it again for each request.
		/// </summary>
		private static readonly ReadOnlyMemory<byte> _utf8_CouldNotReachFireflyService = _UTF8.UTF8.GetBytes("Could not reach Firefly service");

		/// <summary>
		/// Each setting is read through null-conditional chains, so a missing config section falls
		/// back to the literal default. SignalR and MessagePack default to on, and OpenTelemetry
		/// defaults to off.
		/// </summary>
		public void ConfigureServices(IServiceCollection services)
		{
			services.AddOptions();

			services.AddRouting();

			// `Configure` repeats this same check before calling `UsePrismSignalR`, so the two
			// checks must stay in step.
			if (Registry.Configs?.SignalR?.IsEnabled ?? true)
			{
				var builder = services.AddSignalR
				(
					options =>
					{
						options.MaximumParallelInvocationsPerClient = Registry.Configs?.SignalR?.MaximumParallelInvocationsPerClient ?? 8;
						// With no configured limits, this allows 8 concurrent hub invocations per
						// client and messages of at most 64 × 1024 = 65536 bytes.
						options.MaximumReceiveMessageSize = Registry.Configs?.SignalR?.MaximumReceiveMessageSize ?? 64 * 1024; // 64 KB

						options.EnableDetailedErrors = Registry.Configs?.SignalR?.EnableDetailedErrors ?? true;

						// 🔸 Timeouts & keepalives
						options.HandshakeTimeout = TimeSpan.FromSeconds(Registry.Configs?.SignalR?.HandshakeTimeout ?? 15);
						options.KeepAliveInterval = TimeSpan.FromSeconds(Registry.Configs?.SignalR?.KeepAliveInterval ?? 15);
						// The client timeout is derived rather than configured. With the default
						// 15-second keepalive, the server waits 30 seconds without hearing from a
						// client before treating it as gone.
						options.ClientTimeoutInterval = options.KeepAliveInterval * 2;

						// 🔸 Disable free DI (hub parameter resolution)
						options.DisableImplicitFromServicesParameters = true;
					}
				);

				// 🔹 Enable MessagePack protocol
				if (Registry.Configs?.SignalR?.MessagePack?.IsEnabled ?? true)
				{
					builder.AddMessagePackProtocol
					(
						_o =>
						{
							// Uses the standard resolver, drops assembly versions from type names
							// and applies MessagePack's untrusted-data settings to payloads that
							// clients send.
							_o.SerializerOptions = _MessagePackSerializerOptions
															.Standard
															.WithOmitAssemblyVersion(true)
															.WithSecurity(_MessagePackSecurity.UntrustedData);
						}
					);
				}
			}

			// 🔸 Gzip configuration
			services.Configure<Microsoft.AspNetCore.ResponseCompression.GzipCompressionProviderOptions>
			(
				options =>
				{
					// `Fastest` favours CPU time per response over compression ratio.
					options.Level = System.IO.Compression.CompressionLevel.Fastest;
				}
			);

			// YARP services are registered whether or not any other feature is enabled, and
			// `Configure` starts YARP before any other middleware.
			YARPService.AddServices(services);

			if (Registry.Configs?.OpenTelemetry?.IsEnabled ?? false)
			{

				var openTelemetryBuilder = services.AddOpenTelemetry();

				openTelemetryBuilder.WithMetrics
				(
					o =>
					{
						// A configured meter list replaces the two ASP.NET Core hosting and
						// Kestrel meters rather than adding to them.
						o.AddMeter
						(
							Registry.Configs?.OpenTelemetry?.Meters
							??
							new[]
							{
								"Microsoft.AspNetCore.Hosting",
								"Microsoft.AspNetCore.Server.Kestrel",
							}
						);

						if (Registry.Configs?.OpenTelemetry?.Prometheus?.IsEnabled ?? false)
						{
							o.AddPrometheusExporter
							(
								c =>
								{
									// The scrape path is overridden only when one is configured;
									// otherwise the exporter keeps its own default path.
									if (Registry.Configs?.OpenTelemetry?.Prometheus?.Endpoint is not null)
									{
										c.ScrapeEndpointPath = Registry.Configs?.OpenTelemetry?.Prometheus?.Endpoint;
									}
								}
							);
						}
						if (Registry.Configs?.OpenTelemetry?.OtlpExporter?.IsEnabled ?? false)
						{
							o.AddOtlpExporter
							(
								(o) =>
								{
									// An endpoint that is not an absolute URI makes the `Uri`
									// constructor throw when these exporter options are built. The
									// timeout defaults to 10000 ms, which is 10 seconds.
									var config = Registry.Configs?.OpenTelemetry?.OtlpExporter;
									var url = config?.Endpoint?.TrimOrNull();
									o.Endpoint = url != null ? new Uri(url) : null;
									o.Protocol = config?.Protocol ?? default;
									o.Headers = config?.Headers;
									o.TimeoutMilliseconds = config?.TimeoutMilliseconds ?? 10000;
								}
							);
						}
					}
				);

				// The tracing OTLP exporter repeats the metrics OTLP setup exactly, so a change to
				// OTLP handling must be made in both lambdas.
				openTelemetryBuilder.WithTracing
				(
					o =>
					{
						if (Registry.Configs?.OpenTelemetry?.OtlpExporter?.IsEnabled ?? false)
						{
							o.AddOtlpExporter
							(
								(o) =>
								{
									var config = Registry.Configs?.OpenTelemetry?.OtlpExporter;
									var url = config?.Endpoint?.TrimOrNull();
									o.Endpoint = url != null ? new Uri(url) : null;
									o.Protocol = config?.Protocol ?? default;
									o.Headers = config?.Headers;
									o.TimeoutMilliseconds = config?.TimeoutMilliseconds ?? 10000;
								}
							);
						}

						if (Registry.Configs?.OpenTelemetry?.Zipkin?.IsEnabled ?? false)
						{
							o.AddZipkinExporter
							(
								(o) =>
								{
									var config = Registry.Configs?.OpenTelemetry?.Zipkin;
									var url = config?.Endpoint?.TrimOrNull();
									o.Endpoint = url != null ? new Uri(url) : null;
									o.UseShortTraceIds = config?.UseShortTraceIds ?? false;
									// Without a configured size, Zipkin payloads are capped at
									// 4096 bytes.
									o.MaxPayloadSizeInBytes = config?.MaxPayloadSizeInBytes ?? 4096;
								}
							);
						}
					}
				);
			}
		}

		/// <summary>
		/// Matching ignores case, and the IPv6 loopback is stored in brackets, the form in which an
		/// IPv6 host appears in a Host header.
		/// </summary>
		internal static readonly FrozenSet<string> ExcludedHSTSHosts =
			new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{
				"localhost",
				"127.0.0.1",
				"[::1]"
			}.ToFrozenEx();

		/// <summary>
		/// Middleware runs in the order registered here. A component registered earlier wraps
		/// everything after it, so an exception thrown in a component registered before
		/// `ExceptionHandlerMiddleware` is not seen by it.
		/// </summary>
		public void Configure(IApplicationBuilder app)
		{
			YARPService.Start(app);

			// Unlike the other checks, this one dereferences `Registry.Configs` directly, so it
			// must be set before `Configure` runs. Each enabled flag adds its bit; for example,
			// For and Proto enabled gives XForwardedFor | XForwardedProto.
			if
			(
				Registry.Configs.XForwardedFor
				||
				Registry.Configs.XForwardedProto
				||
				Registry.Configs.XForwardedHost
			)
			{
				app.UseForwardedHeaders
				(
					new ForwardedHeadersOptions
					{
						ForwardedHeaders =
							ForwardedHeaders.None
							|
							(Registry.Configs.XForwardedFor ? ForwardedHeaders.XForwardedFor : ForwardedHeaders.None)
							|
							(Registry.Configs.XForwardedProto ? ForwardedHeaders.XForwardedProto : ForwardedHeaders.None)
							|
							(Registry.Configs.XForwardedHost ? ForwardedHeaders.XForwardedHost : ForwardedHeaders.None)
					}
				);
			}

			if (Registry.Configs?.OpenTelemetry?.IsEnabled ?? false)
			{
				if (Registry.Configs?.OpenTelemetry?.Prometheus?.IsEnabled ?? false)
				{
					// The plain scrape endpoint is used only when no username, no single allowed
					// IP and no IP list are configured.
					if
					(
						String.IsNullOrWhiteSpace(Registry.Configs?.OpenTelemetry?.Prometheus?.Username)
						&&
						String.IsNullOrWhiteSpace(Registry.Configs?.OpenTelemetry?.Prometheus?.AllowedIp)
						&&
						(Registry.Configs?.OpenTelemetry?.Prometheus?.AllowedIps is null || Registry.Configs?.OpenTelemetry?.Prometheus?.AllowedIps?.Count == 0)
					)
					{
						app.UseOpenTelemetryPrometheusScrapingEndpoint();
					}
					else
					{
						// The predicate re-reads the Prometheus settings on every request, so
						// config changes apply to the next scrape. A false result leaves the
						// request to the middleware registered after this one.
						app.UseOpenTelemetryPrometheusScrapingEndpoint
						(
							context =>
							{
								var prometheusConfigs = Registry.Configs?.OpenTelemetry?.Prometheus!;
								string? cfgUser = prometheusConfigs.Username;

								// ──────────────────────────────────────
								// 1. IP Filtering
								// ──────────────────────────────────────
								var remoteIp = context.Connection.RemoteIpAddress?.ToString();

								if
								(
									!String.IsNullOrEmpty(prometheusConfigs.AllowedIp)
									&&
									remoteIp != prometheusConfigs.AllowedIp
								)
								{
									return false;
								}

								// When both the single IP and the list are set, a request must
								// pass both checks.
								if
								(
									prometheusConfigs.AllowedIps != null
									&&
									prometheusConfigs.AllowedIps.Count > 0
									&&
									!prometheusConfigs.AllowedIps.Contains(remoteIp!)
								)
								{
									return false;
								}

								// Credentials are required only when a username is configured. If
								// `Password` is null, any supplied password differs from it, so
								// every request is refused.
								if (!String.IsNullOrWhiteSpace(cfgUser))
								{
									// ──────────────────────────────────────
									// 2. Manual Auth Header parsing
									// ──────────────────────────────────────
									var authHeader = context.Request.Headers.Authorization.FirstOrDefault();

									if (authHeader is null)
									{
										return false;
									}

									// The header must parse and use the Basic scheme, matched
									// case-insensitively, with a parameter present, as in "Basic
									// <base64>".
									if (!AuthenticationHeaderValue.TryParse(authHeader, out var headerValue) || headerValue == null)
									{
										return false;
									}

									// Check scheme
									if (!headerValue.Scheme.Equals("basic", StringComparison.OrdinalIgnoreCase) || headerValue.Parameter == null)
									{
										return false;
									}

									// decode
									string? credentials;
									try
									{
										// Decoding as ISO-8859-1 maps each byte to exactly one
										// character. Input that is not valid Base64 throws
										// `FormatException`, which refuses the request.
										credentials = Iso88591Encoding.GetString(Convert.FromBase64String(headerValue.Parameter));
									}
									catch (FormatException)
									{
										return false;
									}
									// The split happens at the first colon, so passwords may
									// contain colons. For example, "admin:a:b" gives user "admin"
									// and password "a:b", while text with no colon is refused.
									int sep = credentials?.IndexOf(':') ?? -1;

									if (sep == -1)
									{
										return false;
									}

									string user = credentials![..sep];
									string pass = credentials[(sep + 1)..];

									// Both values are compared with ordinal, case-sensitive string
									// equality.
									if (user != cfgUser || pass != prometheusConfigs.Password)
									{
										return false;
									}
								}

								return true;
							}
						);
					}
				}
			}

			// These middlewares handle each request in the order listed, before SignalR, caching,
			// compression and the terminal handler.
			app.UseGlowFunctions_MaintenanceCookie();
			app.Use(ExceptionHandlerMiddleware.InvokeAsync);
			app.Use(IncomingRequestAnalyzerMiddleware.InvokeAsync);
			app.Use(GlowRateLimitMiddleware.InvokeAsync);
			app.UseGlowFunctions_ClientLogging();

			if (Registry.Configs?.SignalR?.IsEnabled ?? true)
			{
				app.UsePrismSignalR();
			}

			if (Registry.Configs?.ResponseCaching?.IsEnabled ?? true)
			{
				// The pool provider is set up from the application's service provider before the
				// caching middleware is added to the pipeline.
				Welbelio.Glow.Prism.REST.Middleware.GlowResponseCachingMiddleware.InitPoolProvider(app.ApplicationServices);
				app.Use(Welbelio.Glow.Prism.REST.Middleware.GlowResponseCachingMiddleware.InvokeAsync);
			}

			if (Registry.Configs?.ResponseCompression ?? true)
			{
				// Compression is registered after caching, so it runs inside the caching
				// middleware for each request.
				app.Use(Welbelio.Glow.Prism.REST.Middleware.GlowResponseCompressionMiddleware.InvokeAsync);
			}
			// `app.Run` adds the terminal handler; no middleware registered after it would ever
			// run.
			app.Run(RESTHandler);
		}

		#region request helpers
		/// <summary>
		/// `headers` must be non-null on entry. Keys are trimmed and blank keys are skipped, and a
		/// later key that trims to an existing one overwrites it, with case matching set by the
		/// dictionary's comparer. If the dictionary is empty afterwards, the reference is set to
		/// null so callers can test for null instead of checking `Count`.
		/// </summary>
		internal static void CopyRequestHeaders(Microsoft.AspNetCore.Http.IHeaderDictionary reqHeaders, ref Dictionary<string, StringValues>? headers)
		{
			foreach (var (key, value) in reqHeaders)
			{
				if (String.IsNullOrWhiteSpace(key))
				{
					continue;
				}
				headers![key.Trim()] = value;
			}
			if (headers!.Count == 0)
			{
				headers = null;
			}
		}

		internal static void SplitAcceptHeader(ReadOnlySpan<char> acceptHeader, List<string> list)
		{
			Span<Range> ranges = stackalloc Range[16];
			var count = acceptHeader.Split(ranges, ',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

			foreach (var range in ranges.Slice(0, count))
			{
				var length = range.End.Value - range.Start.Value;
				// A zero-length range ends the loop rather than being skipped.
				if (length == 0)
				{
					break;
				}
				list.Add(Helpers.WeakInternSafe(acceptHeader.Slice(range.Start.Value, length)));
			}
		}

		/// <summary>
		/// `cookies` must be non-null on entry. Both the name and the value are trimmed, and a
		/// cookie whose trimmed name or value is empty is dropped. As with headers, an empty result
		/// sets the reference to null.
		/// </summary>
		internal static void CopyRequestCookies(IRequestCookieCollection reqCookies, ref Dictionary<string, Welbelio.Glow.SDK.Cookie>? cookies)
		{
			foreach (var (key, value) in reqCookies)
			{
				var k = key.Trim();
				if (String.IsNullOrEmpty(k))
				{
					continue;
				}
				var v = value.Trim();
				if (String.IsNullOrEmpty(v))
				{
					continue;
				}

				cookies![k] = new Welbelio.Glow.SDK.Cookie { Value = v };
			}
			if (cookies!.Count == 0)
			{
				cookies = null;
			}
		}
		#endregion

		/// <summary>
		/// Files whose extension has no known content type are still served.
		/// </summary>
		static readonly StaticFileOptions _staticFileOptions = new()
		{
			ServeUnknownFileTypes = true
		};

		/// <summary>
		/// ISO-8859-1 maps every byte value to one character, which keeps decoded Basic credentials
		/// byte-for-byte.
		/// </summary>
		private static readonly Encoding Iso88591Encoding = Encoding.GetEncoding("iso-8859-1");

		/// <summary>
		/// `ConditionalWeakTable` compares key references, not text. A hit therefore happens only
		/// when `Helpers.WeakInternSafe` returns an instance already used as a key, and an entry
		/// lives only as long as that key string does.
		/// </summary>
		private static readonly ConditionalWeakTable<string, Dictionary<string, string>> __cache_ResponseLogMsg_Properties = new();

		#region logging

		/// <summary>
		/// Logs the final status of a request and then possibly its body. A null `qSpaceInfo` logs
		/// nothing. Status 500 and above logs at Error level; everything else, including 4xx, logs
		/// at Information.
		/// </summary>
		public static void LogResponseResult
		(
			QuantumSpaceInfo qSpaceInfo,

			IncomingRequestAnalyzerMiddleware.Data data,

			ref PhotonId photonId,

			RestRoute hook,

			bool inspecting,

			TimespanEx fiber_receive_timetamp,

			int statusCode,
			string contentType,

			byte[]? bodyPayload,
			long? contentLength
		)
		{
			if (qSpaceInfo is null)
			{
				return;
			}

			var logLevel = LogLevel.Information;
			if (statusCode >= 500)
			{
				logLevel = LogLevel.Error;
			}

			// The route's own level is cast through `int`, so its enum values must line up
			// numerically with the Microsoft `LogLevel` values.
			var currentLogLevelFilter = data.ActionInfo is RESTRouter.ActionInfo actionInfo ? (LogLevel)(int)actionInfo.HookExtra.LogLevel : LogLevel.Information;

			var dataLoggingEmitted = data?.LoggingEmitted ?? false;
			// The first gate passes if earlier logging happened for this request, if the level
			// reaches the route's filter, or if inspecting. For example, a 404 on a route filtered
			// at Warning that is not inspecting logs nothing, while a 503 there passes this gate.
			if
			(
				dataLoggingEmitted
				||
				logLevel >= currentLogLevelFilter
				||
				inspecting
			)
			{
				var isGloballyFiltered = !Helpers.logLevelFilter(qSpaceInfo, logLevel);
				// An entry that is globally filtered out is still written when logging already
				// happened for this request, but it is flagged as an enrichment.
				var isLoggingEmittedAndFiltered = isGloballyFiltered && dataLoggingEmitted;


				if (!isGloballyFiltered || inspecting || isLoggingEmittedAndFiltered)
				{
					// Processing time runs from the request timestamp to the fiber receive
					// timestamp, and total time runs from the request timestamp to now.
					var duration_ticksProcessing = (fiber_receive_timetamp - data!.Timestamp).ToSystemTimeSpan().Ticks;
					var duration_ticksTotal = (TimespanEx.GetTimeStamp() - data!.Timestamp).ToSystemTimeSpan().Ticks;

					// Ticks divided by 10000 give milliseconds, clamped to at least 1. For
					// example, 25,000 ticks gives 2 ms, and 3,000 ticks gives 0, which is raised
					// to 1.
					var data_exitInfo = new Message.ExitInfoDescriptor
					{
						ResultCode = statusCode,
						ProcessingDuration = (UInt32)(((duration_ticksProcessing / 10000) /* => ticks to ms */).Clamp(1, UInt32.MaxValue)),
						TotalDuration = (UInt32)(((duration_ticksTotal / 10000) /* => ticks to ms */).Clamp(1, UInt32.MaxValue))
					};

					var loggingCustomCategory = data.ActionInfo?.HookExtra?.LoggingCategory;
					// Routes without a category get one derived from the path. For example,
					// "/api/users" becomes "Welbelio.Glow.Prism.Http.UnknownEndpoint_.api.users".
					var loggingCategory = loggingCustomCategory ?? "Welbelio.Glow.Prism.Http.UnknownEndpoint_" + data.Url.AbsolutePath.Replace('/', '.');

					// Doubled braces in this constant interpolated string produce literal
					// placeholders such as {StatusCode}. These must match the property keys built
					// by `getResponseLogProperties`.
					const string message = $"Response completed.\n Status Code : {{StatusCode}} {{Status}}\n Content-Type : {{ContentType}}\n Content-Length : {{ContentLength}}";
					var logMsgProperties = getResponseLogProperties(statusCode: (HttpStatusCode)statusCode, contentType: contentType, contentLength: contentLength);

					// Log the result
					logUnflitered
					(
						logLevel,

						qSpace: qSpaceInfo,
						data: data!,

						serviceName: hook?.ServiceName,
						photonId: ref photonId,

						message: message,

						properties: logMsgProperties,

						category: loggingCategory,

						//
						state: new PhotonTraceInfo { ProcessingDuration = Math.Max(1, duration_ticksProcessing), TotalDuration = Math.Max(1, duration_ticksTotal) },

						//
						moduleName: hook?.ModuleName,
						actionName: hook?.ActionName,

						//
						exitInfo: data_exitInfo,

						//
						inspecting: inspecting,
						isEnrichment: isLoggingEmittedAndFiltered
					);

					// The response body entry follows the result entry and uses the same photon id
					// and route names.
					logBody(false, qSpaceInfo, data, photonId, hook, contentType, bodyPayload, inspecting);
				}
			}
		}

		/// <summary>
		/// Writes nothing when `contentType` is null, or when neither the per-space
		/// `LogResponseBody` flag nor inspecting is set. That one flag governs request bodies as
		/// well.
		/// </summary>
		private static void logBody
		(
			bool isRequest,
			QuantumSpaceInfo qSpaceInfo,
			IncomingRequestAnalyzerMiddleware.Data? data,
			PhotonId photonId,
			RestRoute hook,
			string contentType,
			byte[]? body,
			bool inspecting
		)
		{
			if (contentType is null)
			{
				return;
			}

			if
			(
				(qSpaceInfo?.LogResponseBody ?? false)
				|| inspecting
			)
			{
				// Empty bodies and octet-stream content are skipped, and `data` must be non-null
				// here because of `data!`.
				if (body is not null && body.Length != 0 && !contentType.Contains("application/octet-stream", StringComparison.OrdinalIgnoreCase))
				{
					logUnflitered
					(
						LogLevel.Trace,

						qSpaceInfo,

						data: data,
						photonId: ref photonId,

						serviceName: hook?.ServiceName,

						message: isRequest ? "Request Body" : "Response Body",

						moduleName: hook?.ModuleName,
						actionName: hook?.ActionName,
						category: data!.ActionInfo?.HookExtra?.LoggingCategory,

						//
						inspecting: inspecting,

						stateJson: Encoding.UTF8.GetString(body.Length > 81920 ? body.AsSpan(0, 81920) : body)
					);
				}
			}
		}

		/// <summary>
		/// This overload follows the same rules as the byte overload, but truncation counts UTF-16
		/// characters, keeping at most 81920 of them.
		/// </summary>
		private static void logBody
		(
			bool isRequest,
			QuantumSpaceInfo qSpaceInfo,
			IncomingRequestAnalyzerMiddleware.Data? data,
			PhotonId photonId,
			RestRoute hook,
			string contentType,
			string body,
			bool inspecting
		)
		{
			if (contentType is null)
			{
				return;
			}

			if
			(
				(qSpaceInfo?.LogResponseBody ?? false)
				|| inspecting
			)
			{
				if (body is not null && body.Length > 0 && !contentType.Contains("application/octet-stream", StringComparison.OrdinalIgnoreCase))
				{
					logUnflitered
					(
						LogLevel.Trace,

						qSpaceInfo,

						data: data,
						photonId: ref photonId,

						serviceName: hook?.ServiceName,

						message: isRequest ? "Request Body" : "Response Body",

						moduleName: hook?.ModuleName,
						actionName: hook?.ActionName,
						category: data!.ActionInfo?.HookExtra?.LoggingCategory,

						//
						inspecting: inspecting,

						stateJson: body.Length > 81920 ? body.AsSpan(0, 81920).ToString() : body
					);
				}
			}
		}

		/// <summary>
		/// The cache key joins status, content type and length with colons. For example, 200,
		/// "application/json" and 512 give "200:application/json:512". A null length gives
		/// "200:application/json:", and the length property reads "(stream)".
		/// </summary>
		private static Dictionary<string, string> getResponseLogProperties
		(
			HttpStatusCode statusCode,
			string contentType,
			long? contentLength
		)
		{
			using var zsb = ZString.CreateStringBuilder();

			zsb.Append((int)statusCode);
			zsb.Append(':');
			zsb.Append(contentType);
			zsb.Append(':');
			if (contentLength is long length)
			{
				zsb.Append(length);
			}
			var hashkey = Helpers.WeakInternSafe(zsb.AsSpan());

			if (!__cache_ResponseLogMsg_Properties.TryGetValue(key: hashkey, out var msgProperties))
			{
				// Status holds the enum name, or the number when the value has no name. The
				// returned dictionary is shared across calls, so callers must not modify it.
				msgProperties = new Dictionary<string, string>
				{
					{ "StatusCode", ((int)statusCode).ToString() },
					{ "Status", statusCode.ToString() },
					{ "ContentType", contentType },
					{ "ContentLength", contentLength?.ToString() ?? "(stream)" },
				};
				// `AddOrUpdate` lets a second thread that built the same entry concurrently
				// replace it without throwing.
				__cache_ResponseLogMsg_Properties.AddOrUpdate(key: hashkey, msgProperties);
			}

			return msgProperties;
		}

		private static string getExceptionJson(Exception ex)
		{
			return Helpers.getExceptionJson(ex);
		}

		/// <summary>
		/// Forwards to `Helpers.logUnfiltered`, falling back to the route's logging category when
		/// none is given; that fallback dereferences `data`, which must then be non-null. The
		/// arguments passed for the remaining `Helpers` parameters are fixed. `LogResponseResult`
		/// does its own level checks before calling this.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void logUnflitered
		(
			LogLevel logLevel,
			QuantumSpaceInfo qSpace,
			IncomingRequestAnalyzerMiddleware.Data? data,
			string? serviceName,
			ref PhotonId photonId,
			string message,
			Dictionary<string, string>? properties = null,
			string? category = null,
			object? state = null,
			string? stateJson = null,
			Exception? exception = null,
			string? moduleName = null,
			string? actionName = null,
			DateTime? timestamp = default,
			Message.ExitInfoDescriptor? exitInfo = default,
			bool inspecting = false,
			bool isEnrichment = false
		)
		{
			Helpers.logUnfiltered
			(
				logLevel,
				qSpace,
				data,
				serviceName,
				ref photonId,
				message,
				properties,
				state,
				stateJson,
				exception,
				moduleName,
				actionName,
				timestamp,
				category ?? data!.ActionInfo?.HookExtra?.LoggingCategory,
				false,
				default(Message.EntryInfoDescriptor?),
				exitInfo,
				null,
				null,
				null,
				inspecting,
				isEnrichment
			);
		}

		/// <summary>
		/// Takes the same arguments as `logUnflitered` and forwards them with the same category
		/// fallback, but calls `Helpers.log` instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void log
		(
			LogLevel logLevel,
			QuantumSpaceInfo qSpace,
			IncomingRequestAnalyzerMiddleware.Data? data,
			string? serviceName,
			ref PhotonId photonId,
			string message,
			Dictionary<string, string>? properties = null,
			string? category = null,
			object? state = null,
			string? stateJson = null,
			Exception? exception = null,
			string? moduleName = null,
			string? actionName = null,
			DateTime? timestamp = default,
			Message.ExitInfoDescriptor? exitInfo = default,
			bool inspecting = false,
			bool isEnrichment = false
		)
		{
			Helpers.log
			(
				logLevel,
				qSpace,
				data,
				serviceName,
				ref photonId,
				message,
				properties,
				state,
				stateJson,
				exception,
				moduleName,
				actionName,
				timestamp,
				category ?? data!.ActionInfo?.HookExtra?.LoggingCategory,
				false,
				default(Message.EntryInfoDescriptor?),
				exitInfo,
				null,
				null,
				null,
				inspecting,
				isEnrichment
			);
		}

		/// <summary>
		/// The level wrappers from here down share one shape: no inspecting flag, and a category
		/// fallback that dereferences `data` when no category is passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void logTrace
		(
			QuantumSpaceInfo qSpace,
			IncomingRequestAnalyzerMiddleware.Data? data,
			string? serviceName,
			ref PhotonId photonId,
			string message,
			Dictionary<string, string>? properties = null,
			string? category = null,
			object? state = null,
			string? stateJson = null,
			Exception? exception = null,
			string? moduleName = null,
			string? actionName = null,
			DateTime? timestamp = default,
			Message.ExitInfoDescriptor? exitInfo = default,
			bool isEnrichment = false
		)
		{
			Helpers.logTrace
			(
				qSpace,
				data,
				serviceName,
				ref photonId,
				message,
				properties,
				state,
				stateJson,
				exception,
				moduleName,
				actionName,
				timestamp,
				category ?? data!.ActionInfo?.HookExtra?.LoggingCategory,
				default(Message.EntryInfoDescriptor?),
				exitInfo,
				isEnrichment
			);
		}

		/// <summary>
		/// Forwards to `Helpers.logDebug` with the same fallback category rule as the other
		/// wrappers.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void logDebug
		(
			QuantumSpaceInfo qSpace,
			IncomingRequestAnalyzerMiddleware.Data? data,
			string? serviceName,
			ref PhotonId photonId,
			string message,
			Dictionary<string, string>? properties = null,
			string? category = null,
			object? state = null,
			string? stateJson = null,
			Exception? exception = null,
			string? moduleName = null,
			string? actionName = null,
			DateTime? timestamp = default,
			Message.ExitInfoDescriptor? exitInfo = default,
			bool isEnrichment = false
		)
		{
			Helpers.logDebug
			(
				qSpace,
				data,
				serviceName,
				ref photonId,
				message,
				properties,
				state,
				stateJson,
				exception,
				moduleName,
				actionName,
				timestamp,
				category ?? data!.ActionInfo?.HookExtra?.LoggingCategory,
				default(Message.EntryInfoDescriptor?),
				exitInfo,
				isEnrichment
			);
		}

		/// <summary>
		/// Forwards to `Helpers.logInfo`, and a null `category` still needs non-null `data`.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void logInfo
		(
			QuantumSpaceInfo qSpace,
			IncomingRequestAnalyzerMiddleware.Data? data,
			string? serviceName,
			ref PhotonId photonId,
			string message,
			Dictionary<string, string>? properties = null,
			string? category = null,
			object? state = null,
			string? stateJson = null,
			Exception? exception = null,
			string? moduleName = null,
			string? actionName = null,
			DateTime? timestamp = default,
			Message.ExitInfoDescriptor? exitInfo = default,
			bool isEnrichment = false
		)
		{
			Helpers.logInfo
			(
				qSpace,
				data,
				serviceName,
				ref photonId,
				message,
				properties,
				state,
				stateJson,
				exception,
				moduleName,
				actionName,
				timestamp,
				category ?? data!.ActionInfo?.HookExtra?.LoggingCategory,
				default(Message.EntryInfoDescriptor?),
				exitInfo,
				isEnrichment
			);
		}

		/// <summary>
		/// Forwards to `Helpers.logWarning` with no entry descriptor and the caller's exit
		/// descriptor.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void logWarning
		(
			QuantumSpaceInfo qSpace,
			IncomingRequestAnalyzerMiddleware.Data? data,
			string? serviceName,
			ref PhotonId photonId,
			string message,
			Dictionary<string, string>? properties = null,
			string? category = null,
			object? state = null,
			string? stateJson = null,
			Exception? exception = null,
			string? moduleName = null,
			string? actionName = null,
			DateTime? timestamp = default,
			Message.ExitInfoDescriptor? exitInfo = default,
			bool isEnrichment = false
		)
		{
			Helpers.logWarning
			(
				qSpace,
				data,
				serviceName,
				ref photonId,
				message,
				properties,
				state,
				stateJson,
				exception,
				moduleName,
				actionName,
				timestamp,
				category ?? data!.ActionInfo?.HookExtra?.LoggingCategory,
				default(Message.EntryInfoDescriptor?),
				exitInfo,
				isEnrichment
			);
		}

		/// <summary>
		/// Forwards to `Helpers.logError`, and any exception is passed through unchanged alongside
		/// the message.
		/// </summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static void logError
		(
			QuantumSpaceInfo qSpace,
			IncomingRequestAnalyzerMiddleware.Data? data,
			string? serviceName,
			ref PhotonId photonId,
			string message,
			Dictionary<string, string>? properties = null,
			string? category = null,
			object? state = null,
			string? stateJson = null,
			Exception? exception = null,
			string? moduleName = null,
			string? actionName = null,
			DateTime? timestamp = default,
			Message.ExitInfoDescriptor? exitInfo = default,
			bool isEnrichment = false
		)
		{
			Helpers.logError
			(
				qSpace,
				data,
				serviceName,
				ref photonId,
				message,
				properties,
				state,
				stateJson,
				exception,
				moduleName,
				actionName,
				timestamp,
				category ?? data!.ActionInfo?.HookExtra?.LoggingCategory,
				default(Message.EntryInfoDescriptor?),
				exitInfo,
				isEnrichment
			);
		}
		#endregion

		#region ACCEPTED
		static readonly FrozenDictionary<string, string[]> WellKnownAcceptSet = __buildWellKnownAcceptSetEntries
		(
			[
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/png,image/svg+xml,*/*;q=0.8",
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7",

				"*/*",
				"*/*;q=0.7",
				"*/*;q=0.8",
				"*/*;q=0.9",

				"text/html",
				"text/html,application/xhtml+xml",
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/png,image/svg+xml,*/*;q=0.7",
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/png,image/svg+xml,*/*;q=0.9",
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.7",
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8",
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.9",
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.7,application/signed-exchange;v=b3;q=0.7",
				"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.9,application/signed-exchange;v=b3;q=0.7",

				"",
			]
		).ToFrozenEx(StringComparer.OrdinalIgnoreCase, false);

		/// <summary>
		/// Splits each header on commas, trimming items and dropping empty ones. For example,
		/// "text/html,application/xhtml+xml" gives two items. A header string listed twice would
		/// make `Dictionary.Add` throw while the static field is initialised.
		/// </summary>
		private static Dictionary<string, string[]> __buildWellKnownAcceptSetEntries(List<string> entries)
		{
			var dict = new Dictionary<string, string[]>();

			foreach (var header in entries)
			{
				var tokens = header.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
				if (tokens.Length == 0)
				{
					continue;
				}

				dict.Add(header, tokens);
			}

			return dict;
		}
		#endregion

		#region LetsEncrypt
		/// <summary>
		/// Keyed by host and token, and each value carries an expiry time alongside the challenge
		/// value.
		/// </summary>
		internal static DictionaryTS<(string host, string token), (string value, DateTime exp)> letsencrypt_challenges = new();
		#endregion

		#region Cache
		/// <summary>
		/// The reset delegate clears each dictionary, and new ones ignore key case, so a reused
		/// dictionary starts empty.
		/// </summary>
		private static readonly StrongObjectRecycler<Dictionary<string, Microsoft.Extensions.Primitives.StringValues>> cache_Dictionary_String_StringValues_OrdinalIgnoreCase =
			StrongObjectRecycler.Create<Dictionary<string, Microsoft.Extensions.Primitives.StringValues>>
			(
				() => new(StringComparer.OrdinalIgnoreCase),
				(_d) => { _d.Clear(); },
				24
			);

		private static readonly StrongObjectRecycler<Dictionary<string, Welbelio.Glow.SDK.Cookie>> cache_Cookies =
			StrongObjectRecycler.Create<Dictionary<string, Welbelio.Glow.SDK.Cookie>>
			(
				() => new(StringComparer.OrdinalIgnoreCase),
				(_d) => { _d.Clear(); },
				24
			);
		private static readonly StrongObjectRecycler<Dictionary<string, Welbelio.Glow.SDK.FormFile>> cache_Dictionary_Files =
			StrongObjectRecycler.Create<Dictionary<string, Welbelio.Glow.SDK.FormFile>>
			(
				() => new(StringComparer.OrdinalIgnoreCase),
				(_d) => { _d.Clear(); },
				24
			);
		/// <summary>
		/// Unlike the dictionary recyclers, this one passes null as its first argument.
		/// </summary>
		private static readonly StrongObjectRecycler<AsyncRef<uint>> cache_AsyncRef_uint =
			StrongObjectRecycler.Create<AsyncRef<uint>>
			(
				null,
				24
			);

		#endregion
	}
}
