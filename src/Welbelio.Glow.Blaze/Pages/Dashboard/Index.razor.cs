/*
 * Renders a dashboard page for one quantum space, addressed by a numeric id in the route and shown
 * only to authorized users. On initialization it starts a busy operation, sets up the space,
 * pushes a breadcrumb titled with the space name, loads the view model and marks the page
 * initialized. If any step fails it shows the error and navigates back. The render tree is built
 * by hand: a title bar with refresh, a toolbar in full and compact forms, a status HUD, and a tab
 * strip. Toolbar buttons navigate to sibling pages using their BuildURI helpers. Messages on the
 * system channel re-query incident status and re-render.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components.Toolbar;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Blaze.Components.Analytics;
using Welbelio.Glow.Blaze.Components.HealthChecksInspector;
using Welbelio.Glow.Blaze.Pages.Dashboard.Deploy;
using Welbelio.Glow.Blaze.Pages.Dashboard.EntityViewers;
using Welbelio.Glow.Blaze.Pages.Dashboard.Incidents;
using Welbelio.Glow.Blaze.Pages.Dashboard.Logs;
using Welbelio.Glow.Blaze.Pages.Dashboard.Manage;
using Welbelio.Glow.Blaze.Pages.Dashboard.Services;
using Welbelio.SPChannel.Channels;
using System;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Dashboard
{
    /// <summary>
    /// The route constraint only matches a numeric segment, and that value is bound to the
    /// QuantumSpace parameter.
    /// </summary>
    [Authorize]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard")]
    public class Index : PageBase<MainViewModel>
    {
        [Inject] private ILogger<Index>? logger { get; set; }

        /// <summary>
        /// Builds the link from the same segments as the route template, so other pages can link
        /// here without repeating the literal path.
        /// </summary>
        public static string BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri(["QuantumSpace", QuantumSpace, "Dashboard", ]);

        /// <summary>
        /// Hands the page itself and the shared ConnectionManager to the view model that the page
        /// reads through ViewModel.
        /// </summary>
        protected override MainViewModel ConstructViewModel() => new(this, ConnectionManager);


        /// <summary>
        /// Inline SVG markup is used as the breadcrumb icon. The disabled variant below has the
        /// same path with a color attribute added, and it replaces this one after loading if the
        /// space is not enabled.
        /// </summary>
        const string SpaceDashboard = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M11,21H5c-1.1,0-2-0.9-2-2V5c0-1.1,0.9-2,2-2h6V21z M13,21h6c1.1,0,2-0.9,2-2v-7h-8V21z M21,10V5c0-1.1-0.9-2-2-2h-6v7H21z\"/>";
        const string SpaceDashboardDisabled = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path color=\"red\" d=\"M11,21H5c-1.1,0-2-0.9-2-2V5c0-1.1,0.9-2,2-2h6V21z M13,21h6c1.1,0,2-0.9,2-2v-7h-8V21z M21,10V5c0-1.1-0.9-2-2-2h-6v7H21z\"/>";

        /// <summary>
        /// Inline SVG markup is used as the icon for each tab built in BuildTabPanels.
        /// </summary>
        const string TimelineIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.1,0,2-0.9,2-2V5C21,3.9,20.1,3,19,3z M12,17H6v-2h6V17z M15,13H9v-2h6V13 z M18,9h-6V7h6V9z\"/></g>";
        const string MetricsIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20.38 8.57l-1.23 1.85a8 8 0 0 1-.22 7.58H5.07A8 8 0 0 1 15.58 6.85l1.85-1.23A10 10 0 0 0 3.35 19a2 2 0 0 0 1.72 1h13.85a2 2 0 0 0 1.74-1 10 10 0 0 0-.27-10.44zm-9.79 6.84a2 2 0 0 0 2.83 0l5.66-8.49-8.49 5.66a2 2 0 0 0 0 2.83z\"/>";
        const string HealthChecksIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M10.5,13H8v-3h2.5V7.5h3V10H16v3h-2.5v2.5h-3V13z M12,2L4,5v6.09c0,5.05,3.41,9.76,8,10.91c4.59-1.15,8-5.86,8-10.91V5L12,2 z\"/>";
        const string AnalyticsIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 3H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zM9 17H7v-5h2v5zm4 0h-2v-3h2v3zm0-5h-2v-2h2v2zm4 5h-2V7h2v10z\"/>";
        const string LogChartsIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 2v20c-5.07-.5-9-4.79-9-10s3.93-9.5 9-10zm2.03 0v8.99H22c-.47-4.74-4.24-8.52-8.97-8.99zm0 11.01V22c4.74-.47 8.5-4.25 8.97-8.99h-8.97z\"/>";

        [Parameter] public long QuantumSpace { get; set; }
        /// <summary>
        /// Holds the selected tab. ActivePanelIndexChanged writes it back, so each re-render keeps
        /// the chosen tab instead of resetting to index 0.
        /// </summary>
        private int panelIndex { get; set; } = 0;
        /// <summary>
        /// Copied from the Registry during initialization, and it hides the Metrics tab when true.
        /// Until then it is false, so a first render includes Metrics.
        /// </summary>
        private bool IsVirtual { get; set; } = false;
        /// <summary>
        /// Replaced during initialization with a title that includes the space name; until then
        /// this default is shown.
        /// </summary>
        private string Title { get; set; } = "Dashboard";
        private bool ShowServiceBadge => ViewModel!.HasUnhealthyService || ViewModel!.HasDisabledService;
        /// <summary>
        /// An unhealthy service takes precedence over a disabled one. For example, if both flags
        /// are true the color is Error, and if only the disabled flag is true it is Warning.
        /// Default only applies when neither is set, which is also when ShowServiceBadge hides the
        /// dot.
        /// </summary>
        private Color ServiceBadgeColor => ViewModel!.HasUnhealthyService ? Color.Error : ViewModel!.HasDisabledService ? Color.Warning : Color.Default;

#pragma warning disable BL0005 // Component parameter should not be set outside of its component.
        protected override async Task OnInitializedAsync()
#pragma warning restore BL0005 // Component parameter should not be set outside of its component.
        {
            // Called before the try block, so the EndOperation in the finally block only pairs
            // with an operation that actually started.
            await StartOperation(null);

            try
            {
                BusyStatusMsg = "Setting up Quantum Space...";

                // Awaited before the Registry reads below, so the name and virtual flag are read
                // after the space has been set up.
                await EnsureQuantumSpace(QuantumSpace);

                // The assignment expression sets Title and also supplies it as the breadcrumb
                // text. The returned node is kept so its icon can be changed later.
                BreadcrumbNode breadcrumb = PushBreadcrumbMudIcon(Title = $"Dashboard [{Registry.qSpaceName}]", SpaceDashboard);

                IsVirtual = Registry.qSpaceIsVirtual;

                // Falls back to a completed task when there is no view model, because awaiting a
                // null Task would throw a NullReferenceException.
                await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
                // The enabled flag is checked only after LoadAsync. The node's icon is changed in
                // place, and UpdateListeners is then called to publish the change.
                if (ViewModel is not null && !ViewModel.IsQuantumSpaceEnabled)
                {
                    breadcrumb.MudIcon = SpaceDashboardDisabled;
                    BreadcrumbService.UpdateListeners();
                }

                // Only reached when every step above succeeded.
                MarkInitialized();
            }
            catch (Exception e)
            {
                await ShowOperationError(e);
                // The error is shown first, and then the page leaves.
                await GoBack();
            }
            finally
            {
                // Runs on both success and failure, ending the operation begun before the try
                // block.
                await EndOperation();
            }
        }

        /// <summary>
        /// Each click handler only builds the target page's URI for the current space and
        /// navigates. The Task-returning signature matches the Func&lt;Task&gt; that
        /// AddDashboardButton expects.
        /// </summary>
        private async Task btn_Deploy_Click()
        {
            NavigationManager.NavigateTo(DeployPage.BuildURI_Full(QuantumSpace));
        }

        private async Task btn_DeployConfigs_Click()
        {
            NavigationManager.NavigateTo(DeployPage.BuildURI_Configs(QuantumSpace));
        }

        private async Task btn_Incidents_Click()
        {
            NavigationManager.NavigateTo(Incidents.Index.BuildURI(QuantumSpace));
        }

        private async Task btn_Entities_Click()
        {
            NavigationManager.NavigateTo(EntityViewers.Index.BuildURI(QuantumSpace));
        }

        private async Task btn_ServiceGroups_Click()
        {
            NavigationManager.NavigateTo(ServiceGroupsPage.BuildURI(QuantumSpace));
        }

        private async Task btn_Hologram_Click()
        {
            NavigationManager.NavigateTo(HologramPage.BuildURI(QuantumSpace));
        }

        private async Task btn_Archives_Click()
        {
            NavigationManager.NavigateTo(Archives.Index.BuildURI(QuantumSpace));
        }

        private async Task btn_Services_Click()
        {
            NavigationManager.NavigateTo(Services.Index.BuildURI(QuantumSpace));
        }

        private async Task btn_Logs_Click()
        {
            NavigationManager.NavigateTo(Logs.Index.BuildURI(QuantumSpace));
        }

        private async Task btn_Manage_Click()
        {
            NavigationManager.NavigateTo(Manage.Index.BuildURI(QuantumSpace));
        }

        private async Task btn_Application_Click()
        {
            NavigationManager.NavigateTo(App.Index.BuildURI(QuantumSpace));
        }

        /// <summary>
        /// The message content is ignored, so any system channel message triggers a refresh. The
        /// work is queued through InvokeAsync onto the component's dispatcher, and the task is
        /// discarded, so this handler returns without waiting. Exceptions from the refresh are
        /// caught inside the lambda.
        /// </summary>
        public async override ValueTask Handle_SystemChannel_MessageReceived(Base.Blaze.ViewModels.IChannel channel, SPChannel.IConnection Connection, CommonRPCChannel Channel, object Message)
        {
            _ = InvokeAsync(async () =>
            {
                try
                {
                    await (ViewModel?.RefreshIncidentStatus() ?? Task.CompletedTask);
                    // Needed because this update does not come from a UI event, so nothing else
                    // triggers a re-render.
                    StateHasChanged();
                }
                catch { }
            });
        }

        /// <summary>
        /// The sequence numbers are fixed per call site so the renderer can match elements between
        /// renders. They must stay unique and increasing within this method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Title", Title);
            builder.AddComponentParameter(2, "HasRefresh", true);
            // The refresh button calls the inherited Refresh method, with the page as the callback
            // receiver.
            builder.AddComponentParameter(3, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, Refresh));
            builder.CloseComponent();

            builder.OpenComponent<Toolbar>(4);
            // The Toolbar receives two fragments: a short button set for compact layouts and the
            // full set.
            builder.AddAttribute(5, "CompactContent", (RenderFragment)BuildCompactToolbar);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildToolbar);
            builder.CloseComponent();

            builder.OpenComponent<QuantumSpaceHUD>(7);
            builder.AddComponentParameter(8, "BusyPage", this);
            builder.AddComponentParameter(9, "Channel", ConnectionManager);
            builder.AddComponentParameter(10, "QuantumSpaceId", QuantumSpace);
            builder.CloseComponent();

            builder.OpenComponent<MudTabs>(11);
            builder.AddComponentParameter(12, "Elevation", 2);
            builder.AddComponentParameter(13, "Outlined", true);
            builder.AddComponentParameter(14, "Rounded", true);
            builder.AddComponentParameter(15, "Border", true);
            builder.AddComponentParameter(16, "ApplyEffectsToContainer", true);
            builder.AddComponentParameter(17, "Class", "py-1");
            builder.AddComponentParameter(18, "PanelClass", "pa-0");
            builder.AddComponentParameter(19, "ActivePanelIndex", panelIndex);
            // Together with ActivePanelIndex, this forms a two-way binding with panelIndex.
            builder.AddComponentParameter(20, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, (int value) => { panelIndex = value; }));
            builder.AddAttribute(21, "ChildContent", (RenderFragment)BuildTabPanels);
            builder.CloseComponent();
        }

        private void BuildCompactToolbar(RenderTreeBuilder builder)
        {
            // The siren icon is chosen from the current incident state on every render, so a
            // refresh after a channel message can change it.
            AddDashboardButton(builder, 0, BlazorHelpers.getIncidentSirenIcon(ViewModel!.Incident), "Incidents", btn_Incidents_Click, AddIncidentParameters);
            AddDashboardButton(builder, 1, "/img/Logs.png", "Logs", btn_Logs_Click);
            AddDashboardButton(builder, 2, "/img/Service.png", "Services", btn_Services_Click, AddServiceBadgeParameters);
            AddDashboardButton(builder, 3, "/img/app.png", "Application", btn_Application_Click);
            AddDashboardButton(builder, 4, "/img/hologram.png", "Hologram", btn_Hologram_Click);
        }

        private void BuildToolbar(RenderTreeBuilder builder)
        {
            // Full Deploy only appears when deploying is allowed. Its sequence number 0 is simply
            // absent otherwise, which the fixed numbering tolerates.
            if (PlatformServices.CanDeploy)
                AddDashboardButton(builder, 0, "/img/Deploy.png", "Full Deploy", btn_Deploy_Click);

            builder.AddMarkupContent(1, "<div style=\"width:8px;\"></div>");
            // The tooltip uses sequence 4, which falls between OnClick (3) and IconSize (10)
            // inside AddDashboardButton's region, so it does not clash with the helper's own
            // numbers.
            AddDashboardButton(builder, 2, "/img/DeployConfigs.png", "Deploy Configs", btn_DeployConfigs_Click, b => b.AddComponentParameter(4, "ToolTip", "Deploy new Configurations"));
            AddToolbarDivider(builder, 3);
            AddDashboardButton(builder, 4, BlazorHelpers.getIncidentSirenIcon(ViewModel!.Incident), "Incidents", btn_Incidents_Click, AddIncidentParameters);
            AddDashboardButton(builder, 5, "/img/Logs.png", "Logs", btn_Logs_Click);
            // Passing false sets HasVertical explicitly. Omitting the argument leaves the
            // parameter unset, so the divider keeps its own default.
            AddToolbarDivider(builder, 6, false);
            AddDashboardButton(builder, 7, "/img/hologram.png", "Hologram", btn_Hologram_Click);
            AddToolbarDivider(builder, 8);
            AddDashboardButton(builder, 9, "/img/Service.png", "Services", btn_Services_Click, AddServiceBadgeParameters);
            AddToolbarDivider(builder, 10, false);
            AddDashboardButton(builder, 11, "/img/app.png", "Application", btn_Application_Click);

            // MudSpacer takes up the free width, pushing the Entities through Manage group to the
            // far end of the toolbar.
            builder.OpenComponent<MudSpacer>(12);
            builder.CloseComponent();

            AddToolbarDivider(builder, 13);
            AddDashboardButton(builder, 14, "/img/Entity.png", "Entities", btn_Entities_Click);
            AddToolbarDivider(builder, 15, false);
            AddDashboardButton(builder, 16, "/img/service_groups.png", "Service Groups", btn_ServiceGroups_Click);
            AddToolbarDivider(builder, 17, false);
            AddDashboardButton(builder, 18, "/img/Archives.png", "Archives", btn_Archives_Click);
            AddToolbarDivider(builder, 19, false);
            AddDashboardButton(builder, 20, "/img/gear.png", "Manage", btn_Manage_Click);
        }

        /// <summary>
        /// The tab order is Timeline, Metrics (only for non-virtual spaces), Health Checks,
        /// Analytics and Log Charts. Because panelIndex is positional, the same index maps to
        /// different tabs: index 2 is Health Checks for a normal space but Analytics for a virtual
        /// one.
        /// </summary>
        private void BuildTabPanels(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudTabPanel>(0);
            builder.AddComponentParameter(1, "Text", "Timeline");
            builder.AddComponentParameter(2, "Icon", TimelineIcon);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TimelineViewer>(0);
                content.AddComponentParameter(1, "BusyPage", this);
                content.AddComponentParameter(2, "Channel", ConnectionManager);
                content.AddComponentParameter(3, "QuantumSpaceId", (long?)QuantumSpace);
                content.AddComponentParameter(4, "UserId", null);
                content.CloseComponent();
            }));
            builder.CloseComponent();

            if (!IsVirtual)
            {
                builder.OpenComponent<MudTabPanel>(4);
                builder.AddComponentParameter(5, "Text", "Metrics");
                builder.AddComponentParameter(6, "Icon", MetricsIcon);
                builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<QuantumSpaceMetricsViewer>(0);
                    content.AddComponentParameter(1, "BusyPage", this);
                    content.AddComponentParameter(2, "Channel", ConnectionManager);
                    content.AddComponentParameter(3, "QuantumSpaceId", QuantumSpace);
                    content.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<MudTabPanel>(8);
            builder.AddComponentParameter(9, "Text", "Health Checks");
            builder.AddComponentParameter(10, "Icon", HealthChecksIcon);
            builder.AddComponentParameter(11, "BadgeColor", Color.Error);
            // The badge is refreshed from the view model on each render of the tabs.
            builder.AddComponentParameter(12, "BadgeData", ViewModel!.UnhealthyEndpointBadge);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<Inspector>(0);
                content.AddComponentParameter(1, "BusyPage", this);
                content.AddComponentParameter(2, "Channel", ConnectionManager);
                content.AddComponentParameter(3, "QuantumSpaceId", QuantumSpace);
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudTabPanel>(14);
            builder.AddComponentParameter(15, "Text", "Analytics");
            builder.AddComponentParameter(16, "Icon", AnalyticsIcon);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(content =>
            {
                // Unlike the other panels, AnalyticsViewer is given no space id, only the busy
                // page and the channel.
                content.OpenComponent<AnalyticsViewer>(0);
                content.AddComponentParameter(1, "BusyPage", this);
                content.AddComponentParameter(2, "Channel", ConnectionManager);
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudTabPanel>(18);
            builder.AddComponentParameter(19, "Text", "Log Charts");
            builder.AddComponentParameter(20, "Icon", LogChartsIcon);
            builder.AddAttribute(21, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<LogsGraph>(0);
                content.AddComponentParameter(1, "BusyPage", this);
                content.AddComponentParameter(2, "Channel", ConnectionManager);
                content.AddComponentParameter(3, "QuantumSpaceId", QuantumSpace);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequences 4 to 6 so it fits between OnClick and IconSize in AddDashboardButton. The
        /// icon flickers while an incident is present.
        /// </summary>
        private void AddIncidentParameters(RenderTreeBuilder builder)
        {
            builder.AddComponentParameter(4, "FlickerIcon", BlazorHelpers.hasIncident(ViewModel!.Incident));
            builder.AddComponentParameter(5, "BadgeData", ViewModel!.ActiveIncidentsBasgeData);
            builder.AddComponentParameter(6, "BadgeColor", Color.Error);
        }

        /// <summary>
        /// Also uses sequences 4 and 5, matching the slot that AddDashboardButton leaves for extra
        /// parameters.
        /// </summary>
        private void AddServiceBadgeParameters(RenderTreeBuilder builder)
        {
            builder.AddComponentParameter(4, "BadgeDot", ShowServiceBadge);
            builder.AddComponentParameter(5, "BadgeColor", ServiceBadgeColor);
        }

        /// <summary>
        /// OpenRegion gives each button its own sequence space, so the inner numbers 0 to 11 can
        /// repeat across buttons while the outer sequence identifies the button. extraParameters
        /// runs between 3 and 10, so callers must use increasing numbers from 4 to 9. Creating the
        /// callback with this page as the receiver re-renders the page after a click.
        /// </summary>
        private void AddDashboardButton(RenderTreeBuilder builder, int sequence, string icon, string text, Func<Task> onClick, Action<RenderTreeBuilder>? extraParameters = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DashboardButton>(0);
            builder.AddComponentParameter(1, "Icon", icon);
            builder.AddComponentParameter(2, "Text", text);
            builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            extraParameters?.Invoke(builder);
            builder.AddComponentParameter(10, "IconSize", 34);
            builder.AddComponentParameter(11, "FontSize", 13);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps the divider in its own region, like the buttons, so it can take a single outer
        /// sequence number. HasVertical is only passed when a value is given.
        /// </summary>
        private static void AddToolbarDivider(RenderTreeBuilder builder, int sequence, bool? hasVertical = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ToolbarDivider>(0);
            if (hasVertical.HasValue)
                builder.AddComponentParameter(1, "HasVertical", hasVertical.Value);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
