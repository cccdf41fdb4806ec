/*
 * Admin page that lists users. On initialization it wraps loading in a start/end operation pair,
 * adds a breadcrumb and asks its view model to load the users. If loading fails it shows the error
 * and navigates back. Click handlers either navigate to the per-user, add or edit pages, or pass
 * the context-menu item's user to the view model for enabling, disabling or deleting.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;
using Welbelio.Glow.Base.GUI;
using Microsoft.Extensions.Logging;
using BlazorContextMenu;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels;

namespace Welbelio.Glow.Blaze.Pages.Admin.Users;

[Authorize]
[Route("/Admin/Users")]
public partial class Index : PageBase<MainViewModel>
{
	/// <summary>
	/// Builds this page's path from the same two segments as the Route attribute, so other pages
	/// can link here.
	/// </summary>
	public static string BuildURI()
	{
		return BlazorHelpers.BuildUri(new object[] { "Admin", "Users" });
	}

	[Inject]
	private ILogger<Index> logger { get; set; } = null!;

	protected override MainViewModel ConstructViewModel()
	{
		return new MainViewModel(this, ConnectionManager!);
	}

	protected override async Task OnInitializedAsync()
	{
		await StartOperation();

		try
		{
			PushBreadcrumb("Users", "/img/user.png");
			// If ViewModel is null, awaiting the completed task skips loading without raising an
			// error.
			await (ViewModel?.UpdateUsers() ?? Task.CompletedTask);
			MarkInitialized();
		}
		catch (Exception e)
		{
			await ShowOperationError(e);
			await GoBack();
		}
		finally
		{
			// Runs on both success and failure, closing the operation opened by StartOperation.
			await EndOperation();
		}
	}

	private async Task btn_User_Click(MainViewModel.UserMV user)
	{
		NavigationManager!.NavigateTo(UserPage.BuildURI(user.Id), false);
	}

	private async Task ctx_New_Click()
	{
		NavigationManager!.NavigateTo(AddPage.BuildURI(), false);
	}

	private async Task ctx_Edit_Click(ItemClickEventArgs e)
	{
		// The context menu hands over the clicked row as untyped data; a null or non-user value
		// gives null here.
		MainViewModel.UserMV? u = e?.Data as MainViewModel.UserMV;
		NavigationManager!.NavigateTo(EditPage.BuildURI(u!.Id), false);
    }
	
	private async Task ctx_Enable_Click(ItemClickEventArgs e)
	{
        MainViewModel.UserMV? u = e?.Data as MainViewModel.UserMV;
		// Enable and Disable call the same view-model method with only the user.
		await (ViewModel?.ctxMenu_EnableDisable_Click(u!) ?? Task.CompletedTask);
    }

	private async Task ctx_Disable_Click(ItemClickEventArgs e)
	{
        MainViewModel.UserMV? u = e?.Data as MainViewModel.UserMV;
        await (ViewModel?.ctxMenu_EnableDisable_Click(u!) ?? Task.CompletedTask);
    }

	private async Task ctx_Delete_Click(ItemClickEventArgs e)
	{
        MainViewModel.UserMV? u = e?.Data as MainViewModel.UserMV;
        await (ViewModel?.btn_Delete_User_Click(u!) ?? Task.CompletedTask);
    }
}
