/*
 * Lists the account's incident filters and lets the user add, edit or delete them. Initialization
 * pushes a "Filters" breadcrumb and awaits the view model's LoadAsync between StartOperation and
 * EndOperation, showing the error and going back on failure. The toolbar button opens AddEditPage
 * without an id, while each listed filter is wrapped in a context menu trigger carrying that
 * filter as Data. The shared menu's Edit item reads that Data back to open AddEditPage with the
 * filter's Id, and its Delete item passes the filter to the view model's delete handler. Disabled
 * filters are dimmed and overlaid with a disabled icon.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.Incidents.IncidentFilters;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using System;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Account.Incidents.IncidentFilters
{
	[Authorize]
	[Route("/Account/Incidents/Filters/")]
	public class Index : PageBase<MainViewModel>
	{

		/// <summary>
		/// Yields the Account/Incidents/Filters path that the Route attribute matches.
		/// </summary>
		public static string BuildURI()
		{
			return BlazorHelpers.BuildUri(["Account", "Incidents", "Filters"]);
		}

		[Inject] ILogger<Index> logger { get; set; }

		protected override MainViewModel ConstructViewModel()
		{
			return new MainViewModel(this, ConnectionManager);
		}

		protected async override Task OnInitializedAsync()
		{
			await StartOperation();

			try
			{
				PushBreadcrumb("Filters");

				// A null view model gives a completed task, so nothing is awaited and
				// initialization still reaches MarkInitialized.
				await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

				MarkInitialized();
			}
			catch (Exception e)
			{
				await ShowOperationError(e);
				await GoBack();
			}
			finally
			{
				await EndOperation();
			}
		}

		/// <summary>
		/// Calls the parameterless BuildURI overload, which opens AddEditPage without a filter id.
		/// </summary>
		async Task ctx_New_Click()
		{
			NavigationManager.NavigateTo(AddEditPage.BuildURI());
		}

		/// <summary>
		/// The event's Data is the FilterMV that the right-clicked ContextMenuTrigger received, so
		/// the cast recovers the clicked filter and its Id picks the filter to edit.
		/// </summary>
		async Task ctx_Edit_Click(BlazorContextMenu.ItemClickEventArgs e)
		{
			var _e = e?.Data as MainViewModel.FilterMV;
			NavigationManager.NavigateTo(AddEditPage.BuildURI(_e.Id));
		}

		async Task ctx_Delete_Click(BlazorContextMenu.ItemClickEventArgs e)
		{
			// Same recovery of the clicked filter as for Edit; the view model's delete handler
			// receives it, and with no view model the completed task makes this a no-op.
			var _e = e?.Data as MainViewModel.FilterMV;
			await (ViewModel?.btn_Delete_Filter_Click(_e) ?? Task.CompletedTask);
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PageTitleEx>(0);
			builder.AddComponentParameter(1, "Icon", "/img/Filter.png");
			builder.AddComponentParameter(2, "Title", "Filters");
			builder.CloseComponent();
			builder.AddMarkupContent(3, "\r\n\r\n\r\n");

			// toolbar
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "page_toolbar_w_padding");
			builder.OpenComponent<MudTooltip>(7);
			builder.AddComponentParameter(8, "Text", "Add new incident filter");
			builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltip =>
			{
				tooltip.OpenComponent<MudButton>(10);
				tooltip.AddComponentParameter(11, "Variant", Variant.Filled);
				tooltip.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ctx_New_Click)));
				tooltip.AddAttribute(13, "ChildContent", (RenderFragment)(button =>
				{
					button.AddMarkupContent(14, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\"> Add new Filter");
				}));
				tooltip.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(15, "\r\n\r\n\r\n");

			// context menu
			builder.OpenComponent<BlazorContextMenu.ContextMenu>(16);
			// This Id must equal the MenuId given to every trigger in the list below, otherwise
			// right-clicking an entry would not open this menu.
			builder.AddComponentParameter(17, "Id", "ctx_menu_Incident_Filters");
			builder.AddAttribute(18, "ChildContent", (RenderFragment<BlazorContextMenu.MenuRenderingContext>)(context => menu =>
			{
				menu.OpenComponent<BlazorContextMenu.Item>(19);
				menu.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<BlazorContextMenu.ItemClickEventArgs>(this, new Func<BlazorContextMenu.ItemClickEventArgs, Task>(ctx_Edit_Click)));
				menu.AddAttribute(21, "ChildContent", (RenderFragment)(item =>
				{
					item.AddMarkupContent(22, "<img src=\"/img/dark/Edit.png\" class=\"ctx_menuitem_icon\">");
					item.AddMarkupContent(23, "<span class=\"ctx_menuitem_text\"> Edit</span>");
				}));
				menu.CloseComponent();
				menu.AddMarkupContent(24, "\r\n\t");
				menu.OpenComponent<BlazorContextMenu.Item>(25);
				menu.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<BlazorContextMenu.ItemClickEventArgs>(this, new Func<BlazorContextMenu.ItemClickEventArgs, Task>(ctx_Delete_Click)));
				menu.AddAttribute(27, "ChildContent", (RenderFragment)(item =>
				{
					item.AddMarkupContent(28, "<img src=\"/img/Trash.png\" class=\"ctx_menuitem_icon\">");
					item.AddMarkupContent(29, "<span class=\"ctx_menuitem_text\"> Delete</span>");
				}));
				menu.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(30, "\r\n\r\n\r\n");

			// filters list
			builder.OpenElement(31, "div");
			builder.AddAttribute(32, "style", "display: flex; flex-direction: column; min-height: calc(100% - 130px);");
			builder.AddMarkupContent(34, "<span>Incident Filters : </span>\r\n    ");
			builder.OpenElement(35, "div");
			builder.AddAttribute(36, "style", "background-color: #111; padding:2px; border-width:1px; border-color:#999; border-radius:6px; min-height:400px; flex-grow: 1;");
			// Only Filters_Filtered is rendered; the loop reuses the same sequence numbers for
			// every filter, which Blazor's diffing accepts inside loops.
			foreach (var filter in ViewModel.Filters_Filtered)
			{
				builder.OpenElement(38, "div");
				builder.AddAttribute(39, "class", "FilterEntry_container");
				// Enabled filters render at full opacity and disabled ones at 0.7, e.g.
				// "opacity:0.7".
				builder.AddAttribute(40, "style", "opacity:" + (filter.IsEnabled ? "1" : "0.7"));
				builder.OpenComponent<BlazorContextMenu.ContextMenuTrigger>(42);
				builder.AddComponentParameter(43, "MenuId", "ctx_menu_Incident_Filters");
				// Attaches this filter to the trigger so the Edit and Delete handlers receive it
				// through ItemClickEventArgs.Data.
				builder.AddComponentParameter(44, "Data", filter);
				builder.AddAttribute(45, "ChildContent", (RenderFragment)(trigger =>
				{
					trigger.OpenComponent<MudButton>(46);
					trigger.AddComponentParameter(47, "Variant", Variant.Text);
					trigger.AddComponentParameter(48, "FullWidth", true);
					trigger.AddComponentParameter(49, "Style", "padding: 10px; justify-content: left;");
					trigger.AddAttribute(50, "ChildContent", (RenderFragment)(entry =>
					{
						entry.OpenElement(51, "div");
						entry.AddAttribute(52, "class", "FilterEntry");

						entry.OpenElement(54, "div");
						entry.AddAttribute(55, "style", "position:relative;");
						entry.AddMarkupContent(57, "<img src=\"/img/Filter.png\" width=\"48\" height=\"48\" style=\"margin: 0px 10px; margin-top:8px;\">");
						// The disabled image is added inside the position:relative container so it
						// can sit over the filter icon, and only for disabled filters.
						if (!filter.IsEnabled)
						{
							entry.AddMarkupContent(58, "<img class=\"disabled\" src=\"/img/Disabled.png\" width=\"48\" height=\"48\" title=\"Filter is Disabled\">");
						}
						entry.CloseElement();
						entry.AddMarkupContent(59, "\r\n\t\t\t\t\t\t\t");

						entry.OpenElement(60, "div");
						entry.AddAttribute(61, "style", "text-align: left;");
						entry.OpenElement(63, "div");
						entry.OpenElement(65, "span");
						entry.AddAttribute(66, "style", "font-size:18px;");
						entry.AddContent(68, filter.Name);
						entry.CloseElement();
						entry.CloseElement();
						entry.AddMarkupContent(69, "\r\n                                ");
						entry.OpenElement(70, "div");
						entry.AddAttribute(71, "style", "margin-left:10px;");
						entry.OpenElement(73, "span");
						entry.AddAttribute(74, "style", "font-size:11px; opacity:0.9;");
						// The filter's UIText goes through BlazorHelpers.LineBreak with "<br/>"
						// passed as the separator before being added as content.
						entry.AddContent(76, BlazorHelpers.LineBreak(filter.UIText, StringSplitOptions.None, true, "<br/>"));
						entry.CloseElement();
						entry.CloseElement();
						entry.CloseElement();
						entry.AddMarkupContent(77, "\r\n\t\t\t\t\t\t\t");

						entry.OpenComponent<MudSpacer>(78);
						entry.CloseComponent();
						entry.CloseElement();
					}));
					trigger.CloseComponent();
				}));
				builder.CloseComponent();
				builder.CloseElement();
			}
			// Closes the dark list box and then the outer column container.
			builder.CloseElement();
			builder.CloseElement();
		}

	}
}
