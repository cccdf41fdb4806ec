/*
 * Blazor component that builds an endpoint view model from its parameters, loads it once the busy
 * page is initialized, and reloads it when ServiceName changes afterwards. The initializing and
 * pendingUpdate flags block reloads before the first load and merge rapid ServiceName changes into
 * one queued reload.
 */
using BlazorContextMenu;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.EndpointViewer;


namespace Welbelio.Glow.Blaze.Components.EndpointViewer;


public partial class EndpointViewer : ComponentBase
{
    const string FolderIcon = "<path d=\"M10,4H4C2.89,4 2,4.89 2,6V18A2,2 0 0,0 4,20H20A2,2 0 0,0 22,18V8C22,6.89 21.1,6 20,6H12L10,4Z\"/>";
    const string FolderOpenIcon = "<path d=\"M19,20H4C2.89,20 2,19.1 2,18V6C2,4.89 2.89,4 4,4H10L12,6H19A2,2 0 0,1 21,8H21L4,8V18L6.14,10H23.21L20.93,18.5C20.7,19.37 19.92,20 19,20Z\"/>";
    const string MenuIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 18h18v-2H3v2zm0-5h18v-2H3v2zm0-7v2h18V6H3z\"/>";

    /// <summary>
    /// Stays true until the first Load finishes, so neither the setter nor ReloadVM reloads before
    /// then.
    /// </summary>
    bool initializing = true;


    [Inject]
    ILogger<EndpointViewer> logger { get; set; }
    EndpointViewerViewModel ViewModel { get; set; }
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long QuantumSpaceId { get; set; }
    bool pendingUpdate = false;
    string _ServiceName;
    [Parameter]
    public string ServiceName
    {
        get { return _ServiceName; }
        set
        {
            // Setting "A" then "B" before ReloadVM runs queues only one reload, which reads the
            // latest value "B".
            if (value != _ServiceName)
            {
                _ServiceName = value;
                if (!initializing && !pendingUpdate)
                {
                    pendingUpdate = true;
                    InvokeAsync(ReloadVM).IgnoreWarning();
                }
            }
        }
    }
    [Parameter] public string ModuleName { get; set; }
    [Parameter] public string EndpointName { get; set; }
    [Parameter] public string EntityId { get; set; }
    [Parameter] public string EntityType { get; set; }
    bool ep_metrics_drawer_open { get; set; } = true;

    #region History Manager
    DateTime? StartDate { get; set; }
    DateTime? EndDate { get; set; }

    /// <summary>
    /// Both bounds must be set; a single bound still counts as live data.
    /// </summary>
    bool IsViewingHistoricalData => StartDate.HasValue && EndDate.HasValue;
    #endregion



    protected override void OnInitialized()
    {
        // Built once, so later changes to BusyPage, Channel or QuantumSpaceId are not passed to
        // the view model.
        ViewModel = new(
            BusyPage: BusyPage,
            Channel: Channel,
            QuantumSpaceId: QuantumSpaceId,
            ServiceName: ServiceName
        );
    }

    protected override async Task OnInitializedAsync()
    {
        await BusyPage.Initialized;
        // ServiceName may have changed while waiting, so the latest value is copied before
        // loading.
        if (ViewModel != null)
            ViewModel.ServiceName = ServiceName;
        await (ViewModel?.Load() ?? Task.CompletedTask);
        initializing = false;
    }

    protected async Task ReloadVM()
    {
        if (initializing)
            return;
        if (ViewModel != null)
        {
            ViewModel.ServiceName = ServiceName;
            // Cleared before awaiting Load, so a change during the load queues a fresh reload.
            pendingUpdate = false;
            await ViewModel.Load();
            // The reload runs outside the normal parameter lifecycle, so a render must be
            // requested explicitly.
            StateHasChanged();
        }
    }

}
