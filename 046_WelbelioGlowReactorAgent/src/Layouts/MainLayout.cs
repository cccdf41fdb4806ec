using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Reactor.Agent.Layouts;

/// <summary>
/// The agent's default layout (App): MudBlazor's providers (theme, dialogs, snackbars, popovers)
/// once, then the page.
/// </summary>
public class MainLayout : LayoutComponentBase
{
  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<MudBlazor.MudThemeProvider>(0);
    builder.AddComponentParameter(1, "IsDarkMode", true);
    builder.CloseComponent();
    builder.OpenComponent<MudBlazor.MudDialogProvider>(2);
    builder.CloseComponent();
    builder.OpenComponent<MudBlazor.MudSnackbarProvider>(3);
    builder.CloseComponent();
    builder.OpenComponent<MudBlazor.MudPopoverProvider>(4);
    builder.CloseComponent();
    builder.AddContent(5, Body);
  }
}
