/*
 * Hosts the page for adding or editing one IP filter in a quantum space; the route chosen decides
 * the mode by setting FilterId or leaving it null. On first load it sets up the quantum space,
 * adds a breadcrumb, loads the view model and marks the page initialized. Any failure shows the
 * error and navigates back. EndOperation always closes the StartOperation call. Save hands the
 * form to the view model and returns to the filter list only when the save reports success.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.IPFiltering;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.IPFiltering
{
	[Authorize]
	[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/IPFiltering/Add")]
	[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/IPFiltering/{FilterId:long}/Edit")]
	public partial class AddEditPage : PageBase<AddEditViewModel>
	{
		[Inject] private ILogger<AddEditPage> logger { get; set; }

		[Parameter] public long QuantumSpace { get; set; }
		[Parameter] public long? FilterId { get; set; }

		/// <summary>
		/// True only on the Edit route, which binds FilterId; the Add route leaves it null.
		/// </summary>
		public bool isEditing => FilterId.HasValue;

		/// <summary>
		/// FilterId goes to the view model, so it is null when adding and the filter's id when
		/// editing.
		/// </summary>
		protected override AddEditViewModel ConstructViewModel() => new AddEditViewModel(this, ConnectionManager, FilterId);

		protected override async Task OnInitializedAsync()
		{
			await StartOperation(); 

			try
			{
				BusyStatusMsg = "Setting up Quantum Space...";
				await EnsureQuantumSpace(QuantumSpace);

				PushBreadcrumb(isEditing ? "Edit" : "Add");

				// A null ViewModel becomes a completed task, so the await does not throw.
				await (ViewModel?.LoadAsync() ?? Task.CompletedTask);

				MarkInitialized();
			}
			catch (Exception e)
			{
				await ShowOperationError(e);
				// A failure skips MarkInitialized and leaves the page by going back after the
				// error is shown.
				await GoBack();
			}
			finally
			{
				await EndOperation();
			}
		}

		async Task Save()
		{
			// A null view model counts as a failed save, and so does a false result; either way
			// the page stays open.
			if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
			{
				// The Add/Edit breadcrumb is removed before returning to the list page.
				PopBreadcrumb();
				NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace), replace: false, forceLoad: false);
			}
		}
		/// <summary>
		/// Produces the same path as the Add route attribute, with FilterId left out.
		/// </summary>
		public static string BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage", "IPFiltering", "Add");
		public static string BuildURI(long QuantumSpace, long FilterId) => BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage", "IPFiltering", FilterId, "Edit");
	}
}
