// Stand-in for the BlazorContextMenu package, which NuGet does not serve here. Only the members the
// tree calls. The menus of one circuit find each other by Id through this scoped service.
using Microsoft.Extensions.DependencyInjection;

namespace BlazorContextMenu;

public sealed class BlazorContextMenuService
{
    private readonly Dictionary<string, ContextMenu> menus = new();

    internal void Register(ContextMenu menu)
    {
        lock (menus)
            menus[menu.Id] = menu;
    }

    internal void Unregister(ContextMenu menu)
    {
        lock (menus)
        {
            if (menu.Id != null && menus.TryGetValue(menu.Id, out var current) && current == menu)
                menus.Remove(menu.Id);
        }
    }

    internal ContextMenu? Find(string? id)
    {
        if (id == null)
            return null;
        lock (menus)
            return menus.TryGetValue(id, out var menu) ? menu : null;
    }
}

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddBlazorContextMenu(this IServiceCollection services)
    {
        services.AddScoped<BlazorContextMenuService>();
        return services;
    }
}
