using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.Prism.REST.Middleware;
using Welbelio.Glow.SDK;
using HttpStatusCode = Welbelio.Glow.SDK.HttpStatusCode;

namespace Welbelio.Glow.Prism.REST
{
	internal sealed partial class Server
	{
		/// <summary>
		/// The end of the pipeline. A static file the analyzer found is sent from disk (304 when the
		/// client's ETag matches). A route is sent as a photon over the space's fiber to the
		/// service's exchange (its shared routing key, so any instance of the deployment may
		/// answer), with the request's headers, query, cookies and body; the photon response's
		/// status, headers, cookies, redirect and body (inline or streamed) become the HTTP
		/// response. No route gives 404; an unreachable service 503. A request asking for a client
		/// logging token (X-Ray-Logging-Token: request) gets one, for its ray, in that header.
		/// </summary>
		static readonly TimespanEx ClientLoggingTokenLifetime = TimespanEx.FromMinutes(10);

		internal static async Task RESTHandler(HttpContext context)
		{
			var Request = context.Request;
			var Response = context.Response;
			var data = context.GetRequestAnalyzerData();
			var qSpaceInfo = data?.qSpaceInfo;
			if (data is null || qSpaceInfo is null)
			{
				Response.StatusCode = (int)HttpStatusCode.NotFound;
				await Response.Body.WriteAsync(Helpers.GetDefaultHtmls().NotFound, context.RequestAborted);
				return;
			}

			// static file
			if (data.FileSendInfo.FilePath is string filePath)
			{
				var fileInfo = data.FileSendInfo;
				if (fileInfo.Checksum != null)
				{
					var etag = "\"" + fileInfo.Checksum + "\"";
					Response.Headers.ETag = etag;
					if (Request.Headers.IfNoneMatch.ToString() == etag)
					{
						Response.StatusCode = StatusCodes.Status304NotModified;
						return;
					}
				}
				if (fileInfo.ContentType != null) Response.ContentType = fileInfo.ContentType;
				if (fileInfo.CacheControl != null) Response.Headers.CacheControl = fileInfo.CacheControl;
				if (fileInfo.ContentEncoding != null) Response.Headers.ContentEncoding = fileInfo.ContentEncoding;
				if (fileInfo.Headers != null)
				{
					foreach (var (key, val) in fileInfo.Headers)
						Response.Headers[key] = val;
				}
				await Response.SendFileAsync(filePath, context.RequestAborted);
				return;
			}

			var hook = data.Hook;
			var srvInfo = data.ServiceInfo;
			if (hook is null || srvInfo is null)
			{
				if (Response.StatusCode == StatusCodes.Status200OK)
					Response.StatusCode = (int)HttpStatusCode.NotFound;
				if (!Response.HasStarted)
					await Response.Body.WriteAsync(Helpers.GetDefaultHtmls().NotFound, context.RequestAborted);
				return;
			}

			// a client collecting its logs asks for a token to submit them under this request's ray
			// (POST /$glow$/logging/submit, ClientLoggingMiddleware)
			if (Request.Headers[SDK.Constants.Headers.X_Ray_Logging_Token.Key] == SDK.Constants.Headers.X_Ray_Logging_Token.Values.Request
				&& qSpaceInfo.AES_Key_LoggingToken is { } loggingTokenKey)
			{
				var loggingToken = new ClientRayLoggingToken()
				{
					QuantumSpaceId = qSpaceInfo.Id,
					Origin = Request.Headers.Origin.ToString().TrimOrNull(),
					RayId = data.PhotonId.RayId,
					ExpiresAt = (int)(TimespanEx.Get_UTC_Timestamp() + ClientLoggingTokenLifetime).Seconds,
					MaxLogs = hook.MaxClientLogs > 0 ? hook.MaxClientLogs : -1,
					Nonce = Random.Shared.Next(),
				};
				Response.Headers[SDK.Constants.Headers.X_Ray_Logging_Token.Key] = Microsoft.IdentityModel.Tokens.Base64UrlEncoder.Encode(
					Welbelio.Cryptography.Symmetric.EncryptBytes_AES(loggingToken.ToMsgPackUnsafe(), loggingTokenKey));
			}

			// request photon
			// the copy helpers fill a given dictionary (null again when nothing was copied)
			Dictionary<string, StringValues>? headers = new(StringComparer.OrdinalIgnoreCase);
			CopyRequestHeaders(Request.Headers, ref headers);
			Dictionary<string, Welbelio.Glow.SDK.Cookie>? cookies = new(StringComparer.OrdinalIgnoreCase);
			CopyRequestCookies(Request.Cookies, ref cookies);
			var photonRequest = new PhotonActionRequest()
			{
				PhotonId = data.PhotonId,
				RoutingKey = srvInfo.TopicSharedRoutingKey,
				ServiceName = hook.ServiceName,
				ModuleName = hook.ModuleName,
				ActionName = hook.ActionName,
				OperationID = data.OperationId,
				Method = data.Method,
				FullUrl = Request.Scheme + "://" + Request.Host + Request.PathBase + Request.Path + Request.QueryString,
				Protocol = Request.Protocol,
				ContentType = Request.ContentType,
				ContentLength = Request.ContentLength,
				Path = data.Url?.AbsolutePath,
				Params = data.Args.Count > 0 ? data.Args.Build() : default(StringValues),
				Headers = headers,
				Cookies = cookies,
				Query = Request.Query.Count > 0 ? Request.Query.ToDictionary(q => q.Key, q => q.Value, StringComparer.OrdinalIgnoreCase) : null,
			};

			// body (up to the route's limit, else the configured one)
			if (Request.ContentLength > 0 || Request.Headers.TransferEncoding.Count > 0)
			{
				var limit = hook.RequestSizeLimit ?? Registry.Configs.MaxRequestSizeLimit;
				using var ms = new MemoryStream();
				var buffer = new byte[81920];
				int read;
				while ((read = await Request.Body.ReadAsync(buffer, context.RequestAborted)) > 0)
				{
					if (ms.Length + read > limit)
					{
						Response.StatusCode = StatusCodes.Status413PayloadTooLarge;
						return;
					}
					ms.Write(buffer, 0, read);
				}
				photonRequest.BodyZeroPayload = new ArraySegment<byte>(ms.ToArray());
			}

			var fiber = Helpers.GetFiberForQSpace(qSpaceInfo);
			var timeout = TimespanEx.FromSeconds(hook.Timeout > 0 ? hook.Timeout : 60);
			SDK.Fiber.FiberMsg? fiberRsp = null;
			try
			{
				fiberRsp = fiber is null ? null : await Helpers.go(fiber, null, photonRequest, 0, srvInfo.TopicSharedRoutingKey!, srvInfo.ExchangeName, timeout, hook.Retries, false, context.RequestAborted);
			}
			catch (OperationCanceledException) when (context.RequestAborted.IsCancellationRequested)
			{
				return;
			}
			var receiveTimestamp = TimespanEx.GetTimeStamp();

			// A failing action answers with its packed exception: its status, content type and data go back to the client;
			// a model validation failure as problem details holding the service's field errors.
			if (fiberRsp is Welbelio.Glow.API.Internal.Photon.PhotonExceptionPacked errRsp)
			{
				if (errRsp.Flags.HasFlag(Welbelio.Glow.API.Internal.Photon.PhotonExceptionPacked.eFlags.IsModelValidationException))
				{
					await Response.AsProblemDetails(new ModelValidationProblemDetails((errRsp.UnPack().ExceptionData as ModelValidationResults)?.Errors!), data.PhotonId.RayId);
					LogResponseResult(qSpaceInfo, data, ref data.PhotonId, hook, data.Inspecting, receiveTimestamp, Response.StatusCode, null, null, null);
					return;
				}
				Response.StatusCode = errRsp.StatusCode;
				if (errRsp.ContentType != null)
					Response.ContentType = errRsp.ContentType;
				var errBody = errRsp.ErrorData ?? System.Text.Encoding.UTF8.GetBytes(errRsp.ErrorMessage ?? string.Empty);
				await Response.Body.WriteAsync(errBody, context.RequestAborted);
				LogResponseResult(qSpaceInfo, data, ref data.PhotonId, hook, data.Inspecting, receiveTimestamp, Response.StatusCode, null, null, null);
				return;
			}
			if (fiberRsp is not PhotonActionResponse photonRsp)
			{
				Response.StatusCode = (int)HttpStatusCode.ServiceUnavailable;
				await Response.Body.WriteAsync(_utf8_CouldNotReachFireflyService, context.RequestAborted);
				LogResponseResult(qSpaceInfo, data, ref data.PhotonId, hook, data.Inspecting, receiveTimestamp, Response.StatusCode, null, null, null);
				return;
			}

			// response
			Response.StatusCode = (int)photonRsp.StatusCode;
			if (photonRsp.Headers != null)
			{
				foreach (var (key, val) in photonRsp.Headers)
				{
					if (string.Equals(key, "Content-Length", StringComparison.OrdinalIgnoreCase) || string.Equals(key, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
						continue;
					Response.Headers[key] = val;
				}
			}
			if (photonRsp.Cookies != null)
			{
				foreach (var (key, cookie) in photonRsp.Cookies)
				{
					if (cookie is null) continue;
					Response.Cookies.Append(key, cookie.Value ?? string.Empty, new CookieOptions()
					{
						Domain = cookie.Domain,
						Path = cookie.Path,
						Expires = cookie.Expires,
						HttpOnly = cookie.HttpOnly,
						Secure = cookie.Secure,
						MaxAge = cookie.MaxAge,
						IsEssential = cookie.IsEssential,
						SameSite = Enum.TryParse<SameSiteMode>(cookie.SameSite, true, out var sameSite) ? sameSite : SameSiteMode.Lax,
					});
				}
			}
			if (photonRsp.ContentType != null)
				Response.ContentType = photonRsp.ContentType;
			if (!string.IsNullOrEmpty(photonRsp.RedirectUri))
			{
				Response.Redirect(photonRsp.RedirectUri);
			}
			else if (photonRsp.BodyPayload != null && Request.Method != HttpMethods.Head)
			{
				Response.ContentLength = photonRsp.BodyPayload.Length;
				await Response.Body.WriteAsync(photonRsp.BodyPayload, context.RequestAborted);
			}
			else if (photonRsp.BodyStreamId != null && Request.Method != HttpMethods.Head)
			{
				using var stream = await fiber!.CreateStream(photonRsp.BodyStreamId, SDK.Fiber.StreamingDirection.In, context.RequestAborted);
				if (stream != null)
					await stream.CopyToAsync(Response.Body, context.RequestAborted);
			}

			LogResponseResult(qSpaceInfo, data, ref data.PhotonId, hook, data.Inspecting, receiveTimestamp, Response.StatusCode, photonRsp.ContentType, photonRsp.BodyPayload, Response.ContentLength);
		}
	}
}
