// The jobs of one queue, newest first, with their type, state and description; Reload fetches
// them again. Written after its sibling AppStateMachineBucketViewer, over the ListJobs request.
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.SPChannel;
using ListJobs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ListJobs;

namespace Welbelio.Glow.Blaze.Components.AppJobs;

public class AppJobQueueViewer : ComponentBase
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long QuantumSpaceId { get; set; }
    [Parameter] public long QueueId { get; set; }

    List<ListJobs.Response.AppJobQueueEntryDescriptor> jobs = new();
    string error;
    bool loaded;

    protected override async Task OnParametersSetAsync()
    {
        if (!loaded)
        {
            loaded = true;
            await Reload();
        }
    }

    public async Task Reload()
    {
        var rsp = await Channel.SendRequestAsync<ListJobs.Response>(new ListJobs.Request()
        {
            QueueId = QueueId,
            SortingRule = ListJobs.Request.SortingRules.Added_New2Old,
            Filter_Completed = true,
            Filter_Pending = true,
            Filter_Scheduled = true,
            Filter_Running = true,
            Filter_Failed = true,
            Filter_Faulted = true,
            Filter_Canceled = true,
            Filter_OneTime = true,
            Filter_Recurring = true,
        });
        if (rsp is not { IsSuccess: true })
        {
            error = "Could not list jobs" + (rsp?.Message is { } m ? Environment.NewLine + m : "");
            jobs = new();
        }
        else
        {
            error = null;
            jobs = rsp.Jobs ?? new();
        }
        await InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (error != null)
        {
            builder.OpenComponent<MudAlert>(0);
            builder.AddComponentParameter(1, "Severity", Severity.Error);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(b => b.AddContent(0, error)));
            builder.CloseComponent();
        }
        foreach (var job in jobs)
        {
            builder.OpenElement(3, "div");
            builder.SetKey(job.Id);
            builder.AddAttribute(4, "style", "padding:4px 8px; border-bottom:1px solid #444;");
            builder.AddContent(5, $"{job.State} · {job.Type} · {job.Id}");
            if (!string.IsNullOrEmpty(job.Description))
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "style", "opacity:0.7; font-size:smaller;");
                builder.AddContent(8, job.Description);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
