// Stand-in for the BlazorContextMenu package, which NuGet does not serve here. Only the members the
// tree calls.
using Microsoft.AspNetCore.Components.Web;

namespace BlazorContextMenu;

/// <summary>
/// What the menu was opened for: the Data of the trigger that was right-clicked.
/// </summary>
public class MenuRenderingContext
{
    public MenuRenderingContext(string menuId, object? data)
    {
        MenuId = menuId;
        Data = data;
    }

    public string MenuId { get; }
    public object? Data { get; }
}

public class ItemClickEventArgs : EventArgs
{
    public ItemClickEventArgs(MouseEventArgs mouseEvent, string? menuId, object? data)
    {
        MouseEvent = mouseEvent;
        MenuId = menuId;
        Data = data;
    }

    public MouseEventArgs MouseEvent { get; }
    public string? MenuId { get; }
    /// <summary>
    /// The Data of the trigger the menu was opened from.
    /// </summary>
    public object? Data { get; }
}
