/*
 * Serves the incidents dashboard of one quantum space, routed by its numeric id, and hands the
 * listing itself to an IncidentViewer component. The static BuildURI overloads build links to this
 * route. They can carry an incident id or a service-name filter as query values, which Blazor
 * binds back onto SelectedIncidentId and Filter_ServiceName. Initialization ensures the quantum
 * space and pushes a breadcrumb inside a busy operation. Rendering passes the route and query
 * values straight to the viewer.
 */
#nullable disable
namespace Welbelio.Glow.Blaze.Pages.Dashboard.Incidents
{
    using System;
    using System.Text.Json;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.WebUtilities;
    using Microsoft.Extensions.Logging;
    using MudBlazor;
    using SPChannel = Welbelio.SPChannel;
    using Welbelio.Glow.Base.Blaze.ViewModels;
    using Welbelio.Glow.Base.Blaze.ViewModels.Components;
    using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Incidents;

    [Authorize]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Incidents")]
    public class Index : 
        Welbelio.Glow.Base.GUI.PageBase<Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Incidents.MainViewModel>
    {
        public static string BuildURI(long QuantumSpace)
            => Welbelio.Glow.Base.GUI.BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Incidents" }, Array.Empty<(string, object)>());

        /// <summary>
        /// The query key is "id", matching SupplyParameterFromQuery(Name = "id") on
        /// SelectedIncidentId; for example BuildURI(5, 42) links to quantum space 5 with id=42, so
        /// the viewer receives 42 as its selected incident.
        /// </summary>
        public static string BuildURI(long QuantumSpace, long IncidentId)
            => Welbelio.Glow.Base.GUI.BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Incidents" }, new (string, object)[] { ("id", IncidentId.ToString()) });

        /// <summary>
        /// Filter_ServiceName has no explicit query Name on its property, so it binds by the
        /// property's own name, and the key here must keep that exact spelling.
        /// </summary>
        public static string BuildURI(long QuantumSpace, string ServiceName)
            => Welbelio.Glow.Base.GUI.BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Incidents" }, new (string, object)[] { ("Filter_ServiceName", ServiceName) });

        [Inject]
        private ILogger<Index> logger { get; set; }

        [Parameter]
        public long QuantumSpace { get; set; }

        [Parameter]
        [SupplyParameterFromQuery(Name = "id")]
        public long? SelectedIncidentId { get; set; }

        [Parameter]
        [SupplyParameterFromQuery]
        public string Filter_ServiceName { get; set; }

        protected override MainViewModel ConstructViewModel()
            => new MainViewModel(this, this.ConnectionManager);

        /// <summary>
        /// StartOperation runs before the try so the finally's EndOperation pairs with it;
        /// MarkInitialized is reached only after the quantum space is set up and the breadcrumb
        /// pushed, and any failure instead shows the error and navigates back.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await StartOperation(null, "");
            try
            {
                BusyStatusMsg = $"Setting up Quantum Space...";
                await this.EnsureQuantumSpace(this.QuantumSpace);

                PushBreadcrumb("Incidents", "/img/Siren_On_White.png");

                MarkInitialized();
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
                await GoBack();
            }
            finally { await EndOperation(); }
        }

        async Task btn_Refresh_Click()
            => await this.Refresh();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Welbelio.Glow.Blaze.Components.PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", "/img/Siren_On_White.png");
            builder.AddComponentParameter(2, "Title", "Incidents");
            builder.AddComponentParameter(3, "HasRefresh", true);
            builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
            // The back control is offered only when Registry.IsNotInAgent is true.
            builder.AddComponentParameter(5, "AllowBack", Registry.IsNotInAgent);
            builder.CloseComponent();

            builder.OpenComponent<Welbelio.Glow.Blaze.Components.Incidents.IncidentViewer>(7);
            builder.AddComponentParameter(8, "BusyPage", this);
            builder.AddComponentParameter(9, "Channel", this.ConnectionManager);
            // The viewer gets a link to the incident-filters page of the same quantum space.
            builder.AddComponentParameter(10, "IncidentFiltersURI", IncidentFilters.Index.BuildURI(QuantumSpace));
            builder.AddComponentParameter(11, "IncidentSource", IncidentViewerViewModel.eIncidentSource.QuantumSpace);
            builder.AddComponentParameter(12, "QuantumSpaceId", (long?)QuantumSpace);
            // Both values come from the query string and are null when the page is opened through
            // the plain BuildURI(long) link.
            builder.AddComponentParameter(13, "SelectedIncidentId", SelectedIncidentId);
            builder.AddComponentParameter(14, "Filter_ServiceName", Filter_ServiceName);
            builder.CloseComponent();
        }
    }
}
