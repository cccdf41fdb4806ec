/*
 * Renders an authorized page for one quantum space, taken from the numeric route segment, showing
 * a title, a toolbar spacer and an EntityDashboard bound to the page's connection manager.
 * Initialization sets up the quantum space and adds a breadcrumb before marking the page ready,
 * and sends the user back if setup throws. A dashboard click is routed by the entity's type string
 * to the matching viewer page, with each step wrapped in StartOperation and EndOperation.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using static Welbelio.Glow.Blaze.Components.EntityDashboard;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.EntityViewers;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Entities")]
public class Index : PageBase<MainViewModel> {
    /// <summary>
    /// Builds a link from the segments QuantumSpace, the id, Dashboard and Entities, mirroring the
    /// route template above.
    /// </summary>
    public static string BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Entities");

    [Inject]
    private ILogger<Index> logger { get; set; } = null!;

    [Parameter]
    public long QuantumSpace { get; set; }

    protected override MainViewModel ConstructViewModel() {
        return new MainViewModel(this, ConnectionManager);
    }

    /// <summary>
    /// EndOperation sits in finally, so the busy state opened by StartOperation is closed whether
    /// setup succeeds or throws; MarkInitialized is reached only after EnsureQuantumSpace
    /// completes.
    /// </summary>
    protected override async Task OnInitializedAsync() {
        await StartOperation();

        try {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);

            PushBreadcrumb("Entities", "/img/Entity.png");

            MarkInitialized();
        } catch (Exception e) {
            await ShowOperationError(e);
            await GoBack();
        } finally {
            await EndOperation();
        }
    }

    private async Task OnEntityClick(EntityClickArgs args) {
        await StartOperation("Entity Tunnel");

        try {
            string EntityId = args.EntityId;
            string EntityType = args.EntityType;

            // Type names are compared exactly and case-sensitively, so "prism" falls through to
            // the unknown-type error; every branch passes the same space id with the clicked
            // entity id.
            if (EntityType == "Firefly") NavigationManager.NavigateTo(FireflyViewer.BuildURI(QuantumSpace, EntityId));
            else if (EntityType == "Prism") NavigationManager.NavigateTo(PrismViewer.BuildURI(QuantumSpace, EntityId));
            else if (EntityType == "Kaleidoscope") NavigationManager.NavigateTo(KaleidoscopeViewer.BuildURI(QuantumSpace, EntityId));
            else if (EntityType == "Lighthouse") NavigationManager.NavigateTo(LighthouseViewer.BuildURI(QuantumSpace, EntityId));
            else {
                await ShowOperationError("Unknown entity type (" + EntityType + ")");
                // Returning here still runs the finally block, so EndOperation is called.
                return;
            }
        } catch (Exception ex) {
            DebugEx.Assert(ex);
            await ShowOperationError(ex);
        } finally {
            await EndOperation();
        }
    }

    /// <summary>
    /// The sequence numbers 0 to 8 are fixed literals that the renderer's diffing relies on, so
    /// they stay unique and in source order when components are added.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/Entity.png");
        builder.AddComponentParameter(2, "Title", "Entities");
        builder.CloseComponent();

        builder.AddMarkupContent(3, "\r\n\r\n\r\n<div class=\"page_toolbar_w_padding\"></div>\r\n\r\n\r\n");

        builder.OpenComponent<EntityDashboard>(4);
        builder.AddComponentParameter(5, "BusyPage", this);
        builder.AddComponentParameter(6, "Channel", ConnectionManager);
        builder.AddComponentParameter(7, "QuantumSpaceId", (long?)QuantumSpace);
        // Passing this as the receiver makes the page re-render after OnEntityClick finishes.
        builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<EntityClickArgs>(this, OnEntityClick));
        builder.CloseComponent();
    }
}
