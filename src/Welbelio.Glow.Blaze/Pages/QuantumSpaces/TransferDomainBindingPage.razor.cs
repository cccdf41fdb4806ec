using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using static Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces.TransferDomainBindingViewModel;

namespace Welbelio.Glow.Blaze.Pages.QuantumSpaces;

[Authorize]
[Route("/QuantumSpaces/{FromQuantumSpace:long}/TransferDomainBinding")]
public class TransferDomainBindingPage : PageBase<TransferDomainBindingViewModel>
{
    public static string BuildURI(long FromQuantumSpace)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpaces", FromQuantumSpace, "TransferDomainBinding" });

    [Inject] private ILogger<TransferDomainBindingPage> logger { get; set; } = null!;

    [Parameter] public long FromQuantumSpace { get; set; }

    protected override TransferDomainBindingViewModel ConstructViewModel() => new TransferDomainBindingViewModel(this, ConnectionManager, FromQuantumSpace);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            PushBreadcrumb("Transfer Domain Binding");
            await ViewModel.UpdateQuantumSpaces();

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

    /// <summary>
    /// Goes back to the space list only when the transfer succeeded.
    /// </summary>
    private async Task btn_Transfer_Click()
    {
        if (await ViewModel.TransfertAsync())
        {
            PopBreadcrumb();
            NavigationManager.NavigateTo(Welbelio.Glow.Blaze.Pages.Index.BuildURI());
        }
    }

    private static void AddSelect<T>(RenderTreeBuilder builder, int sequence, string label, T value, Action<T> setValue, IEnumerable<T> items, object receiver)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSelect<T>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<T>(receiver, setValue));
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(b =>
        {
            foreach (var item in items)
            {
                b.OpenComponent<MudSelectItem<T>>(0);
                b.SetKey(item);
                b.AddComponentParameter(1, "Value", item);
                b.CloseComponent();
            }
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Title", "Transfer Domain Binding");
        builder.CloseComponent();

        AddSelect(builder, 2, "From Quantum Space", ViewModel.FromQuantumSpace, v => ViewModel.FromQuantumSpace = v, ViewModel.qSpaceList_Filtered, this);
        AddSelect(builder, 3, "Domain", ViewModel.SelectedDomainBinding, v => ViewModel.SelectedDomainBinding = v, ViewModel.FromQuantumSpaceDomains, this);
        AddSelect(builder, 4, "To Quantum Space", ViewModel.ToQuantumSpace, v => ViewModel.ToQuantumSpace = v, ViewModel.qSpaceList_Filtered, this);

        builder.OpenComponent<MudButton>(5);
        builder.AddComponentParameter(6, "Variant", Variant.Filled);
        builder.AddComponentParameter(7, "Color", Color.Primary);
        builder.AddComponentParameter(8, "Class", "mt-2");
        builder.AddComponentParameter(9, "Disabled", !ViewModel.CanMigrate);
        builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Transfer_Click));
        builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Transfer")));
        builder.CloseComponent();
    }
}
