/*
 * Shows one incident notification as read-only fields and offers a button that hands the user over
 * to an incident management page. The route's NotificationId goes into the view model when it is
 * constructed. OnInitializedAsync loads that view model inside a progress operation, and rendering
 * shows only the title until an incident is available. The button handler disconnects the current
 * connection, signals an authentication change, and reloads a page chosen from the incident's
 * flags, passing the connection id in the query string.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.GUI.Layouts;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using GUI = Welbelio.Glow.Base.GUI;
using Welbelio.Glow.SDK;
using Welbelio.Glow.Blaze.Shared;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Notifications;

namespace Welbelio.Glow.Blaze.Pages.Notifications
{
    [Layout(typeof(NoLayout))]
    [Route("/Notifications/Incident/{NotificationId:int}")]
    public class IncidentViewer : Base.GUI.PageBase<IncidentViewerViewModel>
    {
	    public static string BuildURI(int id) => Base.GUI.BlazorHelpers.BuildUri("Notifications", "Incident", id.ToString());

        [Inject]
        ILogger<IncidentViewer> logger { get; set; } = default!;


        [Inject]
        Blaze.Services.Authorization.AppAuthenticationStateProvider authenticationStateProvider { get; set; } = default!;

        [Parameter]
        public int NotificationId { get; set; }


        /// <summary>
        /// Null until the view model exists and has loaded an incident; rendering and the click
        /// handler both read the incident through this property.
        /// </summary>
        IncidentViewerViewModel.IncidentViewModel? incident => ViewModel?.Incident;

        /// <summary>
        /// The view model takes the route's NotificationId, so that parameter must already be set
        /// when this runs.
        /// </summary>
        protected override IncidentViewerViewModel ConstructViewModel() =>
            new IncidentViewerViewModel(this, ConnectionManager, NotificationId);

        #region Events

        /// <summary>
        /// EndOperation sits in finally, so the progress state is cleared whether loading succeeds
        /// or throws. A failure shows its message instead of propagating. MarkInitialized is
        /// reached only without an exception, which includes the case where ViewModel is null and
        /// nothing is loaded.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await StartOperation(null, "Loading Connection Profiles...");

            try
            {

                if (ViewModel != null)
                    await ViewModel.LoadAsync();

                MarkInitialized();

            }
            catch (Exception ex)
            {
                await ShowOperationError(ex.Message);
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// A failed disconnect is swallowed so that the authentication notice and the navigation
        /// still run.
        /// </summary>
        async Task viewInLighthouse()
        {
            try
            {
                await ConnectionManager.DisconnectAsync();
            }
            catch
            {
            }

            authenticationStateProvider.NotififyAuthChanged();

            string uri;
            // The flags are tested in priority order, so an incident flagged both QuantumSpace and
            // System goes to the quantum space list, with space id 0 when it is unset. With none
            // of the three flags, the method returns without navigating even though the disconnect
            // has already happened.
            if (incident!.Flags.HasFlag(IncidentFlags.QuantumSpace))
                uri = Dashboard.Incidents.Index.BuildURI(incident.QuantumSpaceId.GetValueOrDefault(), incident.Id);
            else if (incident!.Flags.HasFlag(IncidentFlags.System))
                uri = Admin.Incidents.Index.BuildURI();
            else if (incident!.Flags.HasFlag(IncidentFlags.User))
                uri = Account.Incidents.Index.BuildURI();
            else
                return;

            // forceLoad true makes the browser fetch the URI as a full page load instead of a
            // client-side route change. A missing connection is sent as connectionId=-1.
            NavigationManager.NavigateTo($"{uri}?connectionId={incident?.Connection?.Id ?? -1}", true);
        }
        #endregion

        #region Rendering

        /// <summary>
        /// Each nested RenderFragment lambda writes through its own builder, so sequence numbers
        /// only need to be unique within the fragment that emits them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", Base.GUI.BlazorHelpers.getIncidentSirenIcon(incident?.Type));
            builder.AddComponentParameter(2, "Title", "Incident");
            builder.CloseComponent();

            // Before the incident loads, only the title is rendered, and the icon helper receives
            // a null type.
            if (incident == null)
                return;

            builder.OpenComponent<MudPaper>(3);
            builder.AddComponentParameter(4, "Class", "d-flex pa-1");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudForm>(6);
                paper.AddComponentParameter(7, "Style", "width:100%");
                paper.AddAttribute(8, "ChildContent", (RenderFragment)(form =>
                {
                    form.OpenComponent<MudCard>(9);
                    form.AddAttribute(10, "ChildContent", (RenderFragment)(card =>
                    {
                        card.OpenComponent<MudCardContent>(11);
                        card.AddAttribute(12, "ChildContent", (RenderFragment)buildIncidentFields);
                        card.CloseComponent();

                        card.OpenComponent<MudCardActions>(13);
                        card.AddComponentParameter(14, "Class", "my-4");
                        card.AddAttribute(15, "ChildContent", (RenderFragment)(actions =>
                        {
                            actions.OpenComponent<MudButton>(16);
                            actions.AddComponentParameter(17, "ButtonType", ButtonType.Button);
                            actions.AddComponentParameter(18, "Variant", Variant.Filled);
                            actions.AddComponentParameter(19, "Color", Color.Primary);
                            actions.AddComponentParameter(20, "Class", "ml-auto");
                            // Because this component is passed as the receiver, it re-renders
                            // after viewInLighthouse completes.
                            actions.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, viewInLighthouse));
                            actions.AddAttribute(22, "ChildContent", (RenderFragment)(button => button.AddContent(23, "Manage Incident in Lighthouse")));
                            actions.CloseComponent();
                        }));
                        card.CloseComponent();
                    }));
                    form.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Bases are spaced by 10 because addReadOnlyField uses base through base+6. For example,
        /// Description takes 70–76 and Entity Id starts at 80.
        /// </summary>
        void buildIncidentFields(RenderTreeBuilder builder)
        {
            addReadOnlyField(builder, 0, "Connection Profile", incident?.Connection?.Name, "mb-4");
            addReadOnlyField(builder, 10, "Type", incident?.Type, "my-4");

            // Each source kind uses its own base (20, 30 or 40), so the diff treats them as
            // different elements. Only one of them is emitted, following the same priority order
            // as the navigation.
            if (incident!.Flags.HasFlag(IncidentFlags.QuantumSpace))
                addReadOnlyField(builder, 20, "Source [Quantum Space]", incident?.QuantumSpace, "my-4");
            else if (incident!.Flags.HasFlag(IncidentFlags.System))
                addReadOnlyField(builder, 30, "Source", "*** System ***", "my-4");
            else if (incident!.Flags.HasFlag(IncidentFlags.User))
                addReadOnlyField(builder, 40, "Source", "*** User ***", "my-4");

            addReadOnlyField(builder, 50, "Category", incident?.Category, "my-4");
            addReadOnlyField(builder, 60, "Title", incident?.Title, "my-4");
            // Description and Data pass 5 lines so they render as multi-line fields.
            addReadOnlyField(builder, 70, "Description", incident?.Description, "my-4", 5);
            addReadOnlyField(builder, 80, "Entity Id", incident?.ReportedByEntityId, "my-4");
            addReadOnlyField(builder, 90, "Entity Type", incident?.ReportedByEntityType, "my-4");
            addReadOnlyField(builder, 100, "Service", incident?.TargetService, "my-4");
            addReadOnlyField(builder, 110, "Module", incident?.TargetModule, "my-4");
            addReadOnlyField(builder, 120, "Action", incident?.TargetAction, "my-4");
            addReadOnlyField(builder, 130, "Data Type", incident?.DataTypeClamped, "my-4");
            addReadOnlyField(builder, 140, "Data", incident?.DataClamped, "mt-4", 5);
        }

        /// <summary>
        /// Being generic lets MudTextField&lt;T&gt; receive the value in its own type, without
        /// converting it to string. When lines is zero or negative, sequence+5 is skipped, and the
        /// other parameters keep the same numbers either way.
        /// </summary>
        static void addReadOnlyField<T>(RenderTreeBuilder builder, int sequence, string label, T value, string cssClass, int lines = 0)
        {
            builder.OpenComponent<MudTextField<T>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Value", value);
            builder.AddComponentParameter(sequence + 3, "ReadOnly", true);
            builder.AddComponentParameter(sequence + 4, "Variant", Variant.Outlined);
            if (lines > 0)
                builder.AddComponentParameter(sequence + 5, "Lines", lines);
            builder.AddComponentParameter(sequence + 6, "Class", cssClass);
            builder.CloseComponent();
        }
        #endregion

    }

}
