/*
 * Role list page code-behind for one quantum space. Initialization runs inside a busy operation:
 * it sets up the space, adds a breadcrumb and loads the view model. Context actions open the add
 * or edit pages, or pass deletion to the view model, and BuildURI builds this page's address.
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
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Roles/")]
    [Authorize]
    public partial class Index : PageBase<MainViewModel>
    {
        [Inject] ILogger<Index> logger { get; set; }

        [Parameter] public long QuantumSpace { get; set; }

        protected override MainViewModel ConstructViewModel()
        {
            return new MainViewModel(this, ConnectionManager);
        }

        protected async override Task OnInitializedAsync()
        {
            // StartOperation is paired with EndOperation in the finally block, so the busy state
            // ends on success and on failure.
            await StartOperation();
            try
            {
                BusyStatusMsg = "Setting up Quantum Space...";
                await EnsureQuantumSpace(QuantumSpace);

                PushBreadcrumb("Roles", "/img/role.png");
                // A null ViewModel falls back to a completed task, so loading is skipped instead
                // of throwing.
                await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

                // This runs only if every earlier step succeeded; on an exception the error is
                // shown and the page goes back instead.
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

        async Task ctx_New_Click()
        {
            NavigationManager.NavigateTo(AddPage.BuildURI(QuantumSpace));
        }

        async Task ctx_Edit_Click(MainViewModel.RoleMV ctx)
        {
            NavigationManager.NavigateTo(EditPage.BuildURI(QuantumSpace, ctx.Id));
        }

        async Task ctx_Delete_Click(MainViewModel.RoleMV ctx)
        {
            await (ViewModel?.btn_Delete_Role_Click(ctx) ?? Task.CompletedTask);
        }

        public static string BuildURI(long QuantumSpace)
        {
            // For QuantumSpace 7, the segments are QuantumSpace, 7, Dashboard, Manage and Roles,
            // which match the route template.
            return BlazorHelpers.BuildUri(
                ["QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Roles"]
            );
        }
    }
}
