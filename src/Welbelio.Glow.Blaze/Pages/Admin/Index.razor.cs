/*
 * Renders the authorized admin landing page as a hand-built render tree: a title, a toolbar of
 * dashboard buttons that each navigate to a sub-page, and a grid holding version details beside a
 * timeline viewer. Initialization wraps the breadcrumb reset, the incident status refresh and
 * MarkInitialized between StartOperation and EndOperation, so the busy state ends even when an
 * error sends the user back. The incident status loaded there decides the siren icon shown on the
 * Incidents button.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin;
using Welbelio.Glow.Base.GUI.Components.Toolbar;
using Welbelio.Glow.Blaze.Components;


namespace Welbelio.Glow.Blaze.Pages.Admin;

[Route("/Admin")]
[Authorize]
public class Index : Base.GUI.PageBase<MainViewModel>
{
    /// <summary>
    /// Prefix for the release-notes link; RenderVersionInfo appends the version string and ".html"
    /// to it.
    /// </summary>
    private const string ReleaseNotesUrl = "https://product-docs.example/release_notes/v";

    [Inject] private Microsoft.Extensions.Logging.ILogger<Index> logger { get; set; } = default!;

    /// <summary>
    /// Used by other pages to link here; the single "Admin" segment matches the Route attribute
    /// above.
    /// </summary>
    public static string BuildURI()
    {
        return Welbelio.Glow.Base.GUI.BlazorHelpers.BuildUri(new object[] { "Admin" });
    }

    protected override MainViewModel ConstructViewModel()
    {
        return new(this, ConnectionManager);
    }
    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        
        try
        {
            await BlazeHelpers.ResetNavigation(BreadcrumbService);
            PushBreadcrumb("Admin Panel", "/img/Admin_Panel.png");
            // With no view model the null-coalescing falls back to a completed task, so the await
            // still succeeds; MarkInitialized is reached only if every earlier step completed
            // without throwing.
            await (ViewModel?.RefreshIncidentStatus() ?? Task.CompletedTask);
            MarkInitialized();
        }
        catch (Exception e)
        {
            // Any failure is shown to the user and then the page navigates back rather than
            // staying half initialized.
            await ShowOperationError(e);

            await GoBack();
        }
        finally
        {
            // Runs on both success and failure, so each StartOperation is paired with an end.
            await EndOperation();
        }
    }

    private void btn_Incidents_Click()
    {
        NavigationManager.NavigateTo(Incidents.Index.BuildURI());
    }
    private void btn_Users_Click()
    {
        NavigationManager.NavigateTo(Users.Index.BuildURI());
    }
    private void btn_SSLCertificates_Click()
    {
        NavigationManager.NavigateTo(Certificates.Index.BuildURI());
    }
    private void btn_Entities_Click()
    {
        NavigationManager.NavigateTo(Entities.Index.BuildURI());
    }
    private void btn_EntityGroups_Click()
    {
        NavigationManager.NavigateTo(EntityGroups.Index.BuildURI());
    }
    private void btn_Manage_Click()
    {
        NavigationManager.NavigateTo(Manage.Index.BuildURI());
    }

    /// <summary>
    /// Sequence numbers are fixed literals so the renderer can diff frames between renders; each
    /// helper call takes one outer number and nests its own inside.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/Admin_Panel.png");
        builder.AddComponentParameter(2, "Title", "Admin Panel");
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "page_toolbar");
        // The icon reflects the incident status loaded by RefreshIncidentStatus during
        // initialization.
        AddDashboardButton(builder, 5, Welbelio.Glow.Base.GUI.BlazorHelpers.getIncidentSirenIcon(ViewModel.Incident), "Incidents", btn_Incidents_Click);
        AddDivider(builder, 6);
        AddDashboardButton(builder, 7, "/img/user.png", "Users", btn_Users_Click);
        AddDivider(builder, 8);
        AddDashboardButton(builder, 9, "/img/Certificate.png", "SSL Certificates", btn_SSLCertificates_Click);
        AddDivider(builder, 10);
        AddDashboardButton(builder, 11, "/img/Entity.png", "Entities", btn_Entities_Click);
        AddDivider(builder, 12);
        AddDashboardButton(builder, 13, "/img/entity_groups.png", "Entity Groups", btn_EntityGroups_Click);
        AddDivider(builder, 14);
        // The spacer pushes the Manage button to the far end of the toolbar.
        builder.OpenComponent<MudSpacer>(15);
        builder.CloseComponent();
        AddDashboardButton(builder, 16, "/img/gear.png", "Manage", btn_Manage_Click);
        builder.CloseElement();

        builder.OpenComponent<MudGrid>(17);
        // Row-reverse shows the version column, first in the markup, on the right; xs 12 stacks
        // both items on narrow screens, while from sm up they share the row as 3 and 9 of 12
        // columns.
        builder.AddComponentParameter(18, "Style", "flex-direction: row-reverse; width: 100%;");
        // Numbering restarts at 0 because each RenderFragment builds its own frame range.
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(gridBuilder =>
        {
            gridBuilder.OpenComponent<MudItem>(0);
            gridBuilder.AddComponentParameter(1, "xs", 12);
            gridBuilder.AddComponentParameter(2, "sm", 3);
            gridBuilder.AddAttribute(3, "ChildContent", (RenderFragment)RenderVersionInfo);
            gridBuilder.CloseComponent();

            gridBuilder.OpenComponent<MudItem>(4);
            gridBuilder.AddComponentParameter(5, "xs", 12);
            gridBuilder.AddComponentParameter(6, "sm", 9);
            gridBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<TimelineViewer>(0);
                itemBuilder.AddComponentParameter(1, "BusyPage", this);
                itemBuilder.AddComponentParameter(2, "Channel", ConnectionManager);
                itemBuilder.CloseComponent();
            }));
            gridBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderVersionInfo(RenderTreeBuilder builder)
    {
        // When no connection info exists the version is null, so the text is empty and the link
        // carries no version.
        var version = Registry.ConnectionInfo?.LighthouseVersionStr;

        builder.OpenElement(0, "p");
        builder.AddContent(1, "Version : ");
        builder.AddContent(2, version);
        // Added as markup so the br becomes a line break instead of escaped text.
        builder.AddMarkupContent(3, " <br>Release Notes : ");
        builder.OpenElement(4, "a");
        builder.AddAttribute(5, "href", ReleaseNotesUrl + version + ".html");
        builder.AddContent(6, "View Release Notes");
        builder.CloseElement();
        builder.CloseElement();
    }

    private void AddDashboardButton(RenderTreeBuilder builder, int sequence, string icon, string text, Action onClick)
    {
        // The region scopes the inner numbers 0 to 3, so the helper can be called for several
        // buttons without clashing sequences.
        builder.OpenRegion(sequence);
        builder.OpenComponent<DashboardButton>(0);
        builder.AddComponentParameter(1, "Icon", icon);
        builder.AddComponentParameter(2, "Text", text);
        // Binding the callback to this component means the page rerenders after the click handler
        // runs.
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<ToolbarDivider>(sequence);
        builder.CloseComponent();
    }
}
