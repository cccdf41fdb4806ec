/*
 * Serves the authorized page that creates a service auth key in the quantum space named by the
 * route. Initialization sets up that quantum space and pushes an "Add" breadcrumb. The add action
 * sends the three private fields to the view model, pops the breadcrumb and navigates to the key
 * list. Each path runs between StartOperation and EndOperation, so the busy state ends even after
 * an error.
 */
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.ServiceAuthKeys;
using Welbelio.Glow.Base.GUI;

using BlazorContextMenu;
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Microsoft.AspNetCore.Authorization;

using System;
using System.Threading.Tasks;

using Welbelio.Glow.Blaze.Components;

using MudBlazor;

using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.ServiceAuthKeys;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/ServiceAuthKeys/Add")]
public partial class AddAuthKeyPage : PageBase<AddAuthKeyViewModel>
{
    #region STATIC

    /// <summary>
    /// Lists the path segments in the same order as the Route template, with the quantum space id
    /// as the second segment.
    /// </summary>
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Manage", "ServiceAuthKeys", "Add" });

    #endregion

    #region PARAMETERS

    [Parameter] public long QuantumSpace { get; set; }
    #endregion

    #region LOGGER

    [Inject] private ILogger<AddAuthKeyPage> logger { get; set; }

    #endregion


    #region LIFECYCLE

    protected override AddAuthKeyViewModel ConstructViewModel()
        => new AddAuthKeyViewModel(this, this.ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try{
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);

            // The key list has pushed its own breadcrumb; a successful add pops this one again
            // before leaving.
            PushBreadcrumb("Add");

            MarkInitialized();
        }
        catch (Exception e)
        {
            await ShowOperationError(e);
            // Any failure above, including in EnsureQuantumSpace, skips MarkInitialized and leaves
            // the page once the error is shown.
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }

    #endregion


    private string keyname { get; set; }
    private string comment { get; set; }
    private string serviceName { get; set; }

    

    #region LOGIC

    private async Task ctx_AddKey_Click()
    {
        await StartOperation("CREATING NEW KEY");
        try
        {
            // With no view model this awaits a completed task, so the breadcrumb pop and
            // navigation still run; if AddKey throws, both are skipped and the user stays on the
            // page.
            await(ViewModel?.AddKey(keyname, comment, serviceName) ?? Task.CompletedTask);

            PopBreadcrumb();
            NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace));
        }
        catch (Exception e)
        {
            await ShowOperationError(e);
        }
        finally
        {
            await EndOperation();
        }
    }

    #endregion
}
