/*
 * Blazor page, open only to authorized users, where the signed-in user edits their account through
 * an EditViewModel built for the current user id. Initialization loads the view model inside an
 * operation, then marks the page initialized, or shows the error and navigates back if loading
 * throws. Saving returns to the account index only when the view model reports success.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account;
using Welbelio.Glow.Base.GUI;
using System;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Account
{
    [Authorize]
    public partial class EditPage : PageBase<EditViewModel>
    {
        public static string BuildURI()
        {
            return BlazorHelpers.BuildUri(new object[] { "Account", "Edit" });
        }

        [Inject]
        ILogger<EditPage> logger { get; set; }

        protected override EditViewModel ConstructViewModel()
        {
            // A missing user id becomes its type's default value rather than throwing.
            return new EditViewModel(this, ConnectionManager, Registry.UserId.GetValueOrDefault());
        }

        protected override async Task OnInitializedAsync()
        {
            await StartOperation();
            try
            {
                PushBreadcrumb("Edit");
                await (ViewModel?.Load() ?? Task.CompletedTask);
                MarkInitialized();
            }
            catch (Exception e)
            {
                await ShowOperationError(e);
                await GoBack();
            }
            finally
            {
                // Runs whether loading succeeded or failed, so every started operation is ended.
                await EndOperation();
            }
        }

        private async Task Save()
        {
            // A null view model counts as an unsuccessful save, so the page stays put.
            if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
            {
                NavigationManager.NavigateTo(Pages.Account.Index.BuildURI());
            }
        }

        private async Task btn_ResetPassword_Click()
        {
            // Only sets the flag on the view model; nothing is awaited.
            ViewModel.RequestedPasswordReset = true;
        }

        private async Task btn_Unlink_Click()
        {
            await (ViewModel?.btn_Unlink_Click() ?? Task.CompletedTask);
        }
    }
}
