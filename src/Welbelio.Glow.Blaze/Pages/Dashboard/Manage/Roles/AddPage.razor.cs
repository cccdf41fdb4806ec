/*
 * Blazor page, open only to authorized users, for adding a role inside a quantum space. Setup runs
 * between StartOperation and EndOperation, so the busy state always ends. It enters the space
 * named by the route value, pushes an "Add" breadcrumb and loads the view model. Any failure shows
 * the error and navigates back. Saving is left to the view model, and the page leaves only on
 * success.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Roles;



namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Roles
{
    [Authorize]
    public partial class AddPage : PageBase<AddViewModel>
    {
        [Inject]
        private ILogger<AddPage> logger { get; set; }

        [Parameter]
        public long QuantumSpace { get; set; }

        public static string BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri(new object[] { $"QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Roles", "Add" });

        protected override AddViewModel ConstructViewModel() => new(this, ConnectionManager);

        protected override async Task OnInitializedAsync()
        {
            await StartOperation();
            try
            {
                BusyStatusMsg = $"Setting up Quantum Space...";
                await EnsureQuantumSpace(QuantumSpace);

                // Setup breadcrumb
                PushBreadcrumb($"Add");

                // Load view model
                await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

                // Reached only when space setup and loading both succeed without throwing.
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
            // A null view model counts as a failed save, so the page stays put.
            if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
            {
                // Go back to the list
                PopBreadcrumb();
                // The breadcrumb is popped first, so the index page does not show a leftover "Add"
                // entry.
                NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace), false);
            }
        }
    }
}
