using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppJobs;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Blaze.Components.AppJobs;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppJobs;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/App/AppJobs/{QueueId:long}/Job/{JobId:guid}")]
public class ViewPage : PageBase<ViewViewModel>
{
    /// <summary>
    /// Segments must stay in step with the route template above; the queue name travels as the
    /// QueueName query value.
    /// </summary>
    public static string BuildURI(long QuantumSpace, long QueueId, Guid JobId, string? QueueName)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppJobs", QueueId, "Job", JobId }, ("QueueName", QueueName));

    [Inject] private ILogger<ViewPage> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }
    [Parameter] public long QueueId { get; set; }
    [Parameter] public Guid JobId { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? QueueName { get; set; }

    protected override ViewViewModel ConstructViewModel() => new ViewViewModel(this, ConnectionManager, QueueId);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Job #" + JobId, "/img/app_job.png");
            await ViewModel.LoadAsync();

            MarkInitialized();
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex);
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/app_job.png");
        builder.AddComponentParameter(2, "Title", "Job #" + JobId + " [" + (QueueName ?? "#" + QueueId) + "]");
        builder.CloseComponent();

        builder.OpenComponent<AppJobQueueViewer>(3);
        builder.AddComponentParameter(4, "BusyPage", this);
        builder.AddComponentParameter(5, "Channel", ConnectionManager);
        builder.AddComponentParameter(6, "QuantumSpaceId", QuantumSpace);
        builder.AddComponentParameter(7, "QueueId", QueueId);
        builder.CloseComponent();
    }
}
