/*
 * Lists incident filters and lets the user create, edit and delete them. On initialization it
 * pushes a breadcrumb and loads the filters through the view model; a failure shows the error and
 * navigates back, and the operation is ended in every case. Each filter in Filters_Filtered is
 * drawn as a button inside a context-menu trigger that carries the filter as its data. The one
 * shared menu's Edit and Delete items therefore receive the clicked filter in
 * ItemClickEventArgs.Data. Edit navigates to that filter's edit route, Delete hands it to the view
 * model, and the toolbar button navigates to the add route.
 */
namespace Welbelio.Glow.Blaze.Pages.Admin.Incidents.IncidentFilters
{
	using Base.Blaze.ViewModels.Pages.Admin.Incidents.IncidentFilters;
	using Base.GUI;
	using MudBlazor;
	using Microsoft.AspNetCore.Authorization;
	using Microsoft.JSInterop;
	using Microsoft.AspNetCore.Components;
	using global::System;
	using global::System.Net.Http;
	using global::System.Threading;
	using global::System.Threading.Tasks;
	using global::System.Linq;
	using global::System.Linq.Expressions;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.Collections.Specialized;
	using global::System.ComponentModel;
	using global::System.ComponentModel.DataAnnotations;
	using global::System.Diagnostics;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System.Dynamic;
	using global::System.Globalization;
	using global::System.IO;
	using global::System.IO.Compression;
	using global::System.Net;
	using global::System.Net.Http.Headers;
	using global::System.Net.WebSockets;
	using global::System.Runtime.CompilerServices;
	using global::System.Text;
	using global::System.Text.Json;
	using global::System.Text.RegularExpressions;
	using global::System.Web;
	using global::Microsoft.AspNetCore.Components.Forms;
	using global::Microsoft.AspNetCore.Components.Rendering;
	using global::Microsoft.AspNetCore.Components.Routing;
	using global::Microsoft.AspNetCore.Components.Web;
	using global::Microsoft.Extensions.Primitives;
	using global::Microsoft.Extensions.Logging;
	using BlazorContextMenu;
	using MudBlazor.Extensions;
	using Welbelio.Glow.Blaze;
	using Welbelio.Glow.Blaze.Components;
	using Welbelio.Glow.Blaze.Pages.Admin;

	[Authorize]
	[Route("/Admin/Incidents/Filters/")]
	public class Index : PageBase<MainViewModel>
	{
		/// <summary>
		/// Attribute token put on each plain element; it equals the token inside the markup
		/// literals below, so the two must be changed together.
		/// </summary>
		private const string CssScope = "b-t1bkko6k5o";
		/// <summary>
		/// Id shared by the ContextMenu and every ContextMenuTrigger; the two must match for a
		/// trigger to open this menu.
		/// </summary>
		private const string MenuId = "ctx_menu_Incident_Filters";

		/// <summary>
		/// Uses the same segments as the Route attribute, without the trailing slash the attribute
		/// has.
		/// </summary>
		public static string BuildURI() => BlazorHelpers.BuildUri(new object[] { "Admin", "Incidents", "Filters" }, Array.Empty<(string, object)>());
		[Inject]
		private ILogger<Index> logger
		{
			get;
			set;
		}
		protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

		protected override async Task OnInitializedAsync()
		{
			// Opens the operation that the finally block closes, so EndOperation runs whether
			// loading succeeds or throws.
			await StartOperation(null, "");
			try
			{
				PushBreadcrumb("Filters");
				// LoadAsync fills the list rendered below; with no view model the load is skipped
				// and the page is still marked initialized.
				await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
				MarkInitialized();
			}
			catch(Exception e)
			{
				await ShowOperationError(e);
				// On a load failure the page stays uninitialized and the user is sent back after
				// seeing the error.
				await GoBack();
			}
			finally
			{
				await EndOperation();
			}
		}

		private async Task ctx_New_Click()
		{
			// forceLoad false keeps navigation inside the running app instead of reloading the
			// whole page.
			NavigationManager.NavigateTo(AddEditPage.BuildURI(), forceLoad: false);
		}

		private async Task ctx_Edit_Click(ItemClickEventArgs e)
		{
			// Data is the filter object given to the ContextMenuTrigger of the clicked entry; the
			// as-cast yields null for any other type.
			MainViewModel.FilterMV? filter = e?.Data as MainViewModel.FilterMV;
			NavigationManager.NavigateTo(AddEditPage.BuildURI(filter.Id), forceLoad: false);
		}

		private async Task ctx_Delete_Click(ItemClickEventArgs e)
		{
			MainViewModel.FilterMV? filter = e?.Data as MainViewModel.FilterMV;
			// Deletion is passed entirely to the view model; with no view model this awaits a
			// completed task and does nothing.
			await (ViewModel?.btn_Delete_Filter_Click(filter) ?? Task.CompletedTask);
		}

		/// <summary>
		/// Sequence numbers are fixed for each code position, so inside the foreach every filter
		/// entry reuses the same numbers and the renderer tells entries apart by their order.
		/// </summary>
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
			builder.AddAttribute(6, CssScope);
			builder.OpenComponent<MudTooltip>(7);
			builder.AddComponentParameter(8, "Text", "Add new incident filter");
			builder.AddAttribute(9, "ChildContent", (RenderFragment)(tooltipBuilder =>
			{
				tooltipBuilder.OpenComponent<MudButton>(10);
				tooltipBuilder.AddComponentParameter(11, "Variant", Variant.Filled);
				// Created as a MouseEventArgs callback even though ctx_New_Click takes no
				// arguments; the factory also accepts a parameterless async method.
				tooltipBuilder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ctx_New_Click));
				tooltipBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(buttonBuilder =>
				{
					buttonBuilder.AddMarkupContent(14, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\" b-t1bkko6k5o> Add new Filter");
				}));
				tooltipBuilder.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(15, "\r\n\r\n\r\n");

			// context menu
			builder.OpenComponent<ContextMenu>(16);
			builder.AddComponentParameter(17, "Id", MenuId);
			builder.AddAttribute(18, "ChildContent", (RenderFragment<MenuRenderingContext>)(context => menuBuilder =>
			{
				menuBuilder.OpenComponent<Item>(19);
				menuBuilder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<ItemClickEventArgs>(this, ctx_Edit_Click));
				menuBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(itemBuilder =>
				{
					itemBuilder.AddMarkupContent(22, "<img src=\"/img/dark/Edit.png\" class=\"ctx_menuitem_icon\" b-t1bkko6k5o>");
					itemBuilder.AddMarkupContent(23, "<span class=\"ctx_menuitem_text\" b-t1bkko6k5o> Edit</span>");
				}));
				menuBuilder.CloseComponent();
				menuBuilder.AddMarkupContent(24, "\r\n\t");
				menuBuilder.OpenComponent<Item>(25);
				menuBuilder.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<ItemClickEventArgs>(this, ctx_Delete_Click));
				menuBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(itemBuilder =>
				{
					itemBuilder.AddMarkupContent(28, "<img src=\"/img/Trash.png\" class=\"ctx_menuitem_icon\" b-t1bkko6k5o>");
					itemBuilder.AddMarkupContent(29, "<span class=\"ctx_menuitem_text\" b-t1bkko6k5o> Delete</span>");
				}));
				menuBuilder.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(30, "\r\n\r\n\r\n");

			// filter list
			builder.OpenElement(31, "div");
			builder.AddAttribute(32, "style", "display: flex; flex-direction: column; min-height: calc(100% - 130px);");
			builder.AddAttribute(33, CssScope);
			builder.AddMarkupContent(34, "<span b-t1bkko6k5o>Incident Filters : </span>\r\n    ");
			builder.OpenElement(35, "div");
			builder.AddAttribute(36, "style", "background-color: #111; padding:2px; border-width:1px; border-color:#999; border-radius:6px; min-height:400px; flex-grow: 1;");
			builder.AddAttribute(37, CssScope);
			// Filters_Filtered decides which filters appear and in what order; an empty list
			// leaves the bordered box empty at its 400px minimum height.
			foreach (var filter in ViewModel.Filters_Filtered)
			{
				builder.OpenElement(38, "div");
				builder.AddAttribute(39, "class", "FilterEntry_container");
				// Disabled filters are dimmed to 0.7 opacity and also get the overlay icon added
				// further down.
				builder.AddAttribute(40, "style", "opacity:" + (filter.IsEnabled ? "1" : "0.7"));
				builder.AddAttribute(41, CssScope);
				builder.OpenComponent<ContextMenuTrigger>(42);
				builder.AddComponentParameter(43, "MenuId", MenuId);
				// The filter object itself travels as menu data, and this is how Edit and Delete
				// know which entry was clicked.
				builder.AddComponentParameter(44, "Data", filter);
				builder.AddAttribute(45, "ChildContent", (RenderFragment)(triggerBuilder =>
				{
					triggerBuilder.OpenComponent<MudButton>(46);
					triggerBuilder.AddComponentParameter(47, "Variant", Variant.Text);
					triggerBuilder.AddComponentParameter(48, "FullWidth", true);
					triggerBuilder.AddComponentParameter(49, "Style", "padding: 10px; justify-content: left;");
					triggerBuilder.AddAttribute(50, "ChildContent", (RenderFragment)(entryBuilder =>
					{
						entryBuilder.OpenElement(51, "div");
						entryBuilder.AddAttribute(52, "class", "FilterEntry");
						entryBuilder.AddAttribute(53, CssScope);

						entryBuilder.OpenElement(54, "div");
						entryBuilder.AddAttribute(55, "style", "position:relative;");
						entryBuilder.AddAttribute(56, CssScope);
						entryBuilder.AddMarkupContent(57, "<img src=\"/img/Filter.png\" width=\"48\" height=\"48\" style=\"margin: 0px 10px; margin-top:8px;\" b-t1bkko6k5o>");
						// Added only for disabled filters, inside the relatively positioned
						// wrapper that also holds the filter icon.
						if (!filter.IsEnabled)
						{
							entryBuilder.AddMarkupContent(58, "<img class=\"disabled\" src=\"/img/Disabled.png\" width=\"48\" height=\"48\" title=\"Filter is Disabled\" b-t1bkko6k5o>");
						}
						entryBuilder.CloseElement();
						entryBuilder.AddMarkupContent(59, "\r\n\t\t\t\t\t\t\t");

						entryBuilder.OpenElement(60, "div");
						entryBuilder.AddAttribute(61, "style", "text-align: left;");
						entryBuilder.AddAttribute(62, CssScope);
						entryBuilder.OpenElement(63, "div");
						entryBuilder.AddAttribute(64, CssScope);
						entryBuilder.OpenElement(65, "span");
						entryBuilder.AddAttribute(66, "style", "font-size:18px;");
						entryBuilder.AddAttribute(67, CssScope);
						entryBuilder.AddContent(68, filter.Name);
						entryBuilder.CloseElement();
						entryBuilder.CloseElement();
						entryBuilder.AddMarkupContent(69, "\r\n                                ");
						entryBuilder.OpenElement(70, "div");
						entryBuilder.AddAttribute(71, "style", "margin-left:10px;");
						entryBuilder.AddAttribute(72, CssScope);
						entryBuilder.OpenElement(73, "span");
						entryBuilder.AddAttribute(74, "style", "font-size:11px; opacity:0.9;");
						entryBuilder.AddAttribute(75, CssScope);
						// UIText goes through BlazorHelpers.LineBreak with "<br/>" as the
						// separator before it is added as content.
						entryBuilder.AddContent(76, BlazorHelpers.LineBreak(filter.UIText, StringSplitOptions.None, true, "<br/>"));
						entryBuilder.CloseElement();
						entryBuilder.CloseElement();
						entryBuilder.CloseElement();
						entryBuilder.AddMarkupContent(77, "\r\n\t\t\t\t\t\t\t");

						// The spacer after the text takes up the remaining width of the entry row.
						entryBuilder.OpenComponent<MudSpacer>(78);
						entryBuilder.CloseComponent();
						entryBuilder.CloseElement();
					}));
					triggerBuilder.CloseComponent();
				}));
				builder.CloseComponent();
				builder.CloseElement();
			}
			// Closes the bordered list box first and then the outer column container.
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
