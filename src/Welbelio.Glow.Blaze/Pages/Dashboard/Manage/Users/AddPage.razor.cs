/*
 * Runs the Blazor page for adding a user inside a quantum space, and most of the work is handed to
 * AddViewModel. Initialization prepares the space, pushes an "Add" breadcrumb and loads the view
 * model, all inside a busy operation; if anything fails, it shows the error and goes back. Save
 * navigates to the users index only when the view model reports success.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Users;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Users
{
    [Authorize]
    public partial class AddPage : PageBase<AddViewModel>
    {
        public static string BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Users", "Add" });

        [Inject]
        private ILogger<AddPage> logger { get; set; }

        [Parameter]
        public long QuantumSpace { get; set; }

        protected override AddViewModel ConstructViewModel() => new AddViewModel(this, ConnectionManager);

        protected override async Task OnInitializedAsync()
        {
            // This is paired with EndOperation in the finally block, so the busy state ends even
            // when setup throws.
            await StartOperation();
            try
            {
                BusyStatusMsg = "Setting up Quantum Space...";
                await EnsureQuantumSpace(QuantumSpace);

                PushBreadcrumb("Add");

                if (ViewModel != null) await ViewModel.LoadAsync();

                // This is reached only after every earlier step succeeds.
                MarkInitialized();
            }
            catch (Exception e)
            {
                await ShowOperationError(e);
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        private async Task Save()
        {
            if (ViewModel != null && await ViewModel.btn_Save_Click())
            {
                // This removes the breadcrumb pushed during initialization before leaving the
                // page.
                PopBreadcrumb();
                NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace));
            }
        }

        /// <summary>
        /// These handlers do nothing when ViewModel is null.
        /// </summary>
        private async Task btn_Role_Add_Click() => ViewModel?.btn_Role_Add_Click();
        private async Task btn_Role_Delete_Click(AddViewModel.RoleEntryMV entry) => ViewModel?.btn_Role_Delete_Click(entry);
    }
}
