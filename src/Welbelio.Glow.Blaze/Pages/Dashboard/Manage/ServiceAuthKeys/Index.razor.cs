/*
 * Renders a page that lists the service authentication keys of one quantum space and lets the user
 * add, copy or delete them. On initialization the page sets up the quantum space, pushes a
 * breadcrumb and asks the view model to load its keys. Rendering draws a title, a toolbar button
 * that navigates to the add-key page, a single shared context menu, and one trigger per key in
 * ViewModel.AuthKeys. Each trigger hands its key view model to the menu as Data, and the Copy and
 * Delete handlers cast it back to pick the key they act on.
 */
using BlazorContextMenu;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.ServiceAuthKeys;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.JSInterop;
using MudBlazor;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Welbelio.SPChannel;
using System.Text.Json;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.ServiceAuthKeys
{
	[Authorize]
	[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/ServiceAuthKeys")]
	public class Index : PageBase<Base.Blaze.ViewModels.Pages.Dashboard.Manage.ServiceAuthKeys.MainViewModel>
	{
		/// <summary>
		/// Builds the URI from segments in the same order as the Route template, so the path it
		/// returns matches this page's route when given the same QuantumSpace value.
		/// </summary>
		public static string BuildURI(long QuantumSpace)
		{
			return BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage", "ServiceAuthKeys");
		}

		[Parameter]
		public long QuantumSpace { get; set; }

		[Inject]
		private ILogger<Index> logger { get; set; }

		protected override MainViewModel ConstructViewModel()
		{
			return new Base.Blaze.ViewModels.Pages.Dashboard.Manage.ServiceAuthKeys.MainViewModel(
				this,
				ConnectionManager
				);
		}

		protected override async Task OnInitializedAsync()
		{
			// StartOperation is paired with EndOperation in the finally block, so the busy state
			// is closed whether setup succeeds or throws.
			await StartOperation();
			try
			{
				BusyStatusMsg = "Setting up Quantum Space...";
				await EnsureQuantumSpace(QuantumSpace);
				PushBreadcrumb("Service AuthKeys", "/img/Key.png");
				// If ViewModel is null, this awaits a completed task, so no keys are loaded.
				await (ViewModel?.UpdateKeys() ?? Task.CompletedTask);

				// Reached only when every setup step above completed without throwing.
				MarkInitialized();
			}
			catch (Exception e)
			{
				// Any failure during setup is shown to the user, and then the page navigates back
				// instead of staying half set up.
				await ShowOperationError(e);
				await GoBack();
			}
			finally
			{
				await EndOperation();
			}
		}

		private async Task ctx_AddKey_Click()
		{
			NavigationManager.NavigateTo(AddAuthKeyPage.BuildURI(QuantumSpace));
		}

		private async Task ctx_Copy_Click(ItemClickEventArgs e)
		{
			// If Data is not an AuthKeyMV, akmv is null, reading akmv.Key throws inside the try,
			// and the error alert is shown.
			var akmv = e?.Data as MainViewModel.AuthKeyMV;
			try
			{
				// Calls a JavaScript function named CopyToClipboard with the raw key text; a
				// failure in the JS call also ends in the error alert.
				await JSRuntime.InvokeVoidAsync("CopyToClipboard", akmv.Key);
				AlertService.Alert(new Alert()
				{
					Type = AlertType.Success,
					Message = "Service AuthKey copied to clipboard",
					AutoClose = true,
				});
			}
			catch
			{
				AlertService.Alert(new Alert()
				{
					Type = AlertType.Error,
					Message = "Failed to copy to clipboard",
					AutoClose = true,
				});
			}
		}

		private async Task ctx_Delete_Click(ItemClickEventArgs e)
		{
			var akmv = e?.Data as MainViewModel.AuthKeyMV;
			// Deletion is delegated to the view model; if ViewModel is null, nothing is deleted.
			await (ViewModel?.btn_Delete_AuthKey_Click(akmv) ?? Task.CompletedTask);
		}

		/// <summary>
		/// Sequence numbers are fixed per code position so Blazor's diff can match frames between
		/// renders; inside the foreach the same numbers repeat for each key.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			//page title
			builder.OpenComponent<PageTitleEx>(0);
			builder.AddComponentParameter(1, "Icon", "/img/Key.png");
			builder.AddComponentParameter(2, "Title", "Service Authentication Keys");
			builder.CloseComponent();

			//toolbar
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "page_toolbar_w_padding");
			builder.OpenComponent<MudTooltip>(5);
			builder.AddComponentParameter(6, "Text", "Add new Authentication Key");
			builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(tooltip =>
			{
				tooltip.OpenComponent<MudButton>(8);
				tooltip.AddComponentParameter(9, "Variant", Variant.Filled);
				tooltip.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ctx_AddKey_Click)));
				tooltip.AddComponentParameter(11, "ChildContent", (RenderFragment)(button =>
				{
					button.AddMarkupContent(12, "<img src=\"/img/GreenPlus.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\"> Add new key");
				}));
				tooltip.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();

			//context menu
			builder.OpenComponent<BlazorContextMenu.ContextMenu>(13);
			// This Id must equal the MenuId given to each ContextMenuTrigger below, or
			// right-clicking a key opens no menu.
			builder.AddComponentParameter(14, "Id", "ctx_AuthKey");
			builder.AddComponentParameter(15, "ChildContent", (RenderFragment<MenuRenderingContext>)(context => menu =>
			{
				menu.OpenComponent<BlazorContextMenu.Item>(16);
				// ctx_Copy_Click reads the clicked key from the ItemClickEventArgs Data set on the
				// trigger.
				menu.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<ItemClickEventArgs>(this, new Func<ItemClickEventArgs, Task>(ctx_Copy_Click)));
				menu.AddComponentParameter(18, "ChildContent", (RenderFragment)(item =>
				{
					item.AddMarkupContent(19, "<img src=\"/img/Copy.png\" class=\"ctx_menuitem_icon\">");
					item.AddMarkupContent(20, "<span class=\"ctx_menuitem_text\"> Copy Key</span>");
				}));
				menu.CloseComponent();

				menu.OpenComponent<BlazorContextMenu.Item>(21);
				menu.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<ItemClickEventArgs>(this, new Func<ItemClickEventArgs, Task>(ctx_Delete_Click)));
				menu.AddComponentParameter(23, "ChildContent", (RenderFragment)(item =>
				{
					item.AddMarkupContent(24, "<img src=\"/img/Trash.png\" class=\"ctx_menuitem_icon\">");
					item.AddMarkupContent(25, "<span class=\"ctx_menuitem_text\"> Delete</span>");
				}));
				menu.CloseComponent();
			}));
			builder.CloseComponent();

			//keys list
			builder.OpenElement(26, "div");
			builder.AddAttribute(27, "style", "display: flex; flex-direction: column; min-height: calc(100% - 130px);");
			builder.AddMarkupContent(28, "<span>Authentication Keys : </span>");
			builder.OpenElement(29, "div");
			builder.AddAttribute(30, "style", "background-color: #111; padding:2px; border-width:1px; border-color:#999; border-radius:6px; min-height:400px; flex-grow: 1;");
			// One trigger is emitted per key, in the order ViewModel.AuthKeys yields them; an
			// empty list leaves the bordered box empty.
			foreach (var key in ViewModel.AuthKeys)
			{
				builder.OpenComponent<ContextMenuTrigger>(31);
				builder.AddComponentParameter(32, "MenuId", "ctx_AuthKey");
				// Passing the key view model as Data is what lets the Copy and Delete handlers
				// know which key was right-clicked.
				builder.AddComponentParameter(33, "Data", key);
				builder.AddComponentParameter(34, "ChildContent", (RenderFragment)(entry =>
				{
					entry.OpenElement(35, "div");
					entry.AddAttribute(36, "class", "authKeyEntry");
					entry.AddMarkupContent(37, "<img src=\"/img/Key.png\" width=\"48\" height=\"48\" style=\"margin: auto 8px;\">");

					entry.OpenElement(38, "div");

					entry.OpenElement(39, "p");
					entry.OpenElement(40, "span");
					entry.AddAttribute(41, "class", "authKeyName");
					entry.AddContent(42, key.KeyName);
					entry.CloseElement();
					entry.CloseElement();

					entry.OpenElement(43, "p");
					entry.OpenElement(44, "span");
					entry.AddAttribute(45, "class", "authKeyServiceName");
					entry.AddContent(46, "Service : ");
					entry.AddContent(47, key.ServiceName);
					entry.CloseElement();
					entry.CloseElement();

					// The comment line is drawn only when the comment has non-whitespace text, so
					// null, empty and blank comments add no paragraph.
					if (!string.IsNullOrWhiteSpace(key.Comment))
					{
						entry.OpenElement(48, "p");
						entry.OpenElement(49, "span");
						entry.AddAttribute(50, "class", "authKeyComment");
						entry.AddContent(51, "Comment : ");
						entry.AddContent(52, key.Comment);
						entry.CloseElement();
						entry.CloseElement();
					}

					entry.CloseElement();

					entry.OpenComponent<MudSpacer>(53);
					entry.CloseComponent();

					entry.CloseElement();
				}));
				builder.CloseComponent();
			}
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
