using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace Welbelio.Glow.SDK
{
    public static class BuilderExtensions
    {
		public static IServiceCollection AddAuthenticationStateProvider<TStateProvider>(this IServiceCollection services)
			where TStateProvider : AuthenticationStateProvider
		{
           // Register our cookie-based auth message handler
            services.AddScoped<HttpClientHandlerWithCookies>();

			// Singleton so every handler shares one cached principal and refresh schedule.
			services.AddSingleton<AuthenticationStateProvider, TStateProvider>();

			// Enables things like [Authorize] attributes in Blazor, etc.
			services.AddAuthorizationCore();

			return services;
		}
	}
}
