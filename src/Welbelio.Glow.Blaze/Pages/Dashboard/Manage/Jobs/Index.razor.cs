/*
 * Lists the jobs of one quantum space and sends the user on to add, view, edit or delete them. On
 * initialization the page sets up the quantum space from the route value, pushes a breadcrumb and
 * asks MainViewModel to load; any failure is reported and sends the user back. The render tree
 * draws a title, a toolbar with an add button, one shared context menu, and a card for each entry
 * in Jobs_Filtered. Each card is a context-menu trigger that carries its job, so the Edit and
 * Delete items read that job back from the click arguments. A plain click on a card opens the view
 * page instead.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Jobs;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Jobs;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Jobs/")]
public class Index : PageBase<MainViewModel>
{

    /// <summary>
    /// Builds the link to this page from the same segments, in the same order, as the Route
    /// template, so other pages can navigate here without repeating the path.
    /// </summary>
    public static string BuildURI(long QuantumSpace)
    {
        return BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage" , "Jobs");
    }

    [Inject] private ILogger<Index> logger { get; set; }

    /// <summary>
    /// Bound from the {QuantumSpace:long} route segment, so only numeric values reach this page;
    /// every link built below carries it forward.
    /// </summary>
    [Parameter] public long QuantumSpace { get; set; }

    protected override MainViewModel ConstructViewModel()
    {
        // The view model gets this page and the shared ConnectionManager; BuildRenderTree reads
        // its job list through Jobs_Filtered.
        return new MainViewModel(this, ConnectionManager);
    }

    protected override async Task OnInitializedAsync()
    {
        // StartOperation sits outside the try, so the EndOperation in the finally block pairs with
        // it only once it has returned.
        await StartOperation();
        
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            // The quantum space is set up before the view model loads; if either step throws, the
            // catch reports the error and navigates back instead of leaving a half-built page.
            await EnsureQuantumSpace(QuantumSpace);
            PushBreadcrumb("Jobs", "/img/job.png");
            // When ViewModel is null, the null-conditional yields null and the coalesce
            // substitutes a completed task, so the await skips loading rather than throwing.
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
            // Reached only when every step above completed without an exception.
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
    
    private Task ctx_New_Click()
    {
        // Uses the one-argument overload, with no job id, which is the one the Add new Job button
        // is wired to.
        NavigationManager.NavigateTo(AddEditPage.BuildURI(QuantumSpace));
        return Task.CompletedTask;
    }
    
    private Task ctx_View_OnClick(long id)
    {
        // The id comes from the card's click closure in BuildRenderTree, so this handler needs no
        // menu arguments.
        NavigationManager.NavigateTo(ViewPage.BuildURI(QuantumSpace, id));
        return Task.CompletedTask;
    }
    
    private Task ctx_Edit_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        // The context menu hands back the Data given to the ContextMenuTrigger that opened it,
        // which is the JobMV of that card; the as-cast yields null for anything else.
        var i = e?.Data as MainViewModel.JobMV;
        
        NavigationManager.NavigateTo(AddEditPage.BuildURI(QuantumSpace, i.Id));
        return Task.CompletedTask;
    }
    
    private async Task ctx_Delete_Click(BlazorContextMenu.ItemClickEventArgs? e)
    {
        var i = e?.Data as MainViewModel.JobMV;
        
        // Deletion is left to the view model; the page only forwards the job read from the menu,
        // and the call is skipped when ViewModel is null.
        await (ViewModel?.btn_Delete_Job_Click(i) ?? Task.CompletedTask);
    }

    /// <summary>
    /// Builds the page directly with RenderTreeBuilder. The integer passed to each call is a
    /// sequence number that Blazor uses to match nodes between renders, so each one must stay fixed
    /// for its call site; renumbering them or reusing one elsewhere makes the diff rebuild elements
    /// instead of updating them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/job.png");
        builder.AddComponentParameter(2, "Title", "Jobs");
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n\r\n");

        builder.OpenComponent<Welbelio.Glow.Base.GUI.Components.Toolbar.Toolbar>(4);
        builder.AddComponentParameter(5, "HasPadding", true);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(toolbar =>
        {
            toolbar.OpenComponent<MudTooltip>(7);
            toolbar.AddComponentParameter(8, "Text", "Add new Job");
            toolbar.AddAttribute(9, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudButton>(10);
                tooltip.AddComponentParameter(11, "Variant", Variant.Filled);
                tooltip.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ctx_New_Click));
                tooltip.AddAttribute(13, "ChildContent", (RenderFragment)(button =>
                {
                    button.AddMarkupContent(14, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\" b-yc5aawh4k8> Add new Job");
                }));
                tooltip.CloseComponent();
            }));
            toolbar.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(15, "\r\n\r\n\r\n");

        // One menu instance serves every card, and triggers find it through the shared Id
        // "ctx_menu_Job", so this string and the MenuId on each trigger must stay equal.
        builder.OpenComponent<BlazorContextMenu.ContextMenu>(16);
        builder.AddComponentParameter(17, "Id", "ctx_menu_Job");
        builder.AddAttribute(18, "ChildContent", (RenderFragment<BlazorContextMenu.MenuRenderingContext>)(context => menu =>
        {
            menu.OpenComponent<BlazorContextMenu.Item>(19);
            menu.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<BlazorContextMenu.ItemClickEventArgs>(this, ctx_Edit_Click));
            menu.AddAttribute(21, "ChildContent", (RenderFragment)(item =>
            {
                item.AddMarkupContent(22, "<img src=\"/img/dark/Edit.png\" class=\"ctx_menuitem_icon\" b-yc5aawh4k8>");
                item.AddMarkupContent(23, "<span class=\"ctx_menuitem_text\" b-yc5aawh4k8> Edit</span>");
            }));
            menu.CloseComponent();
            menu.AddMarkupContent(24, "\r\n\t");
            menu.OpenComponent<BlazorContextMenu.Item>(25);
            menu.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<BlazorContextMenu.ItemClickEventArgs>(this, ctx_Delete_Click));
            menu.AddAttribute(27, "ChildContent", (RenderFragment)(item =>
            {
                item.AddMarkupContent(28, "<img src=\"/img/Trash.png\" class=\"ctx_menuitem_icon\" b-yc5aawh4k8>");
                item.AddMarkupContent(29, "<span class=\"ctx_menuitem_text\" b-yc5aawh4k8> Delete</span>");
            }));
            menu.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(30, "\r\n\r\n\r\n");

        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "style", "display: flex; flex-direction: column; min-height: calc(100% - 130px);");
        builder.AddAttribute(33, "b-yc5aawh4k8");
        builder.AddMarkupContent(34, "<span b-yc5aawh4k8>Jobs : </span>\r\n    ");
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "style", "background-color: #111; padding:2px; border-width:1px; border-color:#999; border-radius:6px; min-height:400px; flex-grow: 1;");
        builder.AddAttribute(37, "b-yc5aawh4k8");

        // The sequence numbers inside the loop repeat for each job, which Blazor allows for
        // siblings produced by a loop; because no keys are set, cards are matched by position when
        // the filtered list changes.
        foreach (var job in ViewModel.Jobs_Filtered)
        {
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "JobEntry_container");
            // Disabled jobs are dimmed: IsEnabled false gives "opacity:0.7", and those jobs also
            // get the overlay image added further down.
            builder.AddAttribute(40, "style", "opacity:" + (job.IsEnabled ? "1" : "0.7"));
            builder.AddAttribute(41, "b-yc5aawh4k8");
            builder.OpenComponent<BlazorContextMenu.ContextMenuTrigger>(42);
            builder.AddComponentParameter(43, "MenuId", "ctx_menu_Job");
            // Attaching the job here is what lets ctx_Edit_Click and ctx_Delete_Click know which
            // job the menu was opened on.
            builder.AddComponentParameter(44, "Data", job);
            builder.AddAttribute(45, "ChildContent", (RenderFragment)(trigger =>
            {
                trigger.OpenComponent<MudButton>(46);
                trigger.AddComponentParameter(47, "Variant", Variant.Text);
                trigger.AddComponentParameter(48, "FullWidth", true);
                trigger.AddComponentParameter(49, "Style", "padding: 10px; justify-content: left;");
                // The lambda captures the foreach variable, which C# creates fresh for each
                // iteration, so each card's button opens its own job id.
                trigger.AddComponentParameter(50, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ctx_View_OnClick(job.Id)));
                trigger.AddAttribute(51, "ChildContent", (RenderFragment)(entry =>
                {
                    entry.OpenElement(52, "div");
                    entry.AddAttribute(53, "class", "JobEntry");
                    entry.AddAttribute(54, "b-yc5aawh4k8");

                    entry.OpenElement(55, "div");
                    entry.AddAttribute(56, "style", "position:relative;");
                    entry.AddAttribute(57, "b-yc5aawh4k8");
                    entry.AddMarkupContent(58, "<img src=\"/img/job.png\" width=\"48\" height=\"48\" style=\"margin: 0px 10px; margin-top:8px;\" b-yc5aawh4k8>");
                    if (!job.IsEnabled)
                    {
                        // Added only for disabled jobs, inside the same div as the job icon.
                        entry.AddMarkupContent(59, "<img class=\"disabled\" src=\"/img/Disabled.png\" width=\"48\" height=\"48\" title=\"Job is Disabled\" b-yc5aawh4k8>");
                    }
                    entry.CloseElement();
                    entry.AddMarkupContent(60, "\r\n\t\t\t\t\t\t\t");

                    entry.OpenElement(61, "div");
                    entry.AddAttribute(62, "style", "text-align: left; line-height: 15px;");
                    entry.AddAttribute(63, "b-yc5aawh4k8");
                    entry.OpenElement(64, "div");
                    entry.AddAttribute(65, "b-yc5aawh4k8");
                    entry.OpenElement(66, "span");
                    entry.AddAttribute(67, "style", "font-size:18px;");
                    entry.AddAttribute(68, "b-yc5aawh4k8");
                    // AddContent adds the name as text, so it is not parsed as markup.
                    entry.AddContent(69, job.Name);
                    entry.CloseElement();
                    entry.CloseElement();
                    entry.AddMarkupContent(70, "\r\n                                ");
                    entry.OpenElement(71, "div");
                    entry.AddAttribute(72, "style", "margin-left:10px;");
                    entry.AddAttribute(73, "b-yc5aawh4k8");
                    entry.OpenElement(74, "span");
                    entry.AddAttribute(75, "style", "font-size:11px; opacity:0.9;");
                    entry.AddAttribute(76, "b-yc5aawh4k8");
                    entry.AddContent(77, BlazorHelpers.LineBreak(job.UIText, StringSplitOptions.None, true, "<br/>"));
                    entry.CloseElement();
                    entry.CloseElement();
                    entry.CloseElement();
                    entry.AddMarkupContent(78, "\r\n\t\t\t\t\t\t\t");

                    entry.OpenComponent<MudSpacer>(79);
                    entry.CloseComponent();
                    entry.CloseElement();
                }));
                trigger.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

}
