/*
 * HTTP handler that asks the browser to send cookies with each request and links responses to the
 * cookie auth state provider. Before sending, it lets the provider start a refresh if one is due.
 * A 401 response signs the user out when AutoSignoutOn401 is true. If the registered provider is
 * not a CookieAuthenticationStateProvider, the field is null and both auth steps are skipped.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK
{
	/// <summary>
	/// Automatically includes cookies in requests
	/// (via `credentials: same-origin` by default).
	/// </summary>
	public class HttpClientHandlerWithCookies : HttpClientHandler
	{
		private readonly CookieAuthenticationStateProvider authStateProvider;

		public BrowserRequestCredentials IncludeMode { get; set; } = BrowserRequestCredentials.SameOrigin;

		public HttpClientHandlerWithCookies(AuthenticationStateProvider authStateProvider)
		{
			this.authStateProvider = authStateProvider as CookieAuthenticationStateProvider;
		}

		protected override async Task<HttpResponseMessage> SendAsync(
			HttpRequestMessage request,
			CancellationToken cancellationToken)
		{
			// Doesn't wait: it only starts a refresh task and then sends the request.
			this.authStateProvider?.CheckForRefresh();

			// Opt into sending cookies (browser must handle it)
			request.SetBrowserRequestCredentials(IncludeMode);

			request.Headers.Add("X-Requested-With", "XMLHttpRequest");

			var response = await base.SendAsync(request, cancellationToken);
			// if 401 => user is unauthorized => sign out
			if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized && this.authStateProvider != null)
			{
				if (this.authStateProvider.AutoSignoutOn401)
					authStateProvider.SignOut();
			}

			return response;
		}
	}
}
