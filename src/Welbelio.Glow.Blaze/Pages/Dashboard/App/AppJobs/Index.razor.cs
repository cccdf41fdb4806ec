using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppJobs;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppJobs;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/App/AppJobs")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppJobs" });

    /// <summary>
    /// Same page limited to one service; the name travels as the ServiceName query value.
    /// </summary>
    public static string BuildURI(long QuantumSpace, string ServiceName)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppJobs" }, ("ServiceName", ServiceName));

    [Inject] private ILogger<Index> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? ServiceName { get; set; }

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Jobs", "/img/app_job.png");

            ViewModel.ServiceName = ServiceName;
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

    private async Task btn_Refresh_Click()
        => await ViewModel.LoadAsync();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/app_job.png");
        builder.AddComponentParameter(2, "Title", ServiceName == null ? "Jobs" : "Jobs [" + ServiceName + "]");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();
        AddServicePicker(builder, 30);
        AddListToolbar(builder, 20);
        builder.OpenElement(5, "ul");
        foreach (var c in ViewModel.Queues_Filtered)
        {
            builder.OpenElement(6, "li");
            builder.SetKey(c);
            builder.OpenElement(7, "a");
            builder.AddAttribute(8, "href", ViewPage.BuildURI(QuantumSpace, c.Id, Guid.Empty, c.Name));
            builder.AddContent(9, c.Name);
            builder.CloseElement();
            builder.OpenComponent<MudButton>(10);
            builder.AddComponentParameter(11, "Variant", Variant.Text);
            builder.AddComponentParameter(12, "Href", PurgePage.BuildURI(QuantumSpace, c.Id, c.Name));
            builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Purge")));
            builder.CloseComponent();
            builder.OpenComponent<MudIconButton>(14);
            builder.AddComponentParameter(15, "Icon", Icons.Material.Filled.Delete);
            builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.btn_Delete_Click(c)));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>The list's filter and its delete-all button.</summary>
    void AddListToolbar(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display:flex; align-items:center; gap:10px;");
        builder.OpenComponent<MudTextField<string>>(2);
        builder.AddComponentParameter(3, "Label", "Filter");
        builder.AddComponentParameter(4, "Immediate", true);
        builder.AddComponentParameter(5, "Text", ViewModel.FilterText);
        builder.AddComponentParameter(6, "TextChanged", EventCallback.Factory.Create<string>(this, t => ViewModel.ReApplyFilter(t)));
        builder.CloseComponent();
        builder.OpenComponent<MudButton>(7);
        builder.AddComponentParameter(8, "Variant", Variant.Text);
        builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.btn_DeleteAll_Click));
        builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Delete all")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Without a service in the address, the shared scope or one of the space's services is
    /// picked here; the list is loaded again for the pick.
    /// </summary>
    void AddServicePicker(RenderTreeBuilder builder, int sequence)
    {
        if (ServiceName == null)
            ServicePicker.Add(builder, sequence, this, ViewModel.Services, ViewModel.SelectedService, s => s?.Label ?? s?.Name, async s =>
            {
                ViewModel.SelectedService = s;
                await ViewModel.LoadAsync();
            });
    }
}
