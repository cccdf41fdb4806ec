/*
 * Shows an app state machine bucket on an authorized route. The bucket id comes from the path, and
 * an optional display name and a preselected state machine id come from the query string.
 * Initialization sets up the Quantum Space, pushes a breadcrumb and loads the view model, and goes
 * back if any step fails. The render tree hosts an AppStateMachineBucketViewer and captures a
 * reference to it, and the title's refresh button uses that reference to reload the viewer.
 */
using System;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppStateMachines;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Logging;
using MudBlazor;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppStateMachines
{
    [Authorize]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/App/AppStateMachines/{BucketId:long}")]
    public class ViewPage : PageBase<ViewViewModel>
    {
        /// <summary>
        /// Builds the link without a preselected state machine; FSMId is left out of the query, so
        /// the page's FSMId keeps its default value.
        /// </summary>
        public static string BuildURI(long QuantumSpace, long bucketId, string? bucketDisplayName = null)
        {
            return BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppStateMachines", bucketId }, ("BucketDisplayName", bucketDisplayName));
        }
        
        /// <summary>
        /// Builds the same path as the other overload plus an FSMId query value, which binds to
        /// FSMId and is passed to the viewer as InitSelectedFSMId.
        /// </summary>
        public static string BuildURI(long QuantumSpace, long bucketId, Guid fsmId, string? bucketDisplayName = null)
        {
            return BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppStateMachines", bucketId }, ("BucketDisplayName", bucketDisplayName), ("FSMId", fsmId));
        }
        

        [Inject] private ILogger<ViewPage> logger { get; set; }
        
        [Parameter]
        public long QuantumSpace { get; set; }
        [Parameter]
        public long BucketId { get; set; }

        [Parameter, SupplyParameterFromQuery]
        public string? BucketDisplayName { get; set; }
        
        [Parameter, SupplyParameterFromQuery] 
        public Guid FSMId { get; set; }

        private Components.AppStateMachines.AppStateMachineBucketViewer viewer { get; set; }
        
        protected override ViewViewModel ConstructViewModel()
        {
            return new ViewViewModel(this, ConnectionManager, BucketId);
        }


        protected override async Task OnInitializedAsync()
        {
            // StartOperation is matched by EndOperation in finally, so the busy state is cleared
            // on both success and failure.
            await StartOperation();
            try
            {
                BusyStatusMsg = "Setting up Quantum Space...";
                await EnsureQuantumSpace(this.QuantumSpace);
                // The label falls back to '#' plus the id when BucketDisplayName is null or
                // TrimOrNull yields null; for example, BucketId 42 with no name gives '#42'. The
                // title applies the same rule.
                PushBreadcrumb(BucketDisplayName?.TrimOrNull() ?? $"#{BucketId}");
                await (this.ViewModel?.LoadAsync() ?? Task.CompletedTask);
                MarkInitialized();
            }
            catch (Exception ex)
            {
                await this.ShowOperationError(ex);
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        #region Refresh

        /// <summary>
        /// viewer is set only by the reference capture during rendering, so before the first render
        /// it is null and the click just awaits a completed task.
        /// </summary>
        private async Task btn_Refresh_Click()
        {
            await (viewer?.Reload() ?? Task.CompletedTask);
        }

        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", "/img/AppFSM.png");
            builder.AddComponentParameter(2, "Title", "Bucket: " + (BucketDisplayName?.TrimOrNull() ?? $"#{BucketId}"));
            builder.AddComponentParameter(3, "HasRefresh", true);
            builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\r\n\r\n\r\n ");
            builder.OpenElement(6, "div");
            // Lays out the content as a flex column whose minimum height is the parent's full
            // height less 70px.
            builder.AddAttribute(7, "style", "display: flex; flex-direction: column; min-height: calc(100% - 70px);");
            // Adds the scope attribute that CSS isolation matches, so this component's scoped
            // styles apply to the div.
            builder.AddAttribute(8, "b-h6ern4x4rr");
            builder.OpenComponent<Components.AppStateMachines.AppStateMachineBucketViewer>(9);
            builder.AddComponentParameter(10, "BusyPage", this);
            builder.AddComponentParameter(11, "Channel", ConnectionManager);
            builder.AddComponentParameter(12, "QuantumSpaceId", QuantumSpace);
            builder.AddComponentParameter(13, "BucketId", BucketId);
            builder.AddComponentParameter(14, "BucketName", BucketDisplayName);
            // Hands over the query-supplied FSMId so the viewer can start with that state machine
            // selected.
            builder.AddComponentParameter(15, "InitSelectedFSMId", FSMId);
            // Stores the rendered viewer instance in viewer, which btn_Refresh_Click needs in
            // order to call Reload.
            builder.AddComponentReferenceCapture(16, value => viewer = (Components.AppStateMachines.AppStateMachineBucketViewer)value);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
