/*
 * Blazor code-behind that wraps a view model. It builds the view model from its parameters once,
 * then on every parameter update passes in the service name and reloads. Loading waits for the
 * busy page to be ready, and load errors are shown through it. The edit, cancel and apply buttons
 * hand off to the view model.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.AppFeatures;
using System;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Components.AppFeatures
{
	public partial class AppFeatureFlagViewer
	{
		[Inject]
		private ILogger<AppFeatureFlagViewer> logger { get; set;   }

		private AppFeatureFlagsViewerViewModel ViewModel { get; set; }

		[Parameter]
		public IBusyPage BusyPage { get; set; }

		[Parameter]
		public IChannel Channel { get; set; }

		[Parameter]
		public long QuantumSpaceId { get; set; }

		[Parameter]
		public string ServiceName { get; set; }

		protected override void OnInitialized()
		{
			// Blazor runs this once per instance, before OnParametersSetAsync, so later changes to
			// these three parameters never reach the view model.
			ViewModel = new AppFeatureFlagsViewerViewModel(BusyPage, Channel, QuantumSpaceId);
		}

		protected override async Task OnParametersSetAsync()
		{
			ViewModel.ServiceName = ServiceName;

			// Loading only starts once the busy page has finished initializing.
			await BusyPage.Initialized;
			try
			{
				await (ViewModel?.Load()??Task.CompletedTask);
			}
			catch (Exception ex)
			{
				// Load failures are shown on the busy page, not rethrown to the renderer.
				await BusyPage.ShowOperationError(ex);
			}
		}

		async Task btn_Edit_Click()
		{
			// If the view model returns a null task, it is treated as already completed.
			await (ViewModel.btn_Edit_Click()??Task.CompletedTask);
		}
		async Task btn_CancelEdit_Click()
		{
			await (ViewModel.btn_CancelEdit_Click()??Task.CompletedTask);
		}
		async Task btn_ApplyChanges_Click()
		{
			await (ViewModel.btn_ApplyChanges_Click()??Task.CompletedTask);
		}
	}
}
