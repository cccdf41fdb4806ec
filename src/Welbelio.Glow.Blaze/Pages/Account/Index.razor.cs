using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Account;

[Authorize]
[Route("/Account")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI()
        => BlazorHelpers.BuildUri(new object[] { "Account" });

    [Inject] private ILogger<Index> logger { get; set; } = null!;

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            PushBreadcrumb("Account");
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
        builder.AddComponentParameter(1, "Title", "Account");
        builder.AddComponentParameter(2, "HasRefresh", true);
        builder.AddComponentParameter(3, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(4);
        builder.AddComponentParameter(5, "Variant", Variant.Outlined);
        builder.AddComponentParameter(6, "Class", "ma-2");
        builder.AddComponentParameter(7, "Href", EditPage.BuildURI());
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Edit")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(9);
        builder.AddComponentParameter(10, "Variant", Variant.Outlined);
        builder.AddComponentParameter(11, "Class", "ma-2");
        builder.AddComponentParameter(12, "Href", AuthKeys.Index.BuildURI());
        builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Auth Keys")));
        builder.CloseComponent();

        builder.OpenElement(14, "ul");
        foreach (var login in ViewModel.UserLogins_Filtered)
        {
            builder.OpenElement(15, "li");
            builder.SetKey(login);
            builder.AddContent(16, login.FullString);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
