using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppCaches;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppCaches;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/App/AppCaches")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI(long QuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppCaches" });

    /// <summary>
    /// Same page limited to one service; the name travels as the ServiceName query value.
    /// </summary>
    public static string BuildURI(long QuantumSpace, string ServiceName)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppCaches" }, ("ServiceName", ServiceName));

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
            PushBreadcrumb("Cache", "/img/app_cache.png");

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
        builder.AddComponentParameter(1, "Icon", "/img/app_cache.png");
        builder.AddComponentParameter(2, "Title", ServiceName == null ? "Cache" : "Cache [" + ServiceName + "]");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();
        AddServicePicker(builder, 30);
        builder.OpenComponent<MudTextField<string>>(20);
        builder.AddComponentParameter(21, "Label", "Filter");
        builder.AddComponentParameter(22, "Immediate", true);
        builder.AddComponentParameter(23, "Text", ViewModel.FilterText);
        builder.AddComponentParameter(24, "TextChanged", EventCallback.Factory.Create<string>(this, t => ViewModel.ReApplyFilter(t)));
        builder.CloseComponent();
        builder.OpenElement(5, "ul");
        foreach (var c in ViewModel.Caches_Filtered)
        {
            builder.OpenElement(6, "li");
            builder.SetKey(c);
            builder.OpenElement(7, "a");
            builder.AddAttribute(8, "href", ViewPage.BuildURI(QuantumSpace, c.Id, c.Name));
            builder.AddContent(9, c.Name);
            builder.CloseElement();
            builder.AddContent(10, " " + c.Description);
            builder.OpenComponent<MudIconButton>(11);
            builder.AddComponentParameter(12, "Icon", Icons.Material.Filled.Delete);
            builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.btn_Delete_Click(c, false)));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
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
