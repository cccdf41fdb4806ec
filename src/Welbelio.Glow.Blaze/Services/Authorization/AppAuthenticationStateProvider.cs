/*
 * Builds Blazor's authentication state from the connection info held in Registry, turning the
 * current user's id, name and role into claims. Calling the notify method after Registry changes
 * makes components query the state again.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using System.Security.Claims;

namespace Welbelio.Glow.Blaze.Services.Authorization;

public class AppAuthenticationStateProvider : AuthenticationStateProvider
{
	private readonly NavigationManager navigation;
	private readonly ILogger logger;

	public AppAuthenticationStateProvider(NavigationManager navigation, ILogger<AuthenticationStateProvider> logger)
	{
		this.navigation = navigation;
		this.logger = logger;
	}

	public override async Task<AuthenticationState> GetAuthenticationStateAsync()
	{
		ClaimsPrincipal user = await GetUser();
		return new AuthenticationState(user);
	}

	/// <summary>
	/// If there is no connection or no role, this returns an identity with no authentication type,
	/// which counts as signed out. A user with a name but a null role is therefore signed out.
	/// </summary>
	private async ValueTask<ClaimsPrincipal> GetUser(bool useCache = false)
	{
		Base.Blaze.ViewModels.ConnectionInfo? connectionInfo = Registry.ConnectionInfo;

		if (connectionInfo == null ||
			connectionInfo!.UserRole == null)
		{
			return new ClaimsPrincipal(new ClaimsIdentity());
		}

		// Naming "username" and "role" as the name and role claim types makes Identity.Name and
		// IsInRole read the claims added below.
		ClaimsIdentity claimsIdentity = new ClaimsIdentity("AuthenticationStateProvider", "username", "role");

		claimsIdentity.AddClaim(new Claim("uid", connectionInfo!.UserId.ToString()));
		claimsIdentity.AddClaim(new Claim("username", connectionInfo!.Username));
		claimsIdentity.AddClaim(new Claim("role", connectionInfo!.UserRole));

		return new ClaimsPrincipal(claimsIdentity);
	}

	public void NotififyAuthChanged()
	{
		NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
	}
}
