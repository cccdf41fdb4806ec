/*
 * Routed Blazor page, requiring authorization, that lists a quantum space's incident filters and
 * lets the user add, edit or delete them. On initialization it ensures the quantum space from the
 * route parameter, pushes a breadcrumb and loads the MainViewModel. If any of those steps throws,
 * it shows the error and navigates back. The hand-built render tree draws a toolbar button that
 * opens AddEditPage, a single context menu, and one trigger per filter in
 * ViewModel.Filters_Filtered that carries the filter as its data. The menu handlers read that data
 * back to open the edit page or to ask the view model to delete the filter.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Incidents.IncidentFilters;
using Welbelio.Glow.Base.GUI;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Incidents.IncidentFilters
{
    [Authorize]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Incidents/Filters/")]
    public class Index : PageBase<MainViewModel>
    {
        /// <summary>
        /// Emitted as a valueless attribute on every element built here and also written literally
        /// inside the raw markup strings, so the constant and those literals have to be kept
        /// identical.
        /// </summary>
        private const string CssScope = "b-lbzvatcirx";
        /// <summary>
        /// Used both as the ContextMenu component's Id and as every ContextMenuTrigger's MenuId,
        /// which is what ties each filter row's right-click to the one menu rendered on the page.
        /// </summary>
        private const string ContextMenuId = "ctx_menu_Incident_Filters";

        /// <summary>
        /// Builds this page's address for other pages to navigate to; the segments follow the order
        /// of the Route template: the parameter name, its value, then the three literal path parts.
        /// </summary>
        public static string BuildURI(long QuantumSpace)
        {
            return BlazorHelpers.BuildUri(new object[] { nameof(QuantumSpace), QuantumSpace, "Dashboard", "Incidents", "Filters" });
        }

        [Inject]
        private ILogger<IncidentFilters.Index> logger { get; set; }

        [Parameter]
        public long QuantumSpace { get; set; }

        protected override MainViewModel ConstructViewModel()
        {
            return new MainViewModel(this, ConnectionManager);
        }

        /// <summary>
        /// StartOperation is awaited outside the try, so the EndOperation in the finally closes it
        /// whether setup succeeds or fails.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await StartOperation(null, "");
            try
            {
                // The busy message is set before EnsureQuantumSpace, which runs first; the view
                // model is loaded only after that call completes.
                BusyStatusMsg = "Setting up Quantum Space...";
                await EnsureQuantumSpace(QuantumSpace);

                PushBreadcrumb("Filters");

                // A null view model is treated as nothing to load rather than as an error, by
                // awaiting an already completed task instead.
                await (ViewModel?.LoadAsync() ?? Task.CompletedTask); // Load data.

                // Reached only when every earlier step finished without throwing; on failure the
                // page is not marked initialized.
                MarkInitialized();
            }
            catch (Exception e)
            {
                // Any setup failure shows the error and then calls GoBack instead of leaving a
                // half-loaded filter list on screen.
                await ShowOperationError(e);
                await GoBack();
            }
            finally
            {
                await EndOperation();
            }
        }

        private async Task ctx_New_Click()
        {
            // The two false arguments keep navigation client-side without a forced reload and push
            // a new history entry instead of replacing the current one.
            NavigationManager.NavigateTo(AddEditPage.BuildURI(QuantumSpace), false, false);
        }

        private async Task ctx_Edit_Click(BlazorContextMenu.ItemClickEventArgs e)
        {
            // Data is the FilterMV that the clicked row's ContextMenuTrigger was given in
            // BuildRenderTree; its Id selects the filter that AddEditPage opens.
            var item = e?.Data as MainViewModel.FilterMV;
            NavigationManager.NavigateTo(AddEditPage.BuildURI(QuantumSpace, item.Id), false, false);
        }

        private async Task ctx_Delete_Click(BlazorContextMenu.ItemClickEventArgs e)
        {
            var item = e?.Data as MainViewModel.FilterMV;
            // Deletion is handed to the view model with the same row object and is skipped when
            // the view model is null.
            await (ViewModel?.btn_Delete_Filter_Click(item) ?? Task.CompletedTask);
        }

        /// <summary>
        /// Sequence numbers are fixed per source position, not per rendered item, so the loop
        /// reuses 38 to 45 for every filter; Blazor's diff matches rows between renders by these
        /// numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Page title
            builder.OpenComponent<Welbelio.Glow.Blaze.Components.PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", "/img/Filter.png");
            builder.AddComponentParameter(2, "Title", "Filters");
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n\r\n");

            // Toolbar
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "page_toolbar_w_padding");
            builder.AddAttribute(6, CssScope);
            builder.OpenComponent<MudBlazor.MudTooltip>(7);
            builder.AddComponentParameter(8, "Text", "Add new incident filter");
            // The tooltip wraps the toolbar button so the hint shows on hover; clicking the button
            // calls ctx_New_Click.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudBlazor.MudButton>(10);
                tooltip.AddComponentParameter(11, "Variant", MudBlazor.Variant.Filled);
                tooltip.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ctx_New_Click));
                tooltip.AddAttribute(13, "ChildContent", (RenderFragment)(button =>
                {
                    button.AddMarkupContent(14, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\" b-lbzvatcirx> Add new Filter");
                }));
                tooltip.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n\r\n\r\n");

            // Context menu
            builder.OpenComponent<BlazorContextMenu.ContextMenu>(16);
            builder.AddComponentParameter(17, "Id", ContextMenuId);
            // The menu context argument is not read; both items are always rendered, and the
            // filter they act on comes only from the trigger data passed to the click handlers.
            builder.AddAttribute(18, "ChildContent", (RenderFragment<BlazorContextMenu.MenuRenderingContext>)(context => menu =>
            {
                menu.OpenComponent<BlazorContextMenu.Item>(19);
                menu.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<BlazorContextMenu.ItemClickEventArgs>(this, ctx_Edit_Click));
                menu.AddAttribute(21, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddMarkupContent(22, "<img src=\"/img/dark/Edit.png\" class=\"ctx_menuitem_icon\" b-lbzvatcirx>");
                    item.AddMarkupContent(23, "<span class=\"ctx_menuitem_text\" b-lbzvatcirx> Edit</span>");
                }));
                menu.CloseComponent();
                menu.AddMarkupContent(24, "\r\n\t");
                menu.OpenComponent<BlazorContextMenu.Item>(25);
                menu.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<BlazorContextMenu.ItemClickEventArgs>(this, ctx_Delete_Click));
                menu.AddAttribute(27, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddMarkupContent(28, "<img src=\"/img/Trash.png\" class=\"ctx_menuitem_icon\" b-lbzvatcirx>");
                    item.AddMarkupContent(29, "<span class=\"ctx_menuitem_text\" b-lbzvatcirx> Delete</span>");
                }));
                menu.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(30, "\r\n\r\n\r\n");

            // Filter list
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "style", "display: flex; flex-direction: column; min-height: calc(100% - 130px);");
            builder.AddAttribute(33, CssScope);
            builder.AddMarkupContent(34, "<span b-lbzvatcirx>Incident Filters : </span>\r\n    ");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "style", "background-color: #111; padding:2px; border-width:1px; border-color:#999; border-radius:6px; min-height:400px; flex-grow: 1;");
            builder.AddAttribute(37, CssScope);
            // One container per filter; each one wraps its button in a ContextMenuTrigger so
            // right-clicking a row opens the shared menu with that filter as data.
            foreach (var filter in ViewModel.Filters_Filtered)
            {
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "FilterEntry_container");
                // Disabled filters are dimmed, for example IsEnabled false renders opacity:0.7
                // while an enabled filter gets opacity:1.
                builder.AddAttribute(40, "style", "opacity:" + (filter.IsEnabled ? "1" : "0.7"));
                builder.AddAttribute(41, CssScope);
                builder.OpenComponent<BlazorContextMenu.ContextMenuTrigger>(42);
                builder.AddComponentParameter(43, "MenuId", ContextMenuId);
                builder.AddComponentParameter(44, "Data", filter);
                // The lambda captures this iteration's filter, so each row's fragment renders its
                // own entry rather than the last one in the list.
                builder.AddAttribute(45, "ChildContent", (RenderFragment)(trigger => RenderFilterButton(trigger, filter)));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one filter as a full-width text button holding an icon column, the name with its
        /// UI text below it, and a spacer; its sequence numbers continue from 46, after those used
        /// in BuildRenderTree.
        /// </summary>
        private void RenderFilterButton(RenderTreeBuilder builder, MainViewModel.FilterMV filter)
        {
            builder.OpenComponent<MudBlazor.MudButton>(46);
            builder.AddComponentParameter(47, "Variant", MudBlazor.Variant.Text);
            builder.AddComponentParameter(48, "FullWidth", true);
            builder.AddComponentParameter(49, "Style", "padding: 10px; justify-content: left;");
            builder.AddAttribute(50, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(51, "div");
                content.AddAttribute(52, "class", "FilterEntry");
                content.AddAttribute(53, CssScope);

                // Icon
                content.OpenElement(54, "div");
                // This wrapper holds the filter icon and, only for disabled filters, a second
                // image of the same size titled Filter is Disabled.
                content.AddAttribute(55, "style", "position:relative;");
                content.AddAttribute(56, CssScope);
                content.AddMarkupContent(57, "<img src=\"/img/Filter.png\" width=\"48\" height=\"48\" style=\"margin: 0px 10px; margin-top:8px;\" b-lbzvatcirx>");
                if (!filter.IsEnabled)
                    content.AddMarkupContent(58, "<img class=\"disabled\" src=\"/img/Disabled.png\" width=\"48\" height=\"48\" title=\"Filter is Disabled\" b-lbzvatcirx>");
                content.CloseElement();
                content.AddMarkupContent(59, "\r\n\t\t\t\t\t\t\t");

                // Name and description
                content.OpenElement(60, "div");
                content.AddAttribute(61, "style", "text-align: left;");
                content.AddAttribute(62, CssScope);
                content.OpenElement(63, "div");
                content.AddAttribute(64, CssScope);
                content.OpenElement(65, "span");
                content.AddAttribute(66, "style", "font-size:18px;");
                content.AddAttribute(67, CssScope);
                // AddContent takes the name as text, so it is rendered as text rather than parsed
                // as markup.
                content.AddContent(68, filter.Name);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(69, "\r\n                                ");
                content.OpenElement(70, "div");
                content.AddAttribute(71, "style", "margin-left:10px;");
                content.AddAttribute(72, CssScope);
                content.OpenElement(73, "span");
                content.AddAttribute(74, "style", "font-size:11px; opacity:0.9;");
                content.AddAttribute(75, CssScope);
                // UIText goes through BlazorHelpers.LineBreak, with a <br/> separator, before it
                // is added to the span.
                content.AddContent(76, BlazorHelpers.LineBreak(filter.UIText, StringSplitOptions.None, true, "<br/>"));
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(77, "\r\n\t\t\t\t\t\t\t");

                // The spacer is the last child of the entry div, placed after the name and
                // description block.
                content.OpenComponent<MudBlazor.MudSpacer>(78);
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
