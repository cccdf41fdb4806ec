/*
 * Razor page that runs a wizard for purging the app state machines of one queue in a Quantum
 * Space. On startup it fills the state chips from the view model's filter flags, then sets up the
 * Quantum Space and breadcrumb. Tri-state radio properties are mapped onto pairs of view-model
 * booleans. Leaving the configure step forward writes the chips back into the filters, and
 * confirming asks the user before the purge starts in the background and the wizard jumps to its
 * last step.
 */
using Microsoft.AspNetCore.Authorization;

using Microsoft.AspNetCore.Components;

using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

using Microsoft.AspNetCore.WebUtilities;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using Microsoft.JSInterop;

using MudBlazor;

using Welbelio.ExpressionParser;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppStateMachines;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components.Wizard;
using Welbelio.Glow.Base.Deploy;
using Welbelio.Glow.Base.Rollout;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.SDK.Photons;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppStateMachines
{
	[Authorize]
	[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/App/AppStateMachines/{QueueId:long}/Purge")]
	public partial class PurgePage : PageBase<PurgeViewModel>
	{
		/// <summary>
		/// Segments follow the route template, so BucketId fills the QueueId slot and bucketName
		/// becomes the QueueName query value.
		/// </summary>
		public static string BuildURI(long QuantumSpace, long BucketId, string? bucketName = null)
			=> BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "App", "AppStateMachines", BucketId, "Purge" }, new (string, object)[] { ("QueueName", bucketName) });

		[Inject]
		private ILogger<PurgePage> logger { get; set; }

		[Parameter]
		public long QuantumSpace { get; set; }

		[Parameter]
		public long QueueId { get; set; }

		[Parameter, SupplyParameterFromQuery]
		public string? QueueName { get; set; }

		Wizard wizard { get; set; }


		ICollection<string> _selectedStates = new List<string>();
		/// <summary>
		/// Both accessors copy the list, so callers never share the backing collection; assigning
		/// null leaves it null.
		/// </summary>
		IReadOnlyCollection<string> selectedStates
		{
			get => _selectedStates?.ToList();
			set => _selectedStates = value != null ? value.ToList() : null;
		}
		ICollection<string> _selectedTypes = new List<string>();
		IReadOnlyCollection<string> selectedTypes
		{
			get => _selectedTypes?.ToList();
			set => _selectedTypes = value != null ? value.ToList() : null;
		}

		protected override PurgeViewModel ConstructViewModel()
		{
			return new PurgeViewModel(this, ConnectionManager, QueueId, QueueName);
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();

			// OnInitialized runs before OnInitializedAsync, so the chips reflect the view model's
			// defaults on the first render; the capitalised names are matched case-insensitively
			// later.
			if (ViewModel.Filter_Completed)
				_selectedStates.Add("Completed");
			if (ViewModel.Filter_Running)
				_selectedStates.Add("Running");
			if (ViewModel.Filter_Faulted)
				_selectedStates.Add("Faulted");
			if (ViewModel.Filter_Canceled)
				_selectedStates.Add("Canceled");
		}

		protected override async Task OnInitializedAsync()
		{
			// StartOperation and EndOperation bracket the setup; MarkInitialized is reached only
			// if EnsureQuantumSpace succeeds, otherwise the error is shown and the page navigates
			// back.
			await StartOperation("AppStateMachineS");

			try
			{
				BusyStatusMsg = "Setting up Quantum Space...";
				await EnsureQuantumSpace(QuantumSpace);

				PushBreadcrumb("AppStateMachine Purge", "/img/Trash.png");

				MarkInitialized();
			}
			catch (Exception ex)
			{
				await ShowOperationError(ex);
				await GoBack();
			}
			finally
			{
				await EndOperation();
			}
		}

		bool? rbtn_ByDate
		{
			get
			{
				// Returns null when neither flag is set; OlderThan wins if both are somehow true.
				if (ViewModel.rbtn_ByDate_OlderThan)
					return true;
				else if (ViewModel.rbtn_ByDate_NewerThan)
					return false;
				else
					return null;
			}
			set
			{
				// Both flags are cleared first so at most one stays true; for example, setting
				// false leaves OlderThan false and NewerThan true, and setting null clears both.
				ViewModel.rbtn_ByDate_OlderThan = false;
				ViewModel.rbtn_ByDate_NewerThan = false;

				if (value == true)
					ViewModel.rbtn_ByDate_OlderThan = true;
				else if (value == false)
					ViewModel.rbtn_ByDate_NewerThan = true;
			}
		}

		bool? rbtn_ByVolume
		{
			get
			{
				// Same tri-state mapping: true means KeepLatest, false means DeleteOlder, null
				// means neither.
				if (ViewModel.rbtn_ByVolume_KeepLatest)
					return true;
				else if (ViewModel.rbtn_ByVolume_DeleteOlder)
					return false;
				else
					return null;
			}
			set
			{
				ViewModel.rbtn_ByVolume_DeleteOlder = false;
				ViewModel.rbtn_ByVolume_KeepLatest = false;

				if (value == true)
					ViewModel.rbtn_ByVolume_KeepLatest = true;
				else if (value == false)
					ViewModel.rbtn_ByVolume_DeleteOlder = true;
			}
		}


		void fixFiltersFromList()
		{
			// Lowercasing makes a "Completed" chip match "completed"; if the chip list is null,
			// all four filters become false.
			var chipsList = _selectedStates
				?.Select(c => c?.ToString()?.ToLowerInvariant())
				.WhereNotNullOrEmpty()
				.ToList();


			ViewModel.Filter_Completed = chipsList?.Contains("completed") ?? false;

			ViewModel.Filter_Running = chipsList?.Contains("running") ?? false;

			ViewModel.Filter_Faulted = chipsList?.Contains("faulted") ?? false;

			ViewModel.Filter_Canceled = chipsList?.Contains("canceled") ?? false;
		}

		async Task<bool> Wizard_Configure_OnExit(WizardStep prev, WizardStep cur, bool forward)
		{
			// Only forward moves are checked; going back always succeeds, and returning false
			// keeps the wizard on the configure step.
			if (forward == true)
			{
				fixFiltersFromList();

				if (await ViewModel.btn_SetupTab_Configure_Click() == false)
					return false;
			}
			return true;
		}

		async Task<bool> Wizard_Confirm_OnExit(WizardStep prev, WizardStep cur, bool forward)
		{
			if (forward == true)
			{
				await StartOperation("PURGE AppStateMachineS");

				using (BusyCancellationTokenSource = new CancellationTokenSource())
				{
					try
					{
						// The estimate comes from the view model as an approximate count, hence
						// the tilde.
						var confirmMsg = $"Are you sure you want to purge ~{ViewModel.Estimation} State-Machines?";
						// Declining returns false, keeping the wizard on this step; EndOperation
						// in the finally runs on every path out of the try.
						if (await ShowOperationOkCancel(confirmMsg, OperationIcons.Question, "No", "Delete!") == false)
							return false;
					}
					catch (Exception ex)
					{
						// If the confirmation dialog throws, the error is shown and the wizard
						// stays on this step without starting the purge.
						await ShowOperationError("Could not purge State-Machines" + Environment.NewLine + ex.Message);
						return false;
					}
					finally
					{
						await EndOperation();
					}

					// Not awaited, so this handler returns true and the wizard leaves the step
					// while the purge runs separately.
					InvokeAsync(startPurge).IgnoreWarning();

					return true;
				}
			}
			return true;
		}


		async Task startPurge()
		{
			await Task.Delay(150);
			// The purge runs only after the 150 ms delay.
			await ViewModel.btn_SetupTab_Confirm_Click();

			// Once the purge call returns, the wizard moves to its last step, then StateHasChanged
			// re-renders the page.
			await wizard.SetActive(wizard.Steps.Last(), true);

			StateHasChanged();
		}
	}
}
