/*
 * For WebSocket upgrade requests that carry an access_token query parameter but no Authorization
 * header, copies the token into a Bearer Authorization header, then always passes the request on
 * to next.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using System.Linq;

namespace Welbelio.Glow.Prism.REST.Middleware
{
	internal static class WebSocketAuthTokenToHeaders
	{
		public static Task InvokeAsync(HttpContext context, RequestDelegate next)
		{
			HttpRequest request = context.Request;
			if (request.Headers.TryGetValue("Upgrade", out StringValues upgradeHeaderValues)
				&& upgradeHeaderValues.Any(v => string.Equals(v, "websocket", StringComparison.OrdinalIgnoreCase))
				&& request.Query.TryGetValue("access_token", out StringValues tokenValues)
				&& !request.Headers.ContainsKey("Authorization"))
			{
				// An existing Authorization header is never replaced; several access_token values
				// are joined by the comma-separated string form of StringValues.
				var authValue = $"Bearer {tokenValues}";

				request.Headers.Add("Authorization", authValue);
			}

			return next(context);
		}
	}
}
