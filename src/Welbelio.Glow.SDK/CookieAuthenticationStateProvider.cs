/*
 * Keeps the current user's claims principal for Blazor authorization and refreshes it through the
 * subclass's GetUserInfo. The first state request awaits a fetch. After that, the HTTP handler
 * calls CheckForRefresh on each request, which starts a background refresh once the 15-minute
 * window has passed and none is pending. A non-empty fetch replaces the principal and moves the
 * window forward. An empty fetch gives an identity with no claims. SignOut clears the cached info
 * and announces a state that fetches again.
 */
using Microsoft.AspNetCore.Components.Authorization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK
{
	/// <summary>
	/// Base class for cookie-based authentication state providers (such as session cookies).
	/// Uses a slide-refresh system to retrieve claims periodically without blocking.
	/// </summary>
	public abstract class CookieAuthenticationStateProvider : AuthenticationStateProvider
	{
		public const string AthenticationType = "AuthCookie";

		/// <summary>
		/// Override this method to fetch user info from the backend.
		/// </summary>
		protected abstract Task<UserInfo> GetUserInfo();

		/// <summary>
		/// When true (default), signs out when a 401 is received.
		/// </summary>
		public virtual bool AutoSignoutOn401 => true;

		private UserInfo userInfo;
		private Task refreshTask;

		private ClaimsPrincipal claimsPrincipal = new ClaimsPrincipal(new ClaimsIdentity());

		private DateTimeOffset nextUpdate = DateTimeOffset.MinValue;

		protected CookieAuthenticationStateProvider()
		{
		}

		private bool expires() => DateTimeOffset.UtcNow > nextUpdate;

		internal void CheckForRefresh()
		{
			if (expires() && refreshTask == null)
			{
				lock (this)
				{
					// Checked again under the lock so that two callers who both passed the outer
					// test don't each start a refresh.
					if (refreshTask == null && expires())
					{
						refreshTask = Task.Run(RefreshUserInfo);
					}
				}
			}
		}

		protected virtual ClaimsIdentity CreateClaimsIdentity(IEnumerable<Claim> claims, string authenticationType)
		{
			return new ClaimsIdentity(claims, authenticationType);
		}

		protected virtual ClaimsPrincipal CreateClaimsPrincipal(ClaimsIdentity identity)
		{
			return new ClaimsPrincipal(identity);
		}

		protected virtual async Task RefreshUserInfo()
		{
			try
			{
				userInfo = await GetUserInfo();

				if (userInfo?.Claims == null || !userInfo.Claims.Any())
				{
					var anonIdentity = CreateClaimsIdentity(Enumerable.Empty<Claim>(), AthenticationType);
					claimsPrincipal = CreateClaimsPrincipal(anonIdentity);
					return;
				}

				var claimsIdentity = CreateClaimsIdentity(userInfo.Claims.ToList(), AthenticationType);
				claimsPrincipal = CreateClaimsPrincipal(claimsIdentity);

				// Set only after a non-empty result. An empty or thrown fetch keeps the old time
				// (at first MinValue), so the next CheckForRefresh tries again. A thrown fetch
				// also leaves the previous principal in place.
				nextUpdate = DateTimeOffset.UtcNow.AddMinutes(15);
			}
			catch
			{
				//Ignored
			}
			finally
			{
				lock (this)
				{
					// Cleared in finally, even after an exception, so a later CheckForRefresh can
					// start another refresh.
					refreshTask = null;
				}
			}
		}

		public override async Task<AuthenticationState> GetAuthenticationStateAsync()
		{
			if (userInfo == null)
			{
				// wait for the refresh to happen
				await RefreshUserInfo();
			}
			return new AuthenticationState(claimsPrincipal);
		}

		public virtual void SignOut()
		{
			userInfo = null;
			claimsPrincipal = CreateClaimsPrincipal(CreateClaimsIdentity(Enumerable.Empty<Claim>(), AthenticationType));
			NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
		}

		public class UserInfo
		{
			public IEnumerable<Claim> Claims { get; set; }
		}
	}
}
