/*
 * Lists the user's auth keys and offers context-menu actions to add or delete a key. On
 * initialization it asks the view model to refresh its keys. If that fails, it shows the error and
 * goes back. Adding navigates to the add page, and deleting passes the clicked item to the view
 * model.
 */
using Microsoft.AspNetCore.Authorization;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.AuthKeys;
using Welbelio.Glow.Base.GUI;
using Microsoft.AspNetCore.Components;
using BlazorContextMenu;
using Welbelio.Glow.Base.Blaze.ViewModels;

namespace Welbelio.Glow.Blaze.Pages.Account.AuthKeys
{
    [Authorize]
    [Route("/Account/AuthKeys")]
    public partial class Index : PageBase<MainViewModel>
    {

        #region Private Properties

        [Inject]
        private ILogger<Index> logger { get; set; }
        #endregion


        #region Public Static Methods

        public static string BuildURI()
            => BlazorHelpers.BuildUri("Account", "AuthKeys");

        #endregion


        #region Overrides

        protected override MainViewModel ConstructViewModel()
            => new MainViewModel(this, this.ConnectionManager);

        protected override async Task OnInitializedAsync()
        {
            await StartOperation();
            try
            {

                PushBreadcrumb("Auth Keys", "/img/Key.png");

                // A null ViewModel falls back to a completed task, so initialization still
                // completes.
                await (ViewModel?.UpdateKeys() ?? Task.CompletedTask);

                MarkInitialized();
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        #endregion


        #region Events

        private async Task ctx_AddKey_Click()
        {
            // Gets the path from AddAuthKeyPage, so it stays in step with that page's route.
            NavigationManager.NavigateTo(AddAuthKeyPage.BuildURI());
        }

        private async Task ctx_Delete_Click(ItemClickEventArgs e)
        {
            // Item data that isn't an AuthKeyMV becomes null and is passed on unchanged.
            MainViewModel.AuthKeyMV? authKey = e?.Data as MainViewModel.AuthKeyMV;
            await (ViewModel?.btn_Delete_AuthKey_Click(authKey) ?? Task.CompletedTask);
        }

        #endregion
    }
}
