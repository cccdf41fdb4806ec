/*
 * Lets the holder of an RSA-encrypted token obtain a cookie that marks them as allowed through
 * while a quantum space is in maintenance, and lets other code verify that cookie. InvokeAsync
 * takes only a GET request with a token of at least 40 characters. It finds the quantum space from
 * the host and headers and requires that the space be in maintenance. It then decrypts the token
 * with the space's private key and checks its expiry and space id. Finally it issues a one-hour
 * cookie holding a fresh CookieData encrypted with the space's public key, which VerifyCookie
 * decrypts and checks.
 */
using Microsoft.AspNetCore.Http;
using MessagePack;
using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.API.Internal.Prism;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Prism.REST.Middleware.GlowFunctions.Maintenance
{
	/// <summary>
	/// Integer keys 0 to 2 fix the MessagePack layout; changing them makes existing cookies fail to
	/// deserialize, so VerifyCookie returns false.
	/// </summary>
	[MessagePackObject(false)]
	public sealed class CookieData
	{
		/// <summary>
		/// Random on each issue, so two cookies for the same space and expiry still carry different
		/// contents.
		/// </summary>
		[Key(0)]
		public int Nonce { get; set; }
		[Key(1)]
		public long qspace { get; set; }
		[Key(2)]
		public DateTimeOffset ExpiresAt { get; set; }
	}

	internal static class MaintenanceCookieMiddleware
	{
		public const string CookieName = "$_maintenance_$";

		public static Task InvokeAsync(HttpContext context, RequestDelegate next)
		{
			// Most rejections in this method answer a bare 404, the same as for a request with no
			// token.
			if (!string.Equals(context.Request.Method, "GET", StringComparison.OrdinalIgnoreCase))
			{
				context.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
			var tokens = context.Request.Query["token"];
			if (tokens.Count == 0)
			{
				context.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
			var token = tokens[0];
			if (string.IsNullOrEmpty(token) || token.Length < 40)
			{
				context.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
			var reqUri = Uri2.GetUrlFromHttpRequest(context.Request);
			if (!reqUri.IsValid)
			{
				context.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
			// The client IP is only checked for null here; a missing one gives 500.
			var reqIpStr = Helpers.GetIpFromHttpRequest(context.Request);
			if (reqIpStr == null)
			{
				return context.Response.AsText("Could not get client ip", HttpStatusCode.InternalServerError);
			}
			DomainInfo? domInfo;
			var qspace = Helpers.GetQuantumSpace(reqUri.Host, context.Request.Headers, out domInfo);
			if (qspace == null)
			{
				context.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
			if (!qspace.IsInMaintenance)
			{
				context.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
			var tokenBytes = Convert.FromBase64String(token);
			var decryptedBytes = RSA.RSADecrypt(qspace.RSA_PrivateKey, tokenBytes);
			if (decryptedBytes == null)
			{
				context.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
			var tokenData = decryptedBytes.FromMsgPack<MaintenanceCookieTokenData>();
			if (tokenData == null)
			{
				context.Response.StatusCode = 404;
				return Task.CompletedTask;
			}
			// Expiry and space mismatch answer 406 with text, unlike the earlier 404s.
			var dtNow = DateTimeOffset.UtcNow;
			if (dtNow > tokenData.ExpiresAt)
			{
				return context.Response.AsText("Token expired", HttpStatusCode.NotAcceptable);
			}
			if (tokenData.qspace != qspace.Id)
			{
				return context.Response.AsText("invalid quantum space specified in token", HttpStatusCode.NotAcceptable);
			}

			{
				var dt = DateTimeOffset.UtcNow;
				// The cookie carries its own one-hour expiry, which VerifyCookie checks, and the
				// browser cookie is also set to expire one hour from now.
				var cookieData = new CookieData()
				{
					Nonce = MathTools.GetRandomNumber(),
					qspace = qspace.Id,
					ExpiresAt = dt.AddHours(1)
				};
				var cookieBytes = cookieData.ToMsgPack();
				var encryptedBytes = RSA.RSAEncrypt(qspace.RSA_PublicKey, cookieBytes);
				var encryptedToken = Convert.ToBase64String(encryptedBytes);
				// Path "/" makes the browser send the cookie for every path on the host.
				context.Response.Cookies.Append(
					CookieName,
					encryptedToken,
					new CookieOptions()
					{
						Path = "/",
						Expires = DateTimeOffset.UtcNow.Add(TimeSpan.FromHours(1))
					}
				);
			}
			return context.Response.AsText("Maintenance cookie set. (expires in 1 hour)");
		}

		/// <summary>
		/// Returns true only for a cookie that decrypts with this space's private key, names this
		/// space and has not expired. Bad base64 or a deserialization error is caught and gives
		/// false.
		/// </summary>
		public static bool VerifyCookie(QuantumSpaceInfo? qspace, string? cookieValue)
		{
			try
			{
				if (qspace == null || string.IsNullOrEmpty(cookieValue))
				{
					return false;
				}
				// A cookie stops working as soon as maintenance ends, even if it has not expired.
				if (!qspace.IsInMaintenance)
				{
					return false;
				}
				var cookieBytes = Convert.FromBase64String(cookieValue);
				var decryptedBytes = RSA.RSADecrypt(qspace.RSA_PrivateKey, cookieBytes);
				if (decryptedBytes == null)
				{
					return false;
				}
				var cookieData = decryptedBytes.FromMsgPack<CookieData>();
				if (decryptedBytes == null)
				{
					return false;
				}
				if (cookieData.qspace != qspace.Id)
				{
					return false;
				}
				var dtNow = DateTimeOffset.UtcNow;
				if (dtNow > cookieData.ExpiresAt)
				{
					return false;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
