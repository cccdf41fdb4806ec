// The state machines of one bucket: a list of the newest entries (id, state, description) and,
// beside it, the AppStateMachineInspector of the selected one. Written from its caller
// (BusyPage, Channel, QuantumSpaceId, BucketId, BucketName, InitSelectedFSMId, Reload).
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.SPChannel;
using ListFSMs = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs;

namespace Welbelio.Glow.Blaze.Components.AppStateMachines;

public class AppStateMachineBucketViewer : ComponentBase
{
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long QuantumSpaceId { get; set; }
    [Parameter] public long BucketId { get; set; }
    [Parameter] public string BucketName { get; set; }
    [Parameter] public Guid InitSelectedFSMId { get; set; }

    List<ListFSMs.Response.AppStateMachineBucketEntryDescriptor> entries = new();
    string error;
    Guid selectedId;
    bool loaded;

    protected override async Task OnParametersSetAsync()
    {
        if (!loaded)
        {
            selectedId = InitSelectedFSMId;
            loaded = true;
            await Reload();
        }
    }

    public async Task Reload()
    {
        var rsp = await Channel.SendRequestAsync<ListFSMs.Response>(new ListFSMs.Request()
        {
            BucketId = BucketId,
            SortingRule = ListFSMs.Request.SortingRules.Added_New2Old,
            Filter_Completed = true,
            Filter_Running = true,
            Filter_Faulted = true,
            Filter_Canceled = true,
        });
        if (rsp is not { IsSuccess: true })
        {
            error = "Could not list state machines" + (rsp?.Message is { } m ? Environment.NewLine + m : "");
            entries = new();
        }
        else
        {
            error = null;
            entries = rsp.FSMs ?? new();
        }
        await InvokeAsync(StateHasChanged);
    }

    Task Entry_Deleted()
    {
        selectedId = Guid.Empty;
        return Reload();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display:flex; flex-direction:row; gap:10px; flex:1;");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", "flex:0 0 360px; overflow:auto;");
        if (error != null)
        {
            builder.OpenComponent<MudAlert>(4);
            builder.AddComponentParameter(5, "Severity", Severity.Error);
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(b => b.AddContent(0, error)));
            builder.CloseComponent();
        }
        foreach (var entry in entries)
        {
            var id = entry.Id;
            builder.OpenElement(7, "div");
            builder.SetKey(id);
            builder.AddAttribute(8, "style", "cursor:pointer; padding:4px 8px; border-bottom:1px solid #444;" + (id == selectedId ? " background-color:rgba(255,255,255,0.1);" : ""));
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create(this, () => selectedId = id));
            builder.OpenElement(10, "div");
            builder.AddContent(11, $"{entry.State} - {id}");
            builder.CloseElement();
            if (!string.IsNullOrEmpty(entry.Description))
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "style", "opacity:0.7; font-size:smaller;");
                builder.AddContent(14, entry.Description);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "style", "flex:1; overflow:auto;");
        if (selectedId != Guid.Empty)
        {
            builder.OpenComponent<AppStateMachineInspector>(17);
            builder.SetKey(selectedId);
            builder.AddComponentParameter(18, "BusyPage", BusyPage);
            builder.AddComponentParameter(19, "Channel", Channel);
            builder.AddComponentParameter(20, "QuantumSpaceId", QuantumSpaceId);
            builder.AddComponentParameter(21, "FSMId", selectedId);
            builder.AddComponentParameter(22, "OnItemDeleted", EventCallback.Factory.Create(this, Entry_Deleted));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.CloseElement();
    }
}
