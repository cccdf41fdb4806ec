/*
 * Blazor page for editing one user, addressed by a numeric id in the route. It builds its view
 * model from the route's UserId and loads it during initialization between StartOperation and
 * EndOperation; on failure it shows the error and navigates back. The save, reset-password and
 * unlink buttons hand off to the view model, and a successful save pops the breadcrumb and returns
 * to the user index.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Admin.Users
{
  [Authorize]
  [Route("/Admin/User/{UserId:long}/Edit")]
  public partial class EditPage : PageBase < Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users.EditViewModel >
  {
    public static string BuildURI(long UserId) {
      // The segments follow the route template, so the URI resolves back to this page.
      return BlazorHelpers.BuildUri(new object[] { "Admin", "User", UserId, "Edit" });
    }

    [Inject] private ILogger<EditPage>       logger  { get; set; }
    [Parameter]  public             long     UserId  { get; set; }

    private string Title { get; set; } = "Editing User";

    protected override EditViewModel ConstructViewModel () {
      return new EditViewModel (this, ConnectionManager, UserId); 
    }

    protected override async Task OnInitializedAsync(){
      await StartOperation ();

      try {
        PushBreadcrumb("Edit");

        // With no view model, a completed task stands in and loading is skipped.
        await (ViewModel?.Load() ?? Task.CompletedTask);

        Title = "Editing User : "+ViewModel.UserName;

        MarkInitialized();
      } catch (Exception e) {
        await ShowOperationError(e);
        await GoBack();
      } finally {
        // Runs after both success and failure, so every started operation is ended.
        await EndOperation ();
      }
    }

    private async Task Save()
    {
      // A missing view model counts as a failed save, so the page stays put.
      if(await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false))) {
        PopBreadcrumb();
        NavigationManager.NavigateTo(Index.BuildURI());
      }
    }

    private async Task btn_ResetPassword_Click()
    {
      // Only sets the flag on the view model; nothing is awaited here.
      ViewModel.RequestedPasswordReset = true;
    }

    private async Task btn_Unlink_Click()
    {
      await (ViewModel?.btn_Unlink_Click() ?? Task.CompletedTask);
    }
  }
}
