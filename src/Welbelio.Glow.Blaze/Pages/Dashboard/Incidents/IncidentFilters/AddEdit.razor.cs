/*
 * Blazor page that adds or edits one incident filter; the presence of the FilterId route segment
 * selects edit mode. Initialization sets up the quantum space, pushes a breadcrumb, loads the view
 * model and marks the page initialized, all inside one busy operation. Any failure shows the error
 * and navigates back. Save hands off to the view model and leaves for the filter list only on
 * success.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

using Welbelio.Glow.Base.Blaze.ViewModels.Pages;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Incidents.IncidentFilters;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Incidents.IncidentFilters
{
    /// <summary>
    /// Add/Edit Incident Filter Page
    /// </summary>
    [Authorize]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Incidents/Filters/Add")]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Incidents/Filters/{FilterId:long}/Edit")]
    public partial class AddEditPage : PageBase<AddEditViewModel>
    {
        #region URI Builders
        /// <summary>
        /// Segments follow the Add route template, so the link lands on this page in add mode.
        /// </summary>
        public static string BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Incidents", "Filters", "Add" });
        /// <summary>
        /// FilterId sits before "Edit" to match the second route, which opens the page in edit
        /// mode.
        /// </summary>
        public static string BuildURI(long QuantumSpace, long FilterId) => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Incidents", "Filters", FilterId, "Edit" });
        #endregion

        #region Properties

        #region Public
        [Inject]
        ILogger<AddEditPage> logger { get; set; }

        /// <summary>
        /// The Id of the Quantum Space that contains the Incident Filters.
        /// </summary>
        [Parameter]
        public long QuantumSpace { get; set; } = 0;

        /// <summary>
        /// The Id of the Incident Filter to edit.
        /// </summary>
        [Parameter]
        public long? FilterId { get; set; } = null;

        /// <summary>
        /// Whether this instance is in Edit mode
        /// </summary>
        public bool isEditing => FilterId.HasValue;
        #endregion

        #endregion

        /// <inheritdoc />
        protected override AddEditViewModel ConstructViewModel() => new(this,
            ConnectionManager,
            FilterId);

        /// <inheritdoc />
        protected override async Task OnInitializedAsync()
        {
            // The operation opened here is closed in the finally block, so it ends even when setup
            // throws.
            await StartOperation(null, "");
            try
            {
                //--------------------------------------------------------------------------------
                BusyStatusMsg = "Setting up Quantum Space...";
                // A failure here skips the breadcrumb and the view model load and goes straight to
                // the catch.
                await EnsureQuantumSpace(QuantumSpace);

                // Save pops this breadcrumb before leaving the page.
                PushBreadcrumb(isEditing ? "Edit" : "Add");
                //--------------------------------------------------------------------------------

                //--------------------------------------------------------------------------------
                BusyStatusMsg = "Preparing View...";
                // A null view model is treated as having nothing to load.
                await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
                //--------------------------------------------------------------------------------

                MarkInitialized();
            }
            catch (Exception e)
            {
                // MarkInitialized is skipped on this path, and the user is sent back after seeing
                // the error.
                await ShowOperationError(e);
                await GoBack();
            }
            finally { await EndOperation(); }
        }

        async Task Save()
        {
            // A null view model counts as a failed save, so the page stays open.
            if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
            {
                PopBreadcrumb();
                // Passing false navigates without forcing a full page reload.
                NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace), false);
            }
        }

    }
}
