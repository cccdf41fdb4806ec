/*
 * Hosts the alerts management page for one Quantum Space, whose id comes from the route. On first
 * load it wraps setup in StartOperation and EndOperation. Inside that it ensures the Quantum
 * Space, pushes a breadcrumb, loads the view model and marks the page initialized. If any step
 * throws, it shows the error and navigates back. The context-menu handlers either navigate to the
 * add/edit page or pass the clicked alert to the view model for deletion.
 */
using BlazorContextMenu;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Alerts;
using Welbelio.Glow.Base.GUI;
using System;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts
{
	[Authorize]

	[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Alerts/")]
	public partial class Index : PageBase<MainViewModel>
	{
		/// <summary>
		/// Builds the same segments as the route template, so QuantumSpace 7 yields a path for
		/// QuantumSpace/7/Dashboard/Manage/Alerts.
		/// </summary>
		public static string BuildURI(long QuantumSpace)
		{
			return BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Alerts" });
		}
		[Inject] private ILogger<Index> logger { get; set; }

		[Parameter]
		public long QuantumSpace { get; set; }

		protected override MainViewModel ConstructViewModel() => new(this, ConnectionManager);

		protected override async Task OnInitializedAsync()
		{
			await StartOperation();
			try
			{
				this.BusyStatusMsg = "Setting up Quantum Space...";

				await this.EnsureQuantumSpace(this.QuantumSpace);

				PushBreadcrumb("Alerts", "/img/alert.png");

				// With no view model the await falls back to a completed task, so initialization
				// still reaches MarkInitialized.
				await (this.ViewModel?.LoadAsync() ?? Task.CompletedTask);

				MarkInitialized();
			}
			catch (Exception ex)
			{
				// The error is shown before navigating away. The finally block still runs
				// EndOperation after the return.
				await this.ShowOperationError(ex);
				await this.GoBack();
				return;
			}
			finally
			{
				await EndOperation();
			}
		}

		/// <summary>
		/// New alerts take the add/edit page URI without an alert id, while editing passes the
		/// clicked alert's Id.
		/// </summary>
		async Task ctx_New_Click()
		{
			NavigationManager.NavigateTo(AddEditPage.BuildURI(QuantumSpace), forceLoad: false);
		}

		async Task ctx_Edit_Click(ItemClickEventArgs e)
		{
			MainViewModel.AlertMV clickedAlert = e?.Data as MainViewModel.AlertMV;
			NavigationManager.NavigateTo(AddEditPage.BuildURI(QuantumSpace, clickedAlert.Id), forceLoad: false);
		}
		async Task ctx_Delete_Click(ItemClickEventArgs e)
		{
			MainViewModel.AlertMV clickedAlert = e?.Data as MainViewModel.AlertMV;


			// Deletion is left to the view model, and the page awaits it only when a view model
			// exists.
			await (this.ViewModel?.btn_Delete_Alert_Click(clickedAlert) ?? Task.CompletedTask);
		}
	}

}
