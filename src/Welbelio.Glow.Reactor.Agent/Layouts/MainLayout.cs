using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.GUI.Components;

namespace Welbelio.Glow.Reactor.Agent.Layouts;

/// <summary>
/// The agent's default layout (App): MudBlazor's providers (theme, dialogs, snackbars, popovers)
/// once, then, as Blaze's layout does, the login page (Registry.LoginPage) while the agent is not
/// logged in to the Reactor, else the page; the alert strip and the busy overlay around either.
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

    builder.OpenComponent<AuthorizeView>(5);
    builder.AddAttribute(6, "NotAuthorized", (RenderFragment<AuthenticationState>)(state => content =>
    {
      content.OpenComponent<Alert>(0);
      content.CloseComponent();
      content.OpenComponent<DynamicComponent>(1);
      content.AddComponentParameter(2, "Type", Welbelio.Glow.Blaze.Registry.LoginPage);
      content.CloseComponent();
      content.OpenComponent<BusyPanel>(3);
      content.CloseComponent();
    }));
    builder.AddAttribute(7, "Authorized", (RenderFragment<AuthenticationState>)(state => content =>
    {
      content.OpenComponent<Alert>(0);
      content.CloseComponent();
      content.AddContent(1, Body);
      content.OpenComponent<BusyPanel>(2);
      content.CloseComponent();
    }));
    builder.CloseComponent();
  }
}
