/*
 * Serves the authorized route for adding a job to an app job queue. During initialization it
 * prepares the Quantum Space and loads the view model. It then renders a page title and an
 * AppJobCreator, which receives the route ids, the optional queue name from the query string and
 * this page as its busy host. The page navigates back when the creator raises OnCompleted or when
 * initialization throws.
 */
using System;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppJobs;
using Welbelio.Glow.Base.GUI;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Blaze.Components.AppJobs;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppJobs
{
    [Authorize]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/App/AppJobs/{QueueId:long}/Add")]
    public class AddPage : PageBase<ViewViewModel>
    {
        /// <summary>
        /// Builds the link from the same path segments as the route template and passes queueName
        /// as the QueueName query value, which SupplyParameterFromQuery binds back into QueueName.
        /// </summary>
        public static string BuildURI(long QuantumSpace, long QueueId, string? queueName = null)
        {
            return BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppJobs", QueueId, "Add" }, ("QueueName", queueName));
        }
        

        [Inject] private ILogger<AddPage> logger { get; set; }
        
        [Parameter]
        public long QuantumSpace { get; set; }
        [Parameter]
        public long QueueId { get; set; }

        [Parameter, SupplyParameterFromQuery]
        public string? QueueName { get; set; }

        private AppJobQueueViewer viewier { get; set; }
        
        protected override ViewViewModel ConstructViewModel()
        {
            return new ViewViewModel(this, ConnectionManager, QueueId);
        }


        protected override async Task OnInitializedAsync()
        {
            // StartOperation is paired with EndOperation in the finally block, so the busy state
            // ends whether setup succeeds or throws.
            await StartOperation();
            try
            {
                BusyStatusMsg = "Setting up Quantum Space...";
                await EnsureQuantumSpace(this.QuantumSpace);
                PushBreadcrumb("Add");
                // When ViewModel is null, the null-coalescing falls back to a completed task, so
                // the await finishes at once instead of throwing.
                await (this.ViewModel?.LoadAsync() ?? Task.CompletedTask);
                // Reached only after every setup step has succeeded; on an exception the error is
                // shown and the page goes back without being marked initialized.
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

        private async Task OnCompleted()
        {
            await this.GoBack();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed constants that let the renderer diff frames between
            // renders, so a new frame needs its own unused number.
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", "/img/app_job.png");
            builder.AddComponentParameter(2, "Title", "Add job");
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n\r\n");
            builder.OpenComponent<AppJobCreator>(4);
            builder.AddComponentParameter(5, "BusyPage", this);
            builder.AddComponentParameter(6, "Channel", ConnectionManager);
            builder.AddComponentParameter(7, "QuantumSpaceId", QuantumSpace);
            builder.AddComponentParameter(8, "QueueId", QueueId);
            builder.AddComponentParameter(9, "QueueName", QueueName);
            // Wraps OnCompleted with this page as receiver, so when the creator finishes it sends
            // the user back to the previous page.
            builder.AddComponentParameter(10, "OnCompleted", EventCallback.Factory.Create(this, OnCompleted));
            builder.CloseComponent();
        }
    }
}
