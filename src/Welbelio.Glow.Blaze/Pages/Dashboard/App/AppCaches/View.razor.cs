/*
 * A routable, authorized Blazor page that shows one app cache inside a quantum space, taking its
 * ids from the route and an optional cache name and key from the query string. On initialization
 * it sets up the quantum space, adds a breadcrumb and loads its view model. Rendering places a
 * title bar with a refresh button above an AppCacheViewer, whose captured reference lets that
 * button reload it.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppCaches;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Blaze.Components.AppCaches;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppCaches;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/App/AppCache/{CacheId:long}")]
public class ViewPage : PageBase<ViewViewModel>
{
    /// <summary>
    /// Produces the route segments QuantumSpace/{id}/Dashboard/App/AppCache/{id} plus a CacheName
    /// query pair, so the target page can title itself without a lookup.
    /// </summary>
    public static string BuildURI(long QuantumSpace, long CacheId, string? cacheName = null) =>
        BlazorHelpers.BuildUri(["QuantumSpace", QuantumSpace, "Dashboard", "App", "AppCache", CacheId], [("CacheName", cacheName)]);

    [Inject] private ILogger<ViewPage> logger { get; set; }

    [Parameter] public long QuantumSpace { get; set; }
    [Parameter] public long CacheId { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? CacheName { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Key { get; set; }

    /// <summary>
    /// Filled by the reference capture during rendering and null before the viewer first renders,
    /// which is why the refresh handler tolerates null.
    /// </summary>
    private AppCacheViewer? viewier { get; set; } = null;

    protected override ViewViewModel ConstructViewModel() => new ViewViewModel(this, ConnectionManager, CacheId);

    protected override async Task OnInitializedAsync()
    {
        // Paired with EndOperation in the finally block, so the busy state ends even when setup
        // throws.
        await StartOperation();

        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);

            // When CacheName is null or TrimOrNull returns null, the label falls back to "#" and
            // the id, e.g. "#42".
            PushBreadcrumb(CacheName?.TrimOrNull() ?? $"#{CacheId}");
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

            MarkInitialized();
        }
        catch (Exception ex)
        {
            // On failure, MarkInitialized is skipped and GoBack runs after the error is shown.
            await ShowOperationError(ex);
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }

    #region Header Buttons

    private async Task btn_Refresh_Click()
    {
        await (viewier?.Reload() ?? Task.CompletedTask);
    }

    #endregion

    #region Layout

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var displayName = CacheName?.TrimOrNull() ?? $"#{CacheId}";

        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/app_cache.png");
        builder.AddComponentParameter(2, "Title", "Cache: " + displayName);
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.AddMarkupContent(5, "\r\n\r\n\r\n ");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "style", "display: flex; flex-direction: column; min-height: calc(100% - 70px);");

        builder.OpenComponent<AppCacheViewer>(9);
        builder.AddComponentParameter(10, "BusyPage", this);
        builder.AddComponentParameter(11, "Channel", ConnectionManager);
        builder.AddComponentParameter(12, "QuantumSpaceId", QuantumSpace);
        builder.AddComponentParameter(13, "CacheId", CacheId);
        // The Key query value becomes the viewer's initially selected key.
        builder.AddComponentParameter(14, "InitSelectedKeyName", Key);
        builder.AddComponentReferenceCapture(15, component => viewier = (AppCacheViewer)component);
        builder.CloseComponent();

        builder.CloseElement();
    }

    #endregion
}
