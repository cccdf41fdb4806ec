using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Entities;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using static Welbelio.Glow.Blaze.Components.EntityDashboard;

namespace Welbelio.Glow.Blaze.Pages.Admin.Entities;

[Authorize]
[Route("/Admin/Entities")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI()
        => BlazorHelpers.BuildUri(new object[] { "Admin", "Entities" });

    [Inject] private ILogger<Index> logger { get; set; } = null!;

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        PushBreadcrumb("Entities", "/img/Entity.png");
        MarkInitialized();
    }

    /// <summary>
    /// The platform-wide list opens the entity in the admin entity manager.
    /// </summary>
    private void OnEntityClick(EntityClickArgs args)
        => NavigationManager.NavigateTo(EntityManagerPage.BuildURI(args.EntityId, args.EntityType));

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/Entity.png");
        builder.AddComponentParameter(2, "Title", "Entities");
        builder.CloseComponent();

        builder.OpenComponent<EntityDashboard>(3);
        builder.AddComponentParameter(4, "BusyPage", this);
        builder.AddComponentParameter(5, "Channel", ConnectionManager);
        builder.AddComponentParameter(6, "QuantumSpaceId", null);
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<EntityClickArgs>(this, OnEntityClick));
        builder.CloseComponent();
    }
}
