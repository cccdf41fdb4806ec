/*
 * Blazor page for editing one role of a quantum space: initialization runs inside a busy operation
 * that sets up the space, pushes an "Edit" breadcrumb and loads the view model, and a successful
 * save pops that breadcrumb and returns to the roles index.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Roles;
using Welbelio.Glow.Base.GUI;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Roles;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Roles/{RoleId:long}/Edit")]
public partial class EditPage : PageBase<EditViewModel>
{
    /// <summary>
    /// Segments follow the same order as the Route template, with the two ids in place of its
    /// parameters.
    /// </summary>
    public static string BuildURI(long QuantumSpace, long RoleId)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Roles", RoleId, "Edit" });

    [Inject] private ILogger<EditPage> logger { get; set; }
    [Parameter] public long QuantumSpace { get; set; }
    [Parameter] public long RoleId { get; set; }

    protected override EditViewModel ConstructViewModel()
        => new(this, ConnectionManager, RoleId);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();

        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Edit");
            // A null view model skips loading instead of throwing.
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
            // Reached only when every setup step succeeded; on failure the error is shown and the
            // page navigates back.
            MarkInitialized();
        }
        catch (Exception e)
        {
            await ShowOperationError(e);
            await GoBack();
        }
        finally
        {
            // Runs on both success and failure, so the busy state is always ended.
            await EndOperation();
        }
    }

    private async Task Save()
    {
        // A null view model counts as a failed save, so the page stays.
        if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
        {
            // Removes the "Edit" breadcrumb pushed during initialization before leaving.
            PopBreadcrumb();
            NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace), false, false);
        }
    }
}
