// Stand-in for CodeBeam.MudBlazor.Extensions' AddMudExtensions: the stand-in components need no
// services, so it registers nothing and hands the collection back for chaining.
using Microsoft.Extensions.DependencyInjection;

namespace MudExtensions.Services;

public static class ExtensionServiceCollectionExtensions
{
    public static IServiceCollection AddMudExtensions(this IServiceCollection services)
    {
        return services;
    }
}
