using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.GUI.Components;

namespace Welbelio.Glow.Base.GUI.Layouts;

/// <summary>
/// A layout with no frame (no app bar, no menu): MudBlazor's providers (dark theme, dialogs,
/// snackbars, popovers), the alert strip and the busy overlay, then the page. The apps whose pages
/// take it (the login and tool pages of Blaze, the viewer's and editor's pages) rely on it for
/// their prompts and errors.
/// </summary>
public class NoLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBlazor.MudThemeProvider>(1);
        builder.AddComponentParameter(2, "IsDarkMode", true);
        builder.CloseComponent();
        builder.OpenComponent<MudBlazor.MudDialogProvider>(3);
        builder.CloseComponent();
        builder.OpenComponent<MudBlazor.MudSnackbarProvider>(4);
        builder.CloseComponent();
        builder.OpenComponent<MudBlazor.MudPopoverProvider>(5);
        builder.CloseComponent();
        builder.OpenComponent<Components.Alert>(6);
        builder.CloseComponent();
        builder.AddContent(0, Body);
        builder.OpenComponent<BusyPanel>(7);
        builder.CloseComponent();
    }
}
