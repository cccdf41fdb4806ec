using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.QuantumSpaces;

[Authorize]
[Route("/QuantumSpaces/{QuantumSpace:long}/InspectMode")]
public class SetupInspectModePage : PageBase<SetupInspectModeViewModel>
{
    /// <summary>
    /// The space name travels as the QuantumSpaceName query value and is only shown in the title.
    /// </summary>
    public static string BuildURI(long QuantumSpace, string QuantumSpaceName)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpaces", QuantumSpace, "InspectMode" }, ("QuantumSpaceName", QuantumSpaceName));

    [Inject] private ILogger<SetupInspectModePage> logger { get; set; } = null!;

    [Parameter] public long QuantumSpace { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? QuantumSpaceName { get; set; }

    private string Title => "Inspect Mode [" + (QuantumSpaceName ?? "#" + QuantumSpace) + "]";

    protected override SetupInspectModeViewModel ConstructViewModel() => new SetupInspectModeViewModel(this, ConnectionManager, QuantumSpace);

    protected override async Task OnInitializedAsync()
    {
        PushBreadcrumb(Title);
        MarkInitialized();
    }

    /// <summary>
    /// Goes back to the space list only when inspect mode was turned on.
    /// </summary>
    private async Task btn_Apply_Click()
    {
        if (await ViewModel.ApplyAsync())
        {
            PopBreadcrumb();
            NavigationManager.NavigateTo(Welbelio.Glow.Blaze.Pages.Index.BuildURI());
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Title", Title);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(2);
        builder.AddComponentParameter(3, "Label", "Url Filter");
        builder.AddComponentParameter(4, "Value", ViewModel.UrlFilter);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ViewModel.UrlFilter = value));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(6);
        builder.AddComponentParameter(7, "Variant", Variant.Filled);
        builder.AddComponentParameter(8, "Color", Color.Primary);
        builder.AddComponentParameter(9, "Class", "mt-2");
        builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Apply_Click));
        builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Enable Inspect Mode")));
        builder.CloseComponent();
    }
}
