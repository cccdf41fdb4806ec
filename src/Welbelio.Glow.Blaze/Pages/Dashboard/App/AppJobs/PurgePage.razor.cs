/*
 * Code-behind for a wizard page that purges app jobs from one queue. On setup it copies the view
 * model's state and type filter flags into string lists that back the selection controls. It then
 * prepares the quantum space and breadcrumb inside a busy operation, going back to the previous
 * page on error. Tri-state radio properties map onto pairs of view-model flags. Leaving the
 * configure step forward writes the lists back into the flags before the configure action runs.
 * Leaving the confirm step asks for confirmation and then starts the purge after a short delay,
 * moving the wizard to its last step.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppJobs;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components.Wizard;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.App.AppJobs;

public partial class PurgePage
{

    [Inject] private ILogger<PurgePage>? logger { get; set; }

	[Parameter] public long QuantumSpace { get; set; }
	[Parameter] public long QueueId { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? QueueName { get; set; }

    #region UI Component Variables

    private Wizard? wizard;

    private ICollection<string>? _selectedStates = new List<string>();
    /// <summary>
    /// Each get returns a new list and each set stores a new list, so a binding replaces the whole
    /// selection rather than changing the stored list in place.
    /// </summary>
    private IReadOnlyCollection<string>? selectedStates
    {
        get => _selectedStates?.ToList();
        set => _selectedStates = value?.ToList();
    }

    private ICollection<string>? _selectedTypes = new List<string>();
    private IReadOnlyCollection<string>? selectedTypes
    {
        get => _selectedTypes?.ToList();
        set => _selectedTypes = value?.ToList();
    }

    #endregion



    protected override PurgeViewModel ConstructViewModel() => new(this, ConnectionManager, QueueId, QueueName);
    


    protected override void OnInitialized()
    {
        base.OnInitialized();


        // Only flags that are true add a label, and each label lower-cases to the name that
        // fixFiltersFromList looks for, e.g. "Completed" becomes "completed".
        if (ViewModel.Filter_Completed) _selectedStates.Add("Completed");
        if (ViewModel.Filter_Pending) _selectedStates.Add("Pending");
        if (ViewModel.Filter_Scheduled) _selectedStates.Add("Scheduled");
        if (ViewModel.Filter_Running) _selectedStates.Add("Running");
        if (ViewModel.Filter_Failed) _selectedStates.Add("Failed");
        if (ViewModel.Filter_Faulted) _selectedStates.Add("Faulted");
        if (ViewModel.Filter_Canceled) _selectedStates.Add("Canceled");

        if (ViewModel.Filter_OneTime) _selectedTypes.Add("OneTime");
        if (ViewModel.Filter_Recurring) _selectedTypes.Add("Recurring");

    }

    protected override async Task OnInitializedAsync()
    {
        // The EndOperation call in the finally block closes this operation whether setup succeeds
        // or fails.
        await StartOperation("APPJOBS");
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);

            PushBreadcrumb("AppJob Purge", "/img/Trash.png");

            // Reached only when quantum-space setup succeeds; on an exception the error is shown
            // and the page navigates back instead.
            MarkInitialized();
        }
        catch (Exception e)
        {
            await ShowOperationError(e);
            await GoBack();
        }
        finally { await EndOperation(); }
    }


    /// <summary>
    /// For example, BuildURI(5, 12, "q") passes the segments QuantumSpace, 5, Dashboard, App,
    /// AppJobs, 12, Purge together with a QueueName query pair holding "q".
    /// </summary>
    public static string BuildURI(long QuantumSpace, long QueueId, string? queueName = null)
        => BlazorHelpers.BuildUri(["QuantumSpace", QuantumSpace, "Dashboard", "App", "AppJobs", QueueId, "Purge"], ("QueueName", queueName));




    #region ____________ UI Controls Specific ____________

    /// <summary>
    /// True means older-than, false means newer-than, and null means neither flag is set. The
    /// setter clears both flags first, so assigning through this property leaves at most one of
    /// them true.
    /// </summary>
    private bool? rbtn_ByDate
    {
        get => ViewModel.rbtn_ByDate_OlderThan ? true :
                ViewModel.rbtn_ByDate_NewerThan ? false :
                null;
        set
        {
            ViewModel.rbtn_ByDate_OlderThan = false;
            ViewModel.rbtn_ByDate_NewerThan = false;

            if (value == true) ViewModel.rbtn_ByDate_OlderThan = true;
            else if (value == false) ViewModel.rbtn_ByDate_NewerThan = true;
        }
    }

    /// <summary>
    /// True maps to keep-latest and false to delete-older, with the same clear-then-set rule as the
    /// date choice.
    /// </summary>
    private bool? rbtn_ByVolume
    {
        get => ViewModel.rbtn_ByVolume_KeepLatest ? true :
                ViewModel.rbtn_ByVolume_DeleteOlder ? false :
                null;
        set
        {
            ViewModel.rbtn_ByVolume_DeleteOlder = false;
            ViewModel.rbtn_ByVolume_KeepLatest = false;

            if (value == true) ViewModel.rbtn_ByVolume_KeepLatest = true;
            else if (value == false) ViewModel.rbtn_ByVolume_DeleteOlder = true;
        }
    }

    #endregion




    #region ____________ Wizard Page Navigation ____________

    private void fixFiltersFromList()
    {
        // Matching ignores case: each entry is lower-cased and null or empty entries are dropped.
        // A flag ends up true only when its name is present, and a null list leaves every flag
        // false.
        var lowerCased = _selectedStates?.Select(c => c?.ToString()?.ToLowerInvariant())?.WhereNotNullOrEmpty()?.ToList();
        ViewModel.Filter_Completed = lowerCased?.Contains("completed") == true;
        ViewModel.Filter_Pending = lowerCased?.Contains("pending") == true;
        ViewModel.Filter_Scheduled = lowerCased?.Contains("scheduled") == true;
        ViewModel.Filter_Running = lowerCased?.Contains("running") == true;
        ViewModel.Filter_Failed = lowerCased?.Contains("failed") == true;
        ViewModel.Filter_Faulted = lowerCased?.Contains("faulted") == true;
        ViewModel.Filter_Canceled = lowerCased?.Contains("canceled") == true;

        lowerCased = _selectedTypes?.Select(c => c?.ToString()?.ToLowerInvariant())?.WhereNotNullOrEmpty()?.ToList();
        ViewModel.Filter_OneTime = lowerCased?.Contains("onetime") == true;
        ViewModel.Filter_Recurring = lowerCased?.Contains("recurring") == true;
    }

    /// <summary>
    /// Moving backward always returns true. Moving forward syncs the filters first, and a null task
    /// from the configure action yields false.
    /// </summary>
    private async Task<bool> Wizard_Configure_OnExit(WizardStep prev, WizardStep cur, bool forward)
    {
        if (forward)
        {
            fixFiltersFromList();
            return
                await (ViewModel.btn_SetupTab_Configure_Click() ?? Task.FromResult(false));
        }
        return true;
    }

    private async Task<bool> Wizard_Confirm_OnExit(WizardStep prev, WizardStep cur, bool forward)
    {
        if (forward)
        {
            await StartOperation("PURGE APPJOBS");
            // A new cancellation source is assigned for this operation, and the using declaration
            // disposes it when this method returns.
            using var surrogate = BusyCancellationTokenSource = new CancellationTokenSource();
            try
            {
                // The prompt shows the view model's estimate; choosing "No" returns false and the
                // purge is never started.
                if (!await ShowOperationOkCancel($"Are you sure you want to purge ~{ViewModel.Estimation} jobs?",
                    OperationIcons.Question, "No", "Delete!"))
                {
                    // wants to cancel the operation
                    return false;
                }
                
            }
            catch(Exception e)
            {
                // The exception message is appended on a new line under the fixed text.
                await ShowOperationError("Could not purge jobs" + Environment.NewLine + e.Message);
                return false;
            }
            finally { await EndOperation(); }


            // Start delete with delay, so previous page is visible when delete job starts
            InvokeAsync(startPurge).IgnoreWarning();
            // Returns true without waiting for the purge, which runs later through InvokeAsync.
            return true;
        }
        return true;
    }

    private async Task startPurge()
    {
        await Task.Delay(150);
        // A null task from the confirm action is treated as finished. After it, the wizard moves
        // to its last step and StateHasChanged requests a re-render.
        await (ViewModel.btn_SetupTab_Confirm_Click() ?? Task.FromResult(false));
        await wizard!.SetActive(wizard.Steps.Last(), true);
        StateHasChanged();
    }

    #endregion



}
