/*
 * Shows incidents in a MudBlazor tab set built in C# rather than markup, with one tab per state:
 * Active, Under Review, Resolved (only for the QuantumSpace source) and Archived. It also adds a
 * toolbar for filtering and purging. OnInitialized creates the view model. OnInitializedAsync
 * loads it, applies the service-name query filter and, if an incident id was supplied, picks its
 * tab, expands it and scrolls to it. Every button delegates to the view model and then calls
 * Reload, which flips the loading flag that swaps the tabs for a spinner. Each incident is
 * rendered as an IncidentItem that shares this component's view model and reports back through
 * OnActionPerformed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using MudBlazor;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components.Toolbar;

namespace Welbelio.Glow.Blaze.Components.Incidents
{
    /// <summary>
    /// The whole UI is emitted in BuildRenderTree and its helpers, so every sequence number used
    /// there must stay a fixed literal for Blazor's diffing to match elements between renders.
    /// </summary>
    public class IncidentViewer : ComponentBase
    {
        /// <summary>
        /// SVG path markup passed as the StartIcon of every "mark all" button built by
        /// RenderMarkAllButton.
        /// </summary>
        private const string MarkAllIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>";

        /// <summary>
        /// Set only when the first load finishes without an exception, and read only by
        /// OnParametersSetAsync. If that load fails, later parameter changes never trigger a
        /// reload.
        /// </summary>
        private bool initialized;

        [Inject]
        private ILogger<IncidentViewer> logger { get; set; }

        [Inject]
        private IDialogService DialogService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Parameter]
        public IBusyPage BusyPage { get; set; }

        [Parameter]
        public IChannel Channel { get; set; }

        [Parameter]
        public IncidentViewerViewModel.eIncidentSource IncidentSource { get; set; }

        [Parameter]
        public long? QuantumSpaceId { get; set; }

        [Parameter]
        public long? SelectedIncidentId { get; set; }

        /// <summary>
        /// Target of the Filters toolbar button. It is handed to NavigationManager as given.
        /// </summary>
        [Parameter]
        public string? IncidentFiltersURI { get; set; }

        /// <summary>
        /// Taken from the query string. It is copied into the view model once after the first load,
        /// and again whenever a later parameter set changes it.
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery]
        public string? Filter_ServiceName { get; set; }

        private IncidentViewerViewModel? ViewModel { get; set; }
        /// <summary>
        /// Starts true so the very first render shows the spinner instead of tabs built from an
        /// empty view model.
        /// </summary>
        public bool loading { get; set; } = true;

        /// <summary>
        /// Index among the tabs actually rendered. The Resolved tab exists only for the
        /// QuantumSpace source, so Archived is index 3 there and 2 otherwise.
        /// </summary>
        private int activePanelIndex { get; set; }

        protected override void OnInitialized()
        {
            // Built synchronously so the view model exists before the first render. It captures
            // BusyPage, Channel and IncidentSource as they are now, and later changes to them are
            // not passed on.
            ViewModel = new IncidentViewerViewModel(BusyPage, Channel, IncidentSource);
        }

        protected override async Task OnInitializedAsync()
        {
            loading = true;
            try
            {
                // The null-coalescing lets a missing view model await a completed task instead of
                // throwing.
                await (ViewModel?.Reload() ?? Task.CompletedTask);
                // Requests a render before waiting on the page. Loading is still true at this
                // point, so that render shows the spinner.
                StateHasChanged();
                // Waits for the hosting page to finish its own startup before the filter is
                // applied and an incident is selected.
                await BusyPage.Initialized;

                // The filter is applied after Reload so the filtered lists are rebuilt from the
                // freshly loaded data.
                ViewModel.Filter_ServiceName = Filter_ServiceName;
                ViewModel.ReApplyFilter();

                // If a specific incident id is requested, expand it and scroll to it
                if (SelectedIncidentId != null)
                {
                    // The four unfiltered lists are searched in order, and the first incident with
                    // a matching Id wins. If none matches, nothing is selected and the default tab
                    // 0 stays.
                    var id = SelectedIncidentId.Value;
                    var incident = ViewModel.Active.FirstOrDefault(i => i.Id == id)
                        ?? ViewModel.InReview.FirstOrDefault(i => i.Id == id)
                        ?? ViewModel.Resolved.FirstOrDefault(i => i.Id == id)
                        ?? ViewModel.Archived.FirstOrDefault(i => i.Id == id);

                    if (incident != null)
                    {
                        var isSiteIncident = IncidentSource == IncidentViewerViewModel.eIncidentSource.QuantumSpace;
                        // Example: an Archived incident selects index 3 for the QuantumSpace
                        // source and 2 for any other source, because the Resolved tab before it is
                        // not rendered there. Any unlisted state falls back to the Active tab.
                        activePanelIndex = incident.IncidentState switch
                        {
                            IncidentStates.Active => 0,
                            IncidentStates.InReview => 1,
                            IncidentStates.Resolved => 2,
                            IncidentStates.Archived => isSiteIncident ? 3 : 2,
                            _ => 0
                        };
                        // Read by IncidentItem so that incident's panel starts expanded on its
                        // first render.
                        incident.InitExpanded = true;
                        // Not awaited, so initialisation finishes and loading clears while the
                        // one-second delay runs. InvokeAsync returns to the renderer's context
                        // before calling the JS function ScrollToElement with the element id
                        // incidentItem_{Id}. Any JS failure is swallowed.
                        Task.Delay(1000).ContinueWith(_ => InvokeAsync(async () =>
                        {
                            try { await JSRuntime.InvokeVoidAsync("ScrollToElement", $"incidentItem_{incident.Id}"); } catch { }
                        }))
                            .IgnoreWarning();
                    }
                }

                // Reached only if every step above succeeded.
                initialized = true;
            }
            catch (System.Exception ex)
            {
                // The error is shown through the busy page instead of being rethrown, so the
                // component still renders, with whatever the view model holds.
                await BusyPage.ShowOperationError(ex);
            }
            finally
            {
                // Runs on both success and failure. Blazor renders again once OnInitializedAsync
                // completes, replacing the spinner.
                loading = false;
            }
        }

        protected override async Task OnParametersSetAsync()
        {
            // Skipped before the first successful load, so the parameter set that follows
            // initialisation does not reload twice.
            if (initialized)
            {
                bool isChanged = false;
                // UpdateParameter returns the value to store and reports through the ref flag
                // whether it differed.
                ViewModel.Filter_ServiceName = BlazorHelpers.UpdateParameter(ViewModel.Filter_ServiceName, Filter_ServiceName, ref isChanged);

                if (isChanged)
                {
                    loading = true;
                    try
                    {
                        // No explicit StateHasChanged is needed, because Blazor renders after
                        // OnParametersSetAsync completes.
                        await (ViewModel?.Reload() ?? Task.CompletedTask);
                    }
                    catch (Exception ex)
                    {
                        await BusyPage.ShowOperationError(ex);
                    }
                    finally
                    {
                        loading = false;
                    }
                }
            }
            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// Public so a parent holding a reference can refresh the lists. It has no catch, so
        /// exceptions reach the caller after loading has been reset.
        /// </summary>
        public async Task Reload()
        {
            loading = true;
            try
            {
                await (ViewModel?.Reload() ?? Task.CompletedTask);
            }
            finally
            {
                loading = false;
            }
            // Called after the finally block so the tabs are rebuilt from the reloaded lists even
            // though loading changed outside Blazor's own lifecycle.
            StateHasChanged();
        }

        private void btn_Filter_click()
        {
            // forceLoad false keeps the navigation inside the running app, and replace false adds
            // a history entry so Back returns here.
            NavigationManager.NavigateTo(IncidentFiltersURI, forceLoad: false, replace: false);
        }

        private async Task btn_PurgeArchived_Click()
        {
            // The view model performs the purge, then Reload fetches the lists again so the
            // Archived tab reflects it.
            await (ViewModel?.btn_PurgeArchived_Click() ?? Task.CompletedTask);
            await Reload();
        }

        /// <summary>
        /// filterState names the tab whose button was clicked: Active or InReview for resolving,
        /// Resolved for archiving.
        /// </summary>
        private async Task btn_MarkAllAsResolved_Click(IncidentStates? filterState)
        {
            await (ViewModel?.btn_MarkAllAsResolved_Click(filterState) ?? Task.CompletedTask);
            await Reload();
        }

        private async Task btn_MarkAllAsArchived_Click(IncidentStates? filterState)
        {
            await (ViewModel?.btn_MarkAllAsArchived_Click(filterState) ?? Task.CompletedTask);
            await Reload();
        }

        /// <summary>
        /// Re-renders only and does not reload. IncidentItem changes are expected to already be
        /// reflected in the shared view model.
        /// </summary>
        private async Task OnActionPerformed()
        {
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The toolbar is emitted before the loading check, so Filters and Purge Archived stay
            // visible while the spinner shows.
            builder.OpenComponent<Toolbar>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<DashboardButton>(0);
                toolbar.AddComponentParameter(1, "Icon", "/img/Filter.png");
                toolbar.AddComponentParameter(2, "Text", "Filters");
                toolbar.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Filter_click));
                toolbar.CloseComponent();
                toolbar.OpenComponent<MudSpacer>(4);
                toolbar.CloseComponent();
                toolbar.OpenComponent<DashboardButton>(5);
                toolbar.AddComponentParameter(6, "Icon", "/img/clean_mop.png");
                toolbar.AddComponentParameter(7, "Text", "Purge Archived");
                toolbar.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_PurgeArchived_Click));
                toolbar.AddComponentParameter(9, "ToolTip", "Purge Archived Incidents");
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();

            if (loading)
            {
                builder.OpenComponent<MudStack>(2);
                builder.AddComponentParameter(3, "Row", true);
                // Cast to the nullable Justify type so the value matches the component parameter's
                // declared type.
                builder.AddComponentParameter(4, "Justify", (Justify?)Justify.Center);
                builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudProgressCircular>(0);
                    content.AddComponentParameter(1, "Indeterminate", true);
                    content.AddComponentParameter(2, "Style", "margin-top: 30px; width:60px; height:60px;");
                    content.CloseComponent();
                }));
                builder.CloseComponent();
                // Returning here skips building the tabs, so no list is read while it is being
                // reloaded.
                return;
            }

            builder.OpenComponent<MudTabs>(6);
            builder.AddComponentParameter(7, "Elevation", 2);
            builder.AddComponentParameter(8, "Class", "py-1");
            builder.AddComponentParameter(9, "PanelClass", "pa-0");
            builder.AddComponentParameter(10, "MinimumTabWidth", "220px");
            builder.AddComponentParameter(11, "ActivePanelIndex", activePanelIndex);
            // Writes the user's tab choice back into activePanelIndex. Without it, the next render
            // would pass the old index and switch the tab back.
            builder.AddComponentParameter(12, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, (int value) => { activePanelIndex = value; }));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)RenderTabs);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each tab starts at its own sequence block (0, 10, 20, 30), so leaving out the Resolved
        /// tab does not shift the numbers of the Archived tab.
        /// </summary>
        private void RenderTabs(RenderTreeBuilder builder)
        {
            // Active
            builder.OpenComponent<MudTabPanel>(0);
            // The badge shows the filtered count only when it is above zero. Example: 3 incidents
            // give a badge of 3, while 0 or a missing view model gives null and no badge.
            builder.AddComponentParameter(1, "BadgeData", ViewModel?.Active_Filtered?.Count > 0 ? ViewModel.Active_Filtered.Count : (int?)null);
            builder.AddComponentParameter(2, "BadgeColor", Color.Error);
            builder.AddAttribute(3, "TabContent", (RenderFragment)(title => RenderTabTitle(title, 0, "/img/Siren_On_Orange.png", "Active", Justify.SpaceBetween)));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            {
                // A null or empty filtered list shows a message in place of the header and list.
                if (ViewModel?.Active_Filtered == null || ViewModel.Active_Filtered.Count == 0)
                {
                    content.AddMarkupContent(0, "<div class=\"pa-3\"><span>No active incidents!</span></div>");
                    return;
                }
                content.OpenComponent<MudStack>(1);
                content.AddComponentParameter(2, "Row", true);
                content.AddComponentParameter(3, "Class", "py-3");
                content.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(0, "<span style=\"opacity: 0.9; font-size: 24px;\">Active incidents</span>");
                    header.OpenComponent<MudSpacer>(1);
                    header.CloseComponent();
                    // On the Active tab, the mark-all button appears only for the QuantumSpace
                    // source.
                    if (IncidentSource == IncidentViewerViewModel.eIncidentSource.QuantumSpace)
                        RenderMarkAllButton(header, 2, "Mark all incidents as resolved", "Mark all as resolved", () => btn_MarkAllAsResolved_Click(IncidentStates.Active));
                }));
                content.CloseComponent();
                // Uses sequence 5 because the header stack above occupies 1 to 4 in this fragment.
                RenderIncidentList(content, 5, ViewModel.Active_Filtered, IncidentStates.Active);
            }));
            builder.CloseComponent();

            // Under review
            builder.OpenComponent<MudTabPanel>(10);
            builder.AddComponentParameter(11, "BadgeData", ViewModel?.InReview_Filtered?.Count > 0 ? ViewModel.InReview_Filtered.Count : (int?)null);
            builder.AddAttribute(12, "TabContent", (RenderFragment)(title => RenderTabTitle(title, 0, "/img/Preview.png", "Under Review", Justify.FlexStart)));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
            {
                if (ViewModel?.InReview_Filtered == null || ViewModel.InReview_Filtered.Count == 0)
                {
                    content.AddMarkupContent(0, "<div class=\"pa-3\"><span>No incidents are under review</span></div>");
                    return;
                }
                content.OpenComponent<MudStack>(1);
                content.AddComponentParameter(2, "Row", true);
                content.AddComponentParameter(3, "Class", "py-3");
                content.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
                {
                    RenderSectionTitle(header, 0, "Incidents under review", " Under-review incidents will not create new active incidents for the same incident");
                    header.OpenComponent<MudSpacer>(1);
                    header.CloseComponent();
                    // Unlike the Active tab, this button is rendered for every source.
                    RenderMarkAllButton(header, 2, "Mark all incidents as resolved", "Mark all as resolved", () => btn_MarkAllAsResolved_Click(IncidentStates.InReview));
                }));
                content.CloseComponent();
                RenderIncidentList(content, 5, ViewModel.InReview_Filtered, IncidentStates.InReview);
            }));
            builder.CloseComponent();

            // Resolved
            if (IncidentSource == IncidentViewerViewModel.eIncidentSource.QuantumSpace)
            {
                builder.OpenComponent<MudTabPanel>(20);
                builder.AddComponentParameter(21, "BadgeData", ViewModel?.Resolved_Filtered?.Count > 0 ? ViewModel.Resolved_Filtered.Count : (int?)null);
                builder.AddComponentParameter(22, "BadgeColor", Color.Success);
                builder.AddAttribute(23, "TabContent", (RenderFragment)(title => RenderTabTitle(title, 0, "/img/GreenTick.png", "Resolved", Justify.FlexStart)));
                builder.AddAttribute(24, "ChildContent", (RenderFragment)(content =>
                {
                    if (ViewModel?.Resolved_Filtered == null || ViewModel.Resolved_Filtered.Count == 0)
                    {
                        content.AddMarkupContent(0, "<div class=\"pa-3\"><span>No incidents are marked as resolved</span></div>");
                        return;
                    }
                    content.OpenComponent<MudStack>(1);
                    content.AddComponentParameter(2, "Row", true);
                    content.AddComponentParameter(3, "Class", "py-3");
                    content.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
                    {
                        RenderSectionTitle(header, 0, "Resolved incidents", " Resolved incidents will be automatically archived on next deployment");
                        header.OpenComponent<MudSpacer>(1);
                        header.CloseComponent();
                        // Here the bulk action moves Resolved incidents to Archived instead of
                        // resolving them.
                        RenderMarkAllButton(header, 2, "Mark all incidents as archived", "Mark all as archived", () => btn_MarkAllAsArchived_Click(IncidentStates.Resolved));
                    }));
                    content.CloseComponent();
                    RenderIncidentList(content, 5, ViewModel.Resolved_Filtered, IncidentStates.Resolved);
                }));
                builder.CloseComponent();
            }

            // Archived
            builder.OpenComponent<MudTabPanel>(30);
            builder.AddComponentParameter(31, "BadgeData", ViewModel?.Archived_Filtered?.Count > 0 ? ViewModel.Archived_Filtered.Count : (int?)null);
            builder.AddComponentParameter(32, "BadgeColor", Color.Default);
            builder.AddAttribute(33, "TabContent", (RenderFragment)(title => RenderTabTitle(title, 0, "/img/Archives.png", "Archived", Justify.FlexStart)));
            builder.AddAttribute(34, "ChildContent", (RenderFragment)(content =>
            {
                if (ViewModel?.Archived_Filtered == null || ViewModel.Archived_Filtered.Count == 0)
                {
                    content.AddMarkupContent(0, "<div class=\"pa-3\"><span>No incidents are archived</span></div>");
                    return;
                }
                content.OpenComponent<MudStack>(1);
                content.AddComponentParameter(2, "Row", true);
                content.AddComponentParameter(3, "Class", "py-3");
                content.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
                {
                    // The Archived header has no mark-all button. Clearing archived incidents is
                    // done by the toolbar's Purge Archived button.
                    header.AddMarkupContent(0, "<span style=\"opacity: 0.9; font-size: 24px;\">Archived incidents</span><br>");
                }));
                content.CloseComponent();
                RenderIncidentList(content, 5, ViewModel.Archived_Filtered, IncidentStates.Archived);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// OpenRegion gives the helper its own sequence space, so its internal 0 to 5 numbers
        /// cannot clash with the caller's, whatever sequence it is given.
        /// </summary>
        private void RenderTabTitle(RenderTreeBuilder builder, int sequence, string image, string title, Justify justify)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudStack>(0);
            builder.AddComponentParameter(1, "Row", true);
            builder.AddComponentParameter(2, "AlignItems", (AlignItems?)AlignItems.Stretch);
            builder.AddComponentParameter(3, "Justify", (Justify?)justify);
            builder.AddComponentParameter(4, "Spacing", 2);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                // image and title are placed into raw markup as given.
                content.AddMarkupContent(0, $"<img src=\"{image}\" width=\"28\" height=\"28\" style=\"margin: auto 0px;\">");
                content.AddMarkupContent(1, $"<span style=\"font-size:16px; margin: auto 0px\">{title}</span>");
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Uses a region in the same way as RenderTabTitle. The description is drawn smaller and
        /// dimmer under the title.
        /// </summary>
        private void RenderSectionTitle(RenderTreeBuilder builder, int sequence, string title, string description)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudStack>(0);
            builder.AddComponentParameter(1, "Spacing", 0);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(0, $"<span style=\"opacity: 0.9; font-size: 24px;\">{title}</span><br>");
                content.AddMarkupContent(1, $"<span style=\"margin-left:10px; opacity: 0.65; font-size: 11px; margin-top:-10px;\">{description}</span>");
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Creating the EventCallback with this as receiver makes Blazor re-render this component
        /// once the returned task completes.
        /// </summary>
        private void RenderMarkAllButton(RenderTreeBuilder builder, int sequence, string toolTip, string text, Func<Task> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "StartIcon", MarkAllIcon);
            builder.AddComponentParameter(2, "Variant", Variant.Text);
            builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddComponentParameter(4, "ToolTip", toolTip);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every IncidentItem uses the same sequence numbers inside the loop and has no key, so
        /// Blazor matches items by position between renders.
        /// </summary>
        private void RenderIncidentList(RenderTreeBuilder builder, int sequence, IEnumerable<IncidentViewerViewModel.IncidentMV> incidents, IncidentStates category)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudExpansionPanels>(0);
            // MultiExpansion allows several incidents to stay open at once, including the one
            // preselected by InitExpanded.
            builder.AddComponentParameter(1, "MultiExpansion", true);
            builder.AddComponentParameter(2, "Class", "width100");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                foreach (var incident in incidents)
                {
                    content.OpenComponent<IncidentItem>(0);
                    content.AddComponentParameter(1, "BusyPage", BusyPage);
                    content.AddComponentParameter(2, "Channel", Channel);
                    content.AddComponentParameter(3, "IncidentSource", IncidentSource);
                    content.AddComponentParameter(4, "QuantumSpaceId", QuantumSpaceId);
                    // category tells the item which tab, and so which state list, it is shown
                    // under.
                    content.AddComponentParameter(5, "Category", category);
                    // Lets an item's action trigger a re-render of the whole viewer, so badges and
                    // lists reflect the change.
                    content.AddComponentParameter(6, "OnActionPerformed", EventCallback.Factory.Create(this, OnActionPerformed));
                    // The same view model instance is shared by every item and this component.
                    content.AddComponentParameter(7, "ViewModel", ViewModel);
                    content.AddComponentParameter(8, "incident", incident);
                    content.CloseComponent();
                }
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
