/*
 * Accepts log messages posted by clients and forwards each one to the entity logging service under
 * the ray named in an encrypted token. InvokeAsync checks the method and reads the token from a
 * header or the "token" query parameter. It Base64Url-decodes the token, AES-decrypts it with the
 * quantum space's logging key, deserializes it and checks its expiry. It then applies a CORS
 * policy built from the token's origin and answers preflight with 204. Per-ray counters in a
 * shared concurrent dictionary cap how many messages a ray may submit across all requests, and a
 * periodic worker drops counters whose timeout has passed.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Welbelio.Cryptography;
using Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Client.Logging;
using System.Collections.Concurrent;
using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;

namespace Welbelio.Glow.Prism.REST.Middleware.GlowFunctions.ClientLogging
{
	internal static class ClientLoggingMiddleware
	{
		/// <summary>
		/// Shared by all requests and by the cleanup worker, keyed by ray, so the cap covers every
		/// request that carries a token for the same ray.
		/// </summary>
		static readonly ConcurrentDictionary<RayId, c_rayTokenInfo> rayTokenInfo = new();

		/// <summary>
		/// Drives cleanupWorkerEntry on a 15-second period.
		/// </summary>
		static readonly PeriodicWorker infoCleanupWorker = new(cleanupWorkerEntry, TimespanEx.FromSeconds(15));


		public static Task InvokeAsync(HttpContext context, RequestDelegate next)
		{
			var reqAnalyzerData = context.GetRequestAnalyzerData();
			if (reqAnalyzerData == null)
			{
				return context.Response.AsText("Null RequestAnalyzer Data", HttpStatusCode.InternalServerError);
			}
			// OPTIONS gets through here so preflight can be answered once the token is known;
			// every other verb gets 405 before any decryption.
			if (reqAnalyzerData.Method != Methods.POST && reqAnalyzerData.Method != Methods.OPTIONS)
			{
				return context.Response.AsText("Invalid method", HttpStatusCode.MethodNotAllowed);
			}

			// The header is tried first, and the "token" query parameter only when the header is
			// absent; if both are missing the result is 403.
			if (!context.Request.Headers.TryGetValue(Constants.Headers.X_Ray_Logging_Token.Key, out var tokenValues) && !context.Request.Query.TryGetValue("token", out tokenValues))
				return context.Response.AsText("Missing token", HttpStatusCode.Forbidden);

			byte[]? tokenBytes;
			ClientRayLoggingToken token;
			// A decoding error and a null decryption result both end in the same 403 text.
			try
			{
				var tokenBase64 = Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(tokenValues)
					?? throw new Exception("bad base64");
				tokenBytes = Symmetric.DecryptBytes_AES(
					tokenBase64,
					reqAnalyzerData.qSpaceInfo.AES_Key_LoggingToken
				) ?? throw new Exception("bad key");
			}
			catch
			{
				return context.Response.AsText("Invalid token (decryption failed)", HttpStatusCode.Forbidden);
			}
			// Kept apart from the decryption try so a deserialization failure reports its own
			// message.
			try
			{
				token = tokenBytes?.FromMsgPackUnsafe<ClientRayLoggingToken>() ?? throw new Exception("null token");
			}
			catch
			{
				return context.Response.AsText("Invalid token (deserialization failed)", HttpStatusCode.Forbidden);
			}
			TimespanEx now = TimespanEx.Get_UTC_Timestamp();
			if (now > token.ExpiresAt)
			{
				return context.Response.AsText("Invalid token (expired)", HttpStatusCode.Forbidden);
			}

			// The token decides which origin may post; a null Origin is passed through as null.
			var cors = new RESTRouter.CORS_Policy()
			{
				OriginLower = token.Origin?.ToLowerInvariant(),
				HasAllowAnyHeader = true,
				Methods = Methods.POST,
				ExposedHeaders = Constants.Headers.X_Ray_Logging_Token.CORS_ExposedHeaders
			};
			context.Response.ApplyCORS(context.Request, reqAnalyzerData.Method, cors);

			// Preflight ends here with 204 and the CORS headers, without reading the body or
			// touching the counters.
			if (reqAnalyzerData.Method == Methods.OPTIONS)
			{
				context.Response.StatusCode = 204;
				return Task.CompletedTask;
			}
			if (reqAnalyzerData.Method != Methods.POST)
			{
				return context.Response.AsText("Invalid method", HttpStatusCode.MethodNotAllowed);
			}

			var rayId = token.RayId;
			if (!rayId.IsValid())
			{
				return context.Response.AsText("Invalid token (bad id)", HttpStatusCode.InternalServerError);
			}
			// The first request for a ray creates its counter, and later requests reuse it, so
			// MaxLogs from the first token seen governs the ray. TimeoutAt adds the token's
			// remaining lifetime to the current local timestamp, so cleanup can remove the counter
			// once the token has lapsed.
			if (!rayTokenInfo.TryGetValue(rayId, out var rayInfo))
			{
				rayInfo = rayTokenInfo[rayId] = new()
				{
					MaxAllowed = token.MaxLogs,
					Count = 0,
					TimeoutAt = TimespanEx.GetTimeStamp()
						+ (TimespanEx.FromSeconds(token.ExpiresAt) - TimespanEx.Get_UTC_Timestamp()),
				};
			}
			// MaxAllowed of -1 means no limit; once the count reaches the cap, the request gets a
			// bare 429 before its body is read.
			if (rayInfo.MaxAllowed != -1 && rayInfo.Count >= rayInfo.MaxAllowed)
			{
				context.Response.StatusCode = 429;
				return Task.CompletedTask;
			}

			return handleRequest(context, reqAnalyzerData, token, rayInfo);
		}

		static async Task handleRequest(
			HttpContext context,
			IncomingRequestAnalyzerMiddleware.Data data,
			ClientRayLoggingToken token,
			c_rayTokenInfo? rayInfo
		)
		{
			// Every message in this request is logged under this PhotonId, which carries the
			// token's ray and a fixed nonce.
			PhotonId token_photonId = default;
			token_photonId.RayId = token.RayId;
			token_photonId.Nonce = 123456789u;

			RayLogMessageSubmitRequest? submitRequest;
			// Only JSON syntax errors are turned into the 400 below; other exceptions propagate.
			try { submitRequest = await context.Request.Body.FromJSONAsync<RayLogMessageSubmitRequest>(); }
			catch (System.Text.Json.JsonException) { submitRequest = null; }
			if (submitRequest == null)
			{
				await context.Response.AsText("Invalid json", HttpStatusCode.BadRequest);
				return;
			}
			// A null or empty Messages list still ends in 204.
			if (submitRequest.Messages != null && submitRequest.Messages.Count > 0)
			{
				foreach (var message in submitRequest.Messages)
				{
					if (message == null)
						continue;
					var qSpaceInfo = data.qSpaceInfo;

					/* Logging code */
					LogLevel level = (LogLevel)(message.LogLevel ?? (int)LogLevel.Information);
					DateTime timestamp = message.Timestamp ?? DateTime.UtcNow;
					string? category = message.Category?.Clamp(2 * 1024);
					string? msg = message.Message?.Clamp(24 * 1024);
					var props = message.Properties;

					string? stateJson = message.StateJson?.Clamp(24 * 1024);
					string? stateType = message.StateType?.Clamp(1 * 1024);
					string? exceptionJson = message.ExceptionJson?.Clamp(24 * 1024);
					string? exceptionType = message.ExceptionType?.Clamp(1 * 1024);

					LogMsgBatch.LogMsg.EventIdDescriptor eventIdDescriptor = new()
					{
						Id = message.EventId?.Id ?? default,
						Name = message.EventId?.Name
					};
					LogMsgBatch.LogMsg.ScopeDescriptor scopeDescriptor = new()
					{
						Id = message.Scope?.Id ?? default,
						ParentId = message.Scope?.ParentId ?? default,
						Value = message.Scope?.Value?.Clamp(24 * 1024)
					};

					// The cap is checked again for each message because concurrent requests share
					// the counter. When the cap is reached partway through a batch, one warning is
					// logged and the rest of the batch is dropped, yet the response is still 204.
					if (rayInfo != null)
					{
						if (rayInfo.MaxAllowed != -1 && rayInfo.Count >= rayInfo.MaxAllowed)
						{
							Glow.Prism.Helpers.log(
								level,
								qSpaceInfo,
								data,
								null,
								ref token_photonId,
								$"!! Log message count limit exceeded !! (some logs for this Ray have been rejected, max:{rayInfo.MaxAllowed})"
							);
							break;
						}
						// Interlocked because the same counter object can be updated by several
						// requests at once.
						Interlocked.Increment(ref rayInfo.Count);
					}

					// The increment above happens first, so a message removed by the level filter
					// still uses up one slot of the cap.
					if (Helpers.logLevelFilter(qSpaceInfo, level))
					{
						var els = Registry.EntityLoggingService;

						// The returned task is discarded, and if no service is registered the
						// message is dropped.
						_ = els?.SubmitLog(
							level,
							qSpaceInfo?.Id ?? 0,
							serviceName: null,
							photon: token_photonId,
							Category: category,
							message: msg,
							properties: props,
							eventId: eventIdDescriptor,
							isEnrichment: message.IsEnrichment,
							scope: scopeDescriptor,
							timestamp: timestamp,
							stateJson: stateJson,
							stateType: stateType,
							exceptionJson: exceptionJson,
							exceptionType: exceptionType
						);
					}

					/* End of logging code */
				}
			}
			context.Response.StatusCode = 204;
		}

		static async ValueTask cleanupWorkerEntry(CancellationToken ct)
		{
			// Uses GetTimeStamp, the same clock that TimeoutAt is based on. Removing entries while
			// enumerating a ConcurrentDictionary is allowed.
			TimespanEx now = TimespanEx.GetTimeStamp();
			foreach (var kvp in rayTokenInfo)
			{
				if (kvp.Value.TimeoutAt < now)
					rayTokenInfo.TryRemove(kvp.Key, out _);
			}
		}

		/// <summary>
		/// Fields rather than properties so Count can be passed by ref to Interlocked.
		/// </summary>
		sealed class c_rayTokenInfo
		{
			public int MaxAllowed;
			public int Count;
			public TimespanEx TimeoutAt;
		}
	}
}
