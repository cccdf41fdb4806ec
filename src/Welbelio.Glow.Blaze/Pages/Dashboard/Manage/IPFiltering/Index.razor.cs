/*
 * Hosts the IP filter list page for a quantum space. It uses the same first-load sequence as the
 * add/edit page: quantum space setup, breadcrumb with icon, view model load, and error handling
 * that goes back. Context-menu handlers open the add/edit page, built through
 * AddEditPage.BuildURI, or pass a row's filter to the view model for deletion. AddEditPage returns
 * here through BuildURI after a successful save.
 */
using System;
using System.Threading.Tasks;
using BlazorContextMenu;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.IPFiltering;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.IPFiltering
{
	[Authorize]
	[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/IPFiltering/")]
	public partial class Index : PageBase<MainViewModel>
	{
		[Inject] private ILogger<Index> logger { get; set; }

		[Parameter] public long QuantumSpace { get; set; }

		protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

		protected override async Task OnInitializedAsync()
		{
			await StartOperation();

			try
			{
				BusyStatusMsg = "Setting up Quantum Space...";
				await EnsureQuantumSpace(QuantumSpace);

				// Unlike the add/edit page, this breadcrumb carries an icon as well as a label.
				PushBreadcrumb("IP Filters", "/img/ip_block.png");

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

		//////////////////////////////////////////////////////////////////////////////
		// Event Handlers

		async Task ctx_New_Click()
		{
			// Uses the URI without FilterId, so the add/edit page opens in add mode.
			NavigationManager.NavigateTo(AddEditPage.BuildURI(QuantumSpace));
		}
		async Task ctx_Edit_Click(ItemClickEventArgs e)
		{
			// The menu item's Data is cast with as, so anything other than a FilterMV becomes
			// null.
			var filter = e?.Data as MainViewModel.FilterMV;
			// Puts the filter's Id in the Edit route, which sets FilterId and therefore isEditing
			// on the target page.
			NavigationManager.NavigateTo(AddEditPage.BuildURI(QuantumSpace, filter.Id));
		}
		async Task ctx_Delete_Click(ItemClickEventArgs e)
		{
			var filter = e?.Data as MainViewModel.FilterMV;
			// Leaves deletion entirely to the view model; when ViewModel is null nothing happens.
			await (ViewModel?.btn_Delete_Filter_Click(filter) ?? Task.CompletedTask);
		}
		//////////////////////////////////////////////////////////////////////////////
		public static string BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri("QuantumSpace",QuantumSpace,"Dashboard","Manage","IPFiltering");

	}
}
