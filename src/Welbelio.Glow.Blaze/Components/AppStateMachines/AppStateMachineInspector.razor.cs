/*
 * Shows one app state machine, picked by quantum space and FSM id, and runs its actions through a
 * view model that is built once. Parameter changes reach the view model through
 * OnParametersSetAsync, which reloads only on the first pass or when FSMId changes. Timestamp
 * helpers turn UTC DateTimes or tick counts into local, UTC and elapsed-time text. Button handlers
 * copy links and ids through a JavaScript clipboard function, open the logs page for a ray, and
 * raise OnItemDeleted after a delete.
 */
namespace Welbelio.Glow.Blaze.Components.AppStateMachines
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Logging;
    using Microsoft.JSInterop;
    using MudBlazor;
    using Welbelio.Glow.Base.Blaze.ViewModels;
    using Welbelio.Glow.Base.Blaze.ViewModels.Components.AppStateMachines;
    using Welbelio.Glow.Base.GUI;
    using Welbelio.Glow.Blaze.Pages.Dashboard.Logs;
    using Welbelio.Glow.SDK;

    public partial class AppStateMachineInspector : ComponentBase
    {
        [Inject]
        private ILogger<AppStateMachineInspector> logger { get; set; }

        [Inject]
        private IDialogService DialogService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IAlertService AlertService { get; set; }

        [Inject]
        private IBreadcrumbService BreadcrumbService { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Inject]
        private IPlatformServices PlatformServices { get; set; }

        [Parameter]
        public IBusyPage BusyPage { get; set; }

        [Parameter]
        public IChannel Channel { get; set; }

        [Parameter]
        public long QuantumSpaceId { get; set; }

        [Parameter]
        public Guid FSMId { get; set; }

        /// <summary>Triggered when the entry gets deleted</summary>
        [Parameter]
        public EventCallback OnItemDeleted { get; set; }

        private AppStateMachineInspectorViewModel ViewModel { get; set; }

        private bool IsBusy { get; set; }

        private bool IsEditing { get; set; }

        /// <summary>
        /// Makes the first OnParametersSetAsync load whatever FSMId holds. It is cleared in the
        /// finally block, so a failed first load is not retried until FSMId changes or Reload is
        /// called.
        /// </summary>
        private bool firstLoad = true;

        /// <summary>
        /// The five "f" specifiers print five fractional-second digits.
        /// </summary>
        private static string FullDateTimePattern = "dddd, MMMM d, yyyy h:mm:ss.fffff tt";

        /// <summary>
        /// AddedAt and EditAt are treated as UTC, since they are subtracted from DateTime.UtcNow;
        /// ToLocalTime also treats an Unspecified kind as UTC.
        /// </summary>
        public string AddedAt_TimestampLongLocal => "Local : " + ViewModel.AddedAt.ToLocalTime().ToString(FullDateTimePattern);
        public string AddedAt_TimestampLongUTC => "UTC : " + ViewModel.AddedAt.ToString(FullDateTimePattern);
        public string AddedAt_TimestampPassed => Extensions.HumanFriendlyTimeSpan(DateTime.UtcNow - ViewModel.AddedAt) + " ago";

        public string EditAt_TimestampLongLocal => "Local : " + ViewModel.EditAt.ToLocalTime().ToString(FullDateTimePattern);
        public string EditAt_TimestampLongUTC => "UTC : " + ViewModel.EditAt.ToString(FullDateTimePattern);
        public string EditAt_TimestampPassed => Extensions.HumanFriendlyTimeSpan(DateTime.UtcNow - ViewModel.EditAt) + " ago";

        public string TimeoutAt_TimestampLongLocal => ViewModel.AssignmentTimeoutAt.HasValue ?
            "Local : " + ViewModel.AssignmentTimeoutAt.Value.ToLocalTime().ToString(FullDateTimePattern) :
            "none";
        public string TimeoutAt_TimestampLongUTC => ViewModel.AssignmentTimeoutAt.HasValue ?
            "UTC : " + ViewModel.AssignmentTimeoutAt.Value.ToString(FullDateTimePattern) :
            "none";
        /// <summary>
        /// This gives time remaining, not time passed, so it has no " ago" suffix: the timeout
        /// minus now, positive while the timeout is still ahead.
        /// </summary>
        public string TimeoutAt_TimestampPassed => ViewModel.AssignmentTimeoutAt.HasValue ?
            (Extensions.HumanFriendlyTimeSpan(ViewModel.AssignmentTimeoutAt.Value - DateTime.UtcNow)) :
            "none";

        public string TimestampLongLocal(DateTime datetime) => "Local : " + datetime.ToLocalTime().ToString(FullDateTimePattern);
        public string TimestampLongUTC(DateTime datetime) => "UTC : " + datetime.ToString(FullDateTimePattern);
        public string TimestampPassed(DateTime datetime) => Extensions.HumanFriendlyTimeSpan(DateTime.UtcNow - datetime) + " ago";

        /// <summary>
        /// Ticks are read as UTC, so a value taken from DateTime.UtcNow.Ticks formats back to the
        /// same instant.
        /// </summary>
        public string TimestampLongLocal(long datetimeTicks) => "Local : " + new DateTime(datetimeTicks, DateTimeKind.Utc).ToLocalTime().ToString(FullDateTimePattern);
        public string TimestampLongUTC(long datetimeTicks) => "UTC : " + new DateTime(datetimeTicks, DateTimeKind.Utc).ToString(FullDateTimePattern);
        public string TimestampPassed(long datetimeTicks) => Extensions.HumanFriendlyTimeSpan(DateTime.UtcNow - new DateTime(datetimeTicks, DateTimeKind.Utc)) + " ago";

        /// <summary>
        /// The Raw variants drop the "Local : " and "UTC : " prefixes.
        /// </summary>
        public string TimestampLongLocalRaw(long datetimeTicks) => new DateTime(datetimeTicks, DateTimeKind.Utc).ToLocalTime().ToString(FullDateTimePattern);
        public string TimestampLongUTCRaw(long datetimeTicks) => new DateTime(datetimeTicks, DateTimeKind.Utc).ToString(FullDateTimePattern);

        protected override void OnInitialized()
        {
            // BusyPage, Channel and QuantumSpaceId are captured only here; later in the
            // component's life, only FSMId is pushed into the view model.
            ViewModel = new(BusyPage, Channel, QuantumSpaceId)
            {
                FSMId = FSMId
            };
        }

        protected override async Task OnParametersSetAsync()
        {
            IsBusy = true;
            try
            {
                // changed starts as firstLoad and goes by ref to UpdateParameter, whose return
                // value is stored; a load runs only if changed is true afterwards.
                var changed = firstLoad;
                ViewModel.FSMId = BlazorHelpers.UpdateParameter(ViewModel.FSMId, FSMId, ref changed);

                // The wait for the page to finish initializing comes after FSMId is stored and
                // before any load.
                await BusyPage.Initialized;

                if (changed)
                {
                    // The fallback to a completed task covers both a null view model and a null
                    // task from Load.
                    await (ViewModel?.Load() ?? Task.CompletedTask);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown through the busy page instead of being thrown to the renderer;
                // the finally block still clears the busy flag.
                await BusyPage.ShowOperationError(ex);
            }
            finally
            {
                firstLoad = false;
                IsBusy = false;
            }
        }

        public void btn_ViewRayLogs_Click(string rayId)
        {
            // Opens the logs page built for this quantum space and the given ray id.
            NavigationManager.NavigateTo(Index.BuildURI(QuantumSpaceId, rayId));
        }

        /// <summary>
        /// Unlike OnParametersSetAsync, this loads every time it is called, whatever FSMId holds.
        /// </summary>
        public async Task Reload()
        {
            IsBusy = true;
            try
            {
                await (ViewModel?.Load() ?? Task.CompletedTask);
            }
            catch (Exception ex)
            {
                await BusyPage.ShowOperationError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private string getFsmStateIcon()
        {
            // Any state not listed, including future enum values, falls back to the hourglass
            // icon.
            return ViewModel.State switch
            {
                AppStateMachineStates.Aborted => "/img/Abort2.png",
                AppStateMachineStates.Completed => "/img/GreenTick.png",
                AppStateMachineStates.AbortPending => "/img/Close.png",
                AppStateMachineStates.Processing => "/img/side-arrows.gif",
                _ => "/img/hourglass.svg"
            };
        }

        private string getFsmStateStateIcon(AppStateMachineStateStates state)
        {
            // Same mapping idea for a single step's state; only Failed and Delayed have icons of
            // their own here.
            return state switch
            {
                AppStateMachineStateStates.Pending => "/img/hourglass.svg",
                AppStateMachineStateStates.Completed => "/img/GreenTick.png",
                AppStateMachineStateStates.Aborted => "/img/Abort2.png",
                AppStateMachineStateStates.Failed => "/img/Error.png",
                AppStateMachineStateStates.AbortPending => "/img/Close.png",
                AppStateMachineStateStates.Processing => "/img/side-arrows.gif",
                AppStateMachineStateStates.Delayed => "/img/Clock.png",
                _ => "/img/hourglass.svg"
            };
        }

        public async Task UpdateAsync()
        {
            // Calls the view model's update with false, then requests a re-render.
            await ViewModel.UpdateAsync(false);

            // A direct call to a public method is not a Blazor event handler, so the component
            // does not re-render on its own.
            StateHasChanged();
        }

        private async Task btn_CancelFSM_Click()
        {
            await (ViewModel.btn_Cancel_Click() ?? Task.CompletedTask);
        }

        private async Task btn_Delete_Click()
        {
            // If the delete throws, the exception leaves this handler and OnItemDeleted is not
            // raised.
            await (ViewModel.btn_Delete_Click() ?? Task.CompletedTask);

            await OnItemDeleted.InvokeAsync();
        }

        public async Task btn_ExceptionData_Click(AppStateMachineInspectorViewModel.StateVM state)
        {
            try
            {
                // The step's stored failure data is handed to the shared exception viewer dialog.
                var chunkedData = state.FailureException;
                await ExceptionViewer.ShowDialog(DialogService, chunkedData, "Exception Viewer");
            }
            catch (Exception ex)
            {
                // Failures while opening the dialog go to DebugEx.Assert instead of propagating to
                // the UI.
                DebugEx.Assert(ex, "Unhandled exception");
            }
        }

        private async Task btn_GetPermaLink_Click()
        {
            try
            {
                // The permalink is the breadcrumb service's current URL.
                var permaLink = BreadcrumbService.CurrentUrl;
                // Outside a browser host, the URL is passed through the Blaze clipboard encoder
                // before copying.
                if (!PlatformServices.IsBrowser)
                {
                    permaLink = BlazeHelpers.EncodeBlazeUrlForClipboard(permaLink);
                }
                // The page must define a JavaScript function named CopyToClipboard, or this call
                // throws and the error alert is shown.
                await JSRuntime.InvokeVoidAsync("CopyToClipboard", permaLink);
                AlertService.Info("Permalink copied to clipboard!");
            }
            catch (Exception ex)
            {
                AlertService.Error("Could not copy url to clipboard : "+ ex.Message);
            }
        }

        private async Task btn_CopyFsmId_Click()
        {
            try
            {
                // The Guid goes through JS interop serialization, so the script receives it as a
                // string.
                await JSRuntime.InvokeVoidAsync("CopyToClipboard", ViewModel.FSMId);
                AlertService.Info("Copied to clipboard!");
            }
            catch (Exception ex)
            {
                AlertService.Error("Could not copy to clipboard : " + ex.Message);
            }
        }
    }
}
