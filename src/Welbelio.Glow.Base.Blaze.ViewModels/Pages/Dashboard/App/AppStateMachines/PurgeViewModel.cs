/*
 * Drives a purge of state machines in one bucket. The page sets date, volume and state filters.
 * The configure step checks those filters, builds a confirmation text and asks the server for a
 * dry-run count. The confirm step sends the same filters for a real purge. Both steps build their
 * request from the current field values through buildPurgeRequest, so a filter changed between the
 * two calls makes the real purge differ from the estimate. Each button handler wraps its work in
 * StartOperation/EndOperation with a fresh cancellation source exposed as
 * BusyCancellationTokenSource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Request;
using Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppStateMachines
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class PurgeViewModel : ViewModelBase
    {
        /// <summary>
        /// Set from the constructor's QueueId argument and sent as BucketId in every purge request.
        /// </summary>
        public readonly long BucketId;

        public readonly string BuketName;

        /// <summary>
        /// True while EstimateToBeDeleted is awaiting the server; its finally block clears it on
        /// every path.
        /// </summary>
        public bool IsEstimating { get; set; } = false;

        /// <summary>
        /// Dry-run count from the server; keeps its previous value when an estimate fails.
        /// </summary>
        public int Estimation { get; set; } = 0;

        public string EstimationText { get; set; }

        public string ConfirmMessage { get; set; }

        public int ItemsDeleted { get; set; } = 0;



        /// <summary>
        /// A date is sent only when its matching rbtn_ flag is true; otherwise the request carries
        /// null for that filter.
        /// </summary>
        public DateTime? date_NewerThan { get; set; } = null;

        public DateTime? date_OlderThan { get; set; } = null;

        public bool rbtn_ByDate_NewerThan { get; set; } = false;

        public bool rbtn_ByDate_OlderThan { get; set; } = false;

        public bool rbtn_ByVolume_DeleteOlder { get; set; } = false;

        public bool rbtn_ByVolume_KeepLatest { get; set; } = false;

        /// <summary>
        /// Both volume counts default to 10,000 and, like the dates, are sent only when their radio
        /// flag is set.
        /// </summary>
        public int? txt_ByVolume_DeleteOlder { get; set; } = 10_000;

        public int? txt_ByVolume_KeepLatest { get; set; } = 10_000;

        /// <summary>
        /// By default completed, faulted and canceled machines are targeted and running ones are
        /// left out.
        /// </summary>
        public bool Filter_Running { get; set; } = false;

        public bool Filter_Completed { get; set; } = true;

        public bool Filter_Faulted { get; set; } = true;

        public bool Filter_Canceled { get; set; } = true;



        public PurgeViewModel(IBusyPage BusyPage, IChannel Channel, long QueueId, string QueueName) : base(BusyPage, Channel)
        {
            this.BucketId = QueueId;
            this.BuketName = QueueName;
        }

        /// <summary>
        /// Sends a dry-run purge and turns the returned Deleted count into Estimation and
        /// EstimationText. Any exception, cancellation included, is caught here and shown only as
        /// text, so callers never receive one.
        /// </summary>
        public async Task EstimateToBeDeleted(CancellationToken cancellation)
        {
            try
            {
                IsEstimating = true;
                EstimationText = "Estimating State-Machines to be deleted...";

                var msg = await Channel.SendRequestAsync<Response>(buildPurgeRequest(true), cancellationToken: cancellation);

                // A null or unsuccessful response becomes an exception, so the catch below writes
                // its message into EstimationText.
                if (msg == null) { throw new Exception($"No response from server"); }
                if (!msg.IsSuccess) { throw new Exception(msg.Message); }

                Estimation = msg.Deleted;
                EstimationText = $"~{msg.Deleted} State-Machines will be deleted.";

            }
            catch (Exception ex)
            {
                IsEstimating = false;
                EstimationText = $"Failed to estimate State-Machines count.{Environment.NewLine}({ex.Message})";
            }
            finally
            {
                IsEstimating = false;
            }
        }



        /// <summary>
        /// Maps page state onto a request. For example, with only rbtn_ByDate_OlderThan set and
        /// date_OlderThan filled, only Filter_Timestamp_OlderThan gets a value and the other three
        /// timestamp/volume filters are null. All four state flags are copied as they are.
        /// </summary>
        private Request buildPurgeRequest(bool isDryRun)
        {
            var req = new Request
            {
                BucketId = BucketId,
                DryRun = isDryRun
            };

            req.Filter_Timestamp_NewerThan = rbtn_ByDate_NewerThan ? date_NewerThan : null;
            req.Filter_Timestamp_OlderThan = rbtn_ByDate_OlderThan ? date_OlderThan : null;
            req.Filter_Volume_DeleteOlder = rbtn_ByVolume_DeleteOlder ? txt_ByVolume_DeleteOlder : null;
            req.Filter_Volume_KeepLatest = rbtn_ByVolume_KeepLatest ? txt_ByVolume_KeepLatest : null;
            req.Filter_Completed = Filter_Completed;
            req.Filter_Running = Filter_Running;
            req.Filter_Faulted = Filter_Faulted;
            req.Filter_Canceled = Filter_Canceled;

            return req;
        }


        /// <summary>
        /// Recomputes ConfirmMessage from the current fields; the configure handler calls it after
        /// its checks pass.
        /// </summary>
        public void UpdateCofirmMessage()
        {
            ConfirmMessage = CreateCofirmMessage(
                rbtn_ByDate_NewerThan, rbtn_ByDate_OlderThan,
                rbtn_ByVolume_DeleteOlder, rbtn_ByVolume_KeepLatest,
                date_NewerThan, date_OlderThan,
                txt_ByVolume_DeleteOlder, txt_ByVolume_KeepLatest,
                Filter_Completed = Filter_Completed,
                Filter_Running = Filter_Running,
                Filter_Faulted = Filter_Faulted,
                Filter_Canceled = Filter_Canceled);
        }

        /// <summary>
        /// Builds a readable summary of the filters, joined by a comma and a blank line. For
        /// example, Completed and Faulted checked plus the older-than date gives "with states
        /// Completed or Faulted", a blank line, then "Entries older than &lt;date&gt;". With no
        /// state checked it returns an error text instead.
        /// </summary>
        public static string CreateCofirmMessage(
            bool rbtn_ByDate_NewerThan, bool rbtn_ByDate_OlderThan,
            bool rbtn_ByVolume_DeleteOlder, bool rbtn_ByVolume_KeepLatest,
            DateTime? date_NewerThan, DateTime? date_OlderThan,
            int? txt_ByVolume_DeleteOlder, int? txt_ByVolume_KeepLatest,
            bool Filter_Completed, bool Filter_Running, bool Filter_Faulted, bool Filter_Canceled)
        {
            List<string> strLst = new List<string>();
            string Nl = Environment.NewLine + Environment.NewLine;

            void addState(List<string> stateLst, bool add, string name)
            {
                if (add) { stateLst.Add(name); }
            }

            List<string> states = new List<string>();
            addState(states, Filter_Completed, "Completed");
            addState(states, Filter_Running, "Running");
            addState(states, Filter_Faulted, "Faulted");
            addState(states, Filter_Canceled, "Canceled");

            if (states.Count == 0)
            {
                return "Invalid filter. No States have been specified!";
            }

            // One state gives "with state X", all four give "with ANY state", and two or three are
            // joined with "or".
            if (states.Count == 1)
            {
                strLst.Add("with state " + states[0]);
            }
            else
            {
                if (Filter_Completed && Filter_Running && Filter_Faulted && Filter_Canceled)
                {
                    strLst.Add("with ANY state");
                }
                else
                {
                    strLst.Add("with states " + string.Join(" or ", states));
                }
            }

            // If both date radios are set, newer-than is shown; likewise delete-older is shown
            // over keep-latest.
            if (rbtn_ByDate_NewerThan) { strLst.Add($"Entries newer than {date_NewerThan}"); }
            else if (rbtn_ByDate_OlderThan) { strLst.Add($"Entries older than {date_OlderThan}"); }

            if (rbtn_ByVolume_DeleteOlder) { strLst.Add($"Delete {txt_ByVolume_DeleteOlder} older entries"); }
            else if (rbtn_ByVolume_KeepLatest) { strLst.Add($"Keep {txt_ByVolume_KeepLatest} latest entries"); }


            return string.Join("," + Nl, strLst.WhereNotNullOrWhitespace());
        }

        /// <summary>
        /// Checks that each selected filter has a value, then refreshes the confirmation text and
        /// runs the dry-run estimate. It returns true after the estimate even when that failed,
        /// because EstimateToBeDeleted reports its own errors through EstimationText.
        /// </summary>
        public async Task<bool> btn_SetupTab_Configure_Click()
        {
            await StartOperation("PURGE AppStateMachineS");
            // The source is disposed when the using block ends, after EndOperation in the finally
            // has run.
            using (var cts = BusyCancellationTokenSource = new CancellationTokenSource())
            {
                try
                {
                    try
                    {
                        if (rbtn_ByDate_NewerThan && !date_NewerThan.HasValue)
                        {
                            await ShowOperationError("Filter by date 'NewerThan' value date is incorrect!");
                            return false;
                        }

                        if (rbtn_ByDate_OlderThan && !date_OlderThan.HasValue)
                        {
                            await ShowOperationError("Filter by date 'OlderThan' value date is incorrect!");
                            return false;
                        }

                        if (rbtn_ByVolume_DeleteOlder && !txt_ByVolume_DeleteOlder.HasValue)
                        {
                            await ShowOperationError("Volume filter 'DeleteOlder' value is incorrect!");
                            return false;
                        }

                        if (rbtn_ByVolume_KeepLatest && !txt_ByVolume_KeepLatest.HasValue)
                        {
                            await ShowOperationError("Volume filter 'KeepLatest' value is incorrect!");
                            return false;
                        }




                        // Runs only after every selected filter has passed the checks above, so
                        // the message never describes a filter without a value.
                        UpdateCofirmMessage();
                        BusyStatusMsg = "Estimating State-Machines to be deleted...";
                        await EstimateToBeDeleted(cts.Token);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        await ShowOperationError(ex);
                        return false;
                    }
                }
                finally
                {
                    await EndOperation();
                }
            }
        }

        /// <summary>
        /// Performs the real purge with the current filters and stores the server's Deleted count
        /// in ItemsDeleted. The count is reset to 0 first, so a failed purge leaves 0.
        /// </summary>
        public async Task<bool> btn_SetupTab_Confirm_Click()
        {
            await StartOperation("PURGE AppStateMachineS");
            using (var cts = BusyCancellationTokenSource = new CancellationTokenSource())
            {
                try
                {
                    try
                    {
                        ItemsDeleted = 0;
                        BusyOperationIcon = Welbelio.OperationIcons.Delete;
                        BusyStatusMsg = $"Purging State-Machines ...";

                        BusyCancellationTokenSource = cts;
                        var response = await Channel.SendRequestAsync<Response>(buildPurgeRequest(false), cancellationToken: cts.Token);

                        if (response == null) { throw new Exception($"No response from server"); }
                        if (!response.IsSuccess) { throw new Exception(response.Message); }
                        ItemsDeleted = response.Deleted;
                        return true;

                    }
                    catch (Exception ex)
                    {
                        await ShowOperationError("Could not purge State-Machines" + Environment.NewLine + ex.Message);
                        return false;
                    }
                }
                finally
                {
                    await EndOperation();
                }
            }
        }
    }
}
