/*
 * Renders the admin list of entity groups and routes user actions from it. On initialization it
 * brackets its work in StartOperation and EndOperation, pushes a breadcrumb, and asks the view
 * model to reload the groups. If anything fails, it shows the error and navigates back. The render
 * tree draws a title, a Create New button and one shared context menu. Each group is drawn as a
 * trigger that carries the group as its Data, so the Edit and Delete handlers learn which group
 * was right-clicked from ItemClickEventArgs.Data.
 */
using System;
using System.Threading.Tasks;
using BlazorContextMenu;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.EntityGroups;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Admin.EntityGroups
{
    [Authorize]
    [Route("/Admin/EntityGroups")]
    public class Index : PageBase<MainViewModel>
    {
        /// <summary>
        /// Gives other pages this page's address built from the same two segments as the Route
        /// attribute, so callers need not hard-code the path.
        /// </summary>
        public static string BuildURI()
        {
            return BlazorHelpers.BuildUri("Admin", "EntityGroups");
        }

        /// <summary>
        /// The page hands itself and the base class's ConnectionManager to the view model it works
        /// through.
        /// </summary>
        protected override MainViewModel ConstructViewModel()
        {
            return new MainViewModel(this, ConnectionManager);
        }

        [Inject] ILogger<Index> logger { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Called before the try, so the finally only runs EndOperation for a StartOperation
            // that has already returned.
            await StartOperation();

            try
            {
                PushBreadcrumb("Entity Groups", "/img/entity_groups.png");

                // With no view model the null-conditional yields a completed task, so
                // initialization still reaches MarkInitialized without loading anything.
                await (ViewModel?.RefreshEntityGroups() ?? Task.CompletedTask);

                // Reached only when the refresh did not throw.
                MarkInitialized();
            }
            catch (Exception e)
            {
                // The error is shown first, then the user is sent back rather than being left on a
                // list that never loaded.
                await ShowOperationError(e);

                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Has no await, so it runs synchronously and returns a completed task; the Task return
        /// type lets it be wrapped as the Func&lt;Task&gt; the button's EventCallback expects.
        /// </summary>
        private async Task ctx_New_Click()
        {
            NavigationManager.NavigateTo(AddEditPage.BuildURI());
        }

        private async Task ctx_Edit_Click(ItemClickEventArgs e)
        {
            // Data is the group attached to the trigger in the list loop; the as-cast gives null
            // if Data holds anything else.
            MainViewModel.EntityGroupMV? group = e?.Data as MainViewModel.EntityGroupMV;

            // The ! only silences the compiler; a null group throws here on the Descriptor access.
            NavigationManager.NavigateTo(AddEditPage.BuildURI(group!.Descriptor.Id));
        }

        private async Task ctx_Delete_Click(ItemClickEventArgs e)
        {
            MainViewModel.EntityGroupMV? group = e?.Data as MainViewModel.EntityGroupMV;

            // Deletion, and any update of the list that follows it, is left to the view model; a
            // null group is passed through unchanged.
            await (ViewModel?.btn_Delete_Click(group) ?? Task.CompletedTask);
        }

        /// <summary>
        /// The sequence numbers are fixed per call site. Inside the foreach every group reuses
        /// numbers 27 to 63, which is how the diff matches repeated content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // page title
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", "/img/entity_groups.png");
            builder.AddComponentParameter(2, "Title", "Entity Groups");
            builder.CloseComponent();

            // toolbar
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "page_toolbar_w_padding");
            builder.OpenComponent<MudButton>(5);
            builder.AddComponentParameter(6, "Variant", Variant.Filled);
            // Passing this as the receiver makes the page re-render once the handler's task
            // completes.
            builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ctx_New_Click)));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(button =>
            {
                button.AddMarkupContent(9, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\"> Create New");
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // context menu
            builder.OpenComponent<ContextMenu>(10);
            // Must equal the MenuId set on each trigger, or right-clicking a group will not open
            // this menu.
            builder.AddComponentParameter(11, "Id", "ctx_Certificate");
            // The rendering context is not read, so both items are the same for every group; only
            // the clicked trigger's Data differs.
            builder.AddAttribute(12, "ChildContent", (RenderFragment<MenuRenderingContext>)(context => menu =>
            {
                menu.OpenComponent<Item>(13);
                menu.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<ItemClickEventArgs>(this, new Func<ItemClickEventArgs, Task>(ctx_Edit_Click)));
                menu.AddAttribute(15, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddMarkupContent(16, "<img src=\"/img/dark/Edit.png\" class=\"ctx_menuitem_icon\">");
                    item.AddMarkupContent(17, "<span class=\"ctx_menuitem_text\"> Edit</span>");
                }));
                menu.CloseComponent();

                menu.OpenComponent<Item>(18);
                menu.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<ItemClickEventArgs>(this, new Func<ItemClickEventArgs, Task>(ctx_Delete_Click)));
                menu.AddAttribute(20, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddMarkupContent(21, "<img src=\"/img/Trash.png\" class=\"ctx_menuitem_icon\">");
                    item.AddMarkupContent(22, "<span class=\"ctx_menuitem_text\"> Delete</span>");
                }));
                menu.CloseComponent();
            }));
            builder.CloseComponent();

            // entity group list
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "style", "display: flex; flex-direction: column; min-height: calc(100% - 130px);");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "style", "background-color: #111; padding:2px; border-width:1px; border-color:#999; border-radius:6px; min-height:400px; flex-grow: 1;");

            // Builds one trigger per group in list order; an empty list leaves only the bordered
            // box.
            foreach (MainViewModel.EntityGroupMV group in ViewModel.EntityGroups)
            {
                builder.OpenComponent<ContextMenuTrigger>(27);
                builder.AddComponentParameter(28, "MenuId", "ctx_Certificate");
                // This object is what the menu handlers receive as ItemClickEventArgs.Data.
                builder.AddComponentParameter(29, "Data", group);
                builder.AddAttribute(30, "ChildContent", (RenderFragment)(trigger =>
                {
                    trigger.OpenComponent<MudButton>(31);
                    trigger.AddComponentParameter(32, "Variant", Variant.Text);
                    trigger.AddComponentParameter(33, "FullWidth", true);
                    trigger.AddComponentParameter(34, "Style", "padding: 10px;");
                    trigger.AddAttribute(35, "ChildContent", (RenderFragment)(button =>
                    {
                        button.OpenComponent<MudTooltip>(36);
                        button.AddComponentParameter(37, "Inline", false);
                        button.AddComponentParameter(38, "RootStyle", "width:100%;");
                        button.AddComponentParameter(39, "Style", "text-align:left;");
                        button.AddAttribute(40, "TooltipContent", (RenderFragment)(tooltip =>
                        {
                            tooltip.OpenElement(41, "table");
                            tooltip.AddAttribute(42, "style", "text-align:left;");
                            tooltip.OpenElement(43, "tr");
                            tooltip.AddMarkupContent(44, "<td class=\"key\">Name : </td>");
                            tooltip.OpenElement(45, "td");
                            tooltip.AddAttribute(46, "class", "value");
                            // AddContent writes the name as encoded text, unlike the fixed strings
                            // passed to AddMarkupContent, so markup inside a name is not
                            // interpreted.
                            tooltip.AddContent(47, group.Name);
                            tooltip.CloseElement();
                            tooltip.CloseElement();
                            tooltip.CloseElement();
                        }));
                        button.AddAttribute(48, "ChildContent", (RenderFragment)(content =>
                        {
                            content.OpenElement(49, "div");
                            content.AddAttribute(50, "class", "entry");
                            content.AddMarkupContent(51, "<img src=\"/img/entity_groups.png\" width=\"48\" height=\"48\" style=\"margin: 0px 6px;\">");
                            content.OpenElement(52, "p");
                            content.AddAttribute(53, "style", "line-height: 20px; text-align: left;");
                            content.OpenElement(54, "span");
                            content.AddAttribute(55, "style", "font-size:18px;");
                            content.AddContent(56, group.Name);
                            content.CloseElement();
                            content.AddMarkupContent(57, "<br>");
                            content.OpenElement(58, "span");
                            content.AddAttribute(59, "style", "font-size:13px; opacity:0.8;");
                            // The non-breaking spaces indent the description under the larger name
                            // line.
                            content.AddMarkupContent(60, "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; ");
                            content.OpenElement(61, "span");
                            content.AddContent(62, group.Description);
                            content.CloseElement();
                            content.CloseElement();
                            content.CloseElement();
                            content.OpenComponent<MudSpacer>(63);
                            content.CloseComponent();
                            content.CloseElement();
                        }));
                        button.CloseComponent();
                    }));
                    trigger.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Closes the inner box opened with sequence 25, then the outer flex column opened with
            // 23.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
