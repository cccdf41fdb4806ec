/*
 * Backs a log-purge page. The user's choices (a level range, text filters with '*' wildcards, an
 * optional date bound and an optional volume bound) are kept as settable properties and turned
 * into one purge request that is sent over the channel. Configure checks that each selected date
 * or volume option has a value, builds a readable confirmation text, and sends a dry run to
 * estimate how many entries would go. Confirm sends the same filters with DryRun false, shows
 * server progress in the busy status, and stores the deleted count. Both clicks wrap their work in
 * StartOperation and EndOperation.
 */
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Request = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Request;
using Response = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs
{

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class LogPurgeViewModel : ViewModelBase
    {
        public bool IsEstimating { get; set; }
        public int Estimation { get; set; }
        public string EstimationText { get; set; }
        public string ConfirmMessage { get; set; }
        public int ItemsDeleted { get; set; }
        public LogLevel Filter_MinLogLevel { get; set; }
        /// <summary>
        /// LogLevel's default value is Trace, so with these defaults the range covers every level
        /// from Trace to Critical.
        /// </summary>
        public LogLevel Filter_MaxLogLevel { get; set; } = LogLevel.Critical;
        public DateTime? date_NewerThan { get; set; }
        public DateTime? date_OlderThan { get; set; }
        /// <summary>
        /// These four flags act as radio choices: buildPurgeRequest sends a date or volume value
        /// only while its flag is true, and sends null otherwise.
        /// </summary>
        public bool rbtn_ByDate_NewerThan { get; set; }
        public bool rbtn_ByDate_OlderThan { get; set; }
        public bool rbtn_ByVolume_DeleteOlder { get; set; }
        public bool rbtn_ByVolume_KeepLatest { get; set; }
        /// <summary>
        /// These are nullable so that a cleared input field reaches the Configure checks as null;
        /// 10000 is only the starting value.
        /// </summary>
        public int? txt_ByVolume_DeleteOlder { get; set; } = 10000;
        public int? txt_ByVolume_KeepLatest { get; set; } = 10000;
        public string txt_RayTag { get; set; }
        public string txt_ServiceName { get; set; }
        public string txt_ModuleName { get; set; }
        public string txt_ActionName { get; set; }
        public string txt_Category { get; set; }
        public string txt_LogMessage { get; set; }

        public LogPurgeViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel) { }

        /// <summary>
        /// Dry-run counterpart of the Confirm click. Every failure, including a null response, a
        /// server error or cancellation, is caught and written into EstimationText instead of being
        /// rethrown, so the caller cannot tell success from failure by exceptions.
        /// </summary>
        public async Task EstimateToBeDeleted(CancellationToken cancellation)
        {
            try
            {
                this.IsEstimating = true;
                this.EstimationText = "Estimating logs to be deleted...";

                // The request comes from buildPurgeRequest(true), so the server only counts the
                // matching entries and its Deleted field carries that count.
                var response = await this.Channel.SendRequestAsync<Response>(this.buildPurgeRequest(true), default, cancellation);

                if (response is null)
                    throw new Exception("No response from server");

                if (response.IsSuccess == false)
                    throw new Exception(response.Message);

                // Estimation changes only on success; after a failure it keeps its previous value
                // and only the text reports the error.
                this.Estimation = response.Deleted;
                this.EstimationText = $"~{response.Deleted} logs will be deleted.";
            }
            catch (Exception exc)
            {
                this.IsEstimating = false;
                this.EstimationText = $"Failed to estimate log count.{Environment.NewLine}({exc.Message})";
            }
            finally
            {
                this.IsEstimating = false;
            }
        }

        /// <summary>
        /// Maps the page state onto the wire request. For example, with rbtn_ByVolume_KeepLatest
        /// true and txt_ByVolume_KeepLatest 10000, Filter_Volume_KeepLatest is 10000 and
        /// Filter_Volume_DeleteOlder is null. Text filters pass through TrimOrNull, the same step
        /// DescribeFilter applies.
        /// </summary>
        private Request buildPurgeRequest(bool isDryRun)
        {
            Request request = new Request()
            {
                DryRun = isDryRun,
                Filter_Timestamp_NewerThan = rbtn_ByDate_NewerThan ? date_NewerThan : null,
                Filter_Timestamp_OlderThan = rbtn_ByDate_OlderThan ? date_OlderThan : null,
                Filter_Volume_DeleteOlder = rbtn_ByVolume_DeleteOlder ? txt_ByVolume_DeleteOlder : null,
                Filter_Volume_KeepLatest = rbtn_ByVolume_KeepLatest ? txt_ByVolume_KeepLatest : null,
                Filter_Minimum_LogLevel = Filter_MinLogLevel,
                Filter_Maximum_LogLevel = Filter_MaxLogLevel,
                Filter_RayTag = txt_RayTag.TrimOrNull(),
                Filter_ServiceName = txt_ServiceName.TrimOrNull(),
                Filter_ModuleName = txt_ModuleName.TrimOrNull(),
                Filter_ActionName = txt_ActionName.TrimOrNull(),
                Filter_Category = txt_Category.TrimOrNull(),
                Filter_LogMessage = txt_LogMessage.TrimOrNull(),
            };

            return request;
        }

        /// <summary>
        /// Copies the current state into the static builder, which takes every input as an
        /// argument.
        /// </summary>
        public void UpdateCofirmMessage()
        {
            this.ConfirmMessage = CreateCofirmMessage(
                this.Filter_MinLogLevel,
                this.Filter_MaxLogLevel,
                this.txt_RayTag,
                this.txt_ServiceName,
                this.txt_ModuleName,
                this.txt_ActionName,
                this.txt_Category,
                this.txt_LogMessage,
                this.rbtn_ByDate_NewerThan,
                this.rbtn_ByDate_OlderThan,
                this.rbtn_ByVolume_DeleteOlder,
                this.rbtn_ByVolume_KeepLatest,
                this.date_NewerThan,
                this.date_OlderThan,
                this.txt_ByVolume_DeleteOlder,
                this.txt_ByVolume_KeepLatest
            );
        }

        /// <summary>
        /// Builds one line for the level range, which is always present, plus one line for each
        /// described filter. If both date flags are set, only the newer-than line appears, and
        /// likewise keep-latest is ignored when delete-older is set. Lines are joined by a comma
        /// and a blank line.
        /// </summary>
        public static string CreateCofirmMessage(
            LogLevel Filter_MinLogLevel,
            LogLevel Filter_MaxLogLevel,
            string txt_RayTag,
            string txt_ServiceName,
            string txt_ModuleName,
            string txt_ActionName,
            string txt_Category,
            string txt_LogMessage,
            bool rbtn_ByDate_NewerThan,
            bool rbtn_ByDate_OlderThan,
            bool rbtn_ByVolume_DeleteOlder,
            bool rbtn_ByVolume_KeepLatest,
            DateTime? date_NewerThan,
            DateTime? date_OlderThan,
            int? txt_ByVolume_DeleteOlder,
            int? txt_ByVolume_KeepLatest
        )
        {
            List<string> list = [];
            string brk = Environment.NewLine + Environment.NewLine;

            list.Add($"With logging level minimum '{Filter_MinLogLevel}' and maximum '{Filter_MaxLogLevel}'");
            list.Add(DescribeFilter(txt_RayTag, "RayTag"));
            list.Add(DescribeFilter(txt_ServiceName, "Service Name"));
            list.Add(DescribeFilter(txt_ModuleName, "Module Name"));
            list.Add(DescribeFilter(txt_ActionName, "Action Name"));
            list.Add(DescribeFilter(txt_Category, "Category"));
            list.Add(DescribeFilter(txt_LogMessage, "Log Message"));

            if (rbtn_ByDate_NewerThan)
            {
                list.Add($"Entries newer than {date_NewerThan}");
            }
            else if (rbtn_ByDate_OlderThan)
            {
                list.Add($"Entries older than {date_OlderThan}");
            }

            if (rbtn_ByVolume_DeleteOlder)
            {
                list.Add($"Delete {txt_ByVolume_DeleteOlder} older entries");
            }
            else if (rbtn_ByVolume_KeepLatest)
            {
                list.Add($"Keep {txt_ByVolume_KeepLatest} latest entries");
            }

            // Drops the nulls that DescribeFilter returns for empty or lone '*' filters, so unused
            // filters leave no empty entries.
            return String.Join("," + brk, list.WhereNotNullOrWhitespace());
        }

        /// <summary>
        /// Reads a leading or trailing '*' as a wildcard: "*err*" gives contains 'err', "err*"
        /// gives starts with 'err', "*err" gives ends with 'err', and a value with no '*' also
        /// reads as contains. "**" passes the null check and gives contains ''.
        /// </summary>
        internal static string DescribeFilter(string value, string uiText)
        {
            value = value.TrimOrNull();

            if (value is null || value == "*")
                return null;

            if (value[0] is '*' && value[^1] is '*')
                return $"{uiText} contains '{value[1..^1]}'";
            if (value[0] is '*')
                return $"{uiText} ends with '{value[1..]}'";
            if (value[^1] is '*')
                return $"{uiText} starts with '{value[..^1]}'";
            return $"{uiText} contains '{value}'";
        }

        public async Task<bool> btn_SetupTab_Confirm_Click()
        {
            await this.StartOperation("PURGE LOGS");

            // The using declaration spans the whole method, so the source is disposed only after
            // the finally block's EndOperation has finished.
            using var cts = this.BusyCancellationTokenSource = new CancellationTokenSource();

            try
            {
                this.ItemsDeleted = 0;
                this.BusyOperationIcon = Welbelio.OperationIcons.Loading;
                this.BusyStatusMsg = $"Purging logs ...";

                this.BusyCancellationTokenSource = cts;

                // Progress callbacks from the server update the busy status while the real purge
                // runs.
                CommonRPCChannel.OnRequestProgressReceivedDelegate _progress_handler = this.OnServerPurgeLogsProgress;

                // DryRun is false here, so the server performs the deletion.
                var response = await this.Channel.SendRequestAsync<Response>(this.buildPurgeRequest(false), cancellationToken: cts.Token, progressReportCB: _progress_handler);
                if (response is null)
                {
                    throw new Exception("No response from server");
                }

                if (response.IsSuccess == false)
                {
                    throw new Exception(response.Message);
                }

                // ItemsDeleted was reset to 0 above, so it stays 0 after any failure.
                this.ItemsDeleted = response.Deleted;
                return true;
            }
            catch (Exception exc)
            {
                // Cancellation through cts also ends up here and is reported as a purge error.
                await this.ShowOperationError("Could not purge logs" + Environment.NewLine + exc.Message);
                return false;
            }
            finally
            {
                await this.EndOperation();
            }
        }

        /// <summary>
        /// Returns true once the inputs pass the checks and the estimate step has run. Because
        /// EstimateToBeDeleted handles its own errors, a failed estimate still returns true and
        /// shows its error only in EstimationText.
        /// </summary>
        public async Task<bool> btn_SetupTab_Configure_Click()
        {
            await this.StartOperation("PURGE LOGS");

            using var cts = this.BusyCancellationTokenSource = new CancellationTokenSource();

            try
            {
                // Each selected date or volume option must have a value. Otherwise the request
                // would send null for that bound and the confirmation text would print an empty
                // value.
                if (this.rbtn_ByDate_NewerThan && date_NewerThan is null)
                {
                    await this.ShowOperationError("Filter by date 'NewerThan' value date is incorrect!");
                    return false;
                }

                if (this.rbtn_ByDate_OlderThan && date_OlderThan is null)
                {
                    await this.ShowOperationError("Filter by date 'OlderThan' value date is incorrect!");
                    return false;
                }

                if (this.rbtn_ByVolume_DeleteOlder && txt_ByVolume_DeleteOlder is null)
                {
                    await this.ShowOperationError("Volume filter 'DeleteOlder' value is incorrect!");
                    return false;
                }
                
                if (this.rbtn_ByVolume_KeepLatest && txt_ByVolume_KeepLatest is null)
                {
                    await this.ShowOperationError("Volume filter 'KeepLatest' value is incorrect!");
                    return false;
                }

                // The confirmation text is built before the estimate, so it is ready even if the
                // estimate fails.
                UpdateCofirmMessage();
               
                BusyStatusMsg = "Estimating logs to be deleted...";
                // Passing cts.Token lets the busy page's cancellation stop the dry run.
                await this.EstimateToBeDeleted(cts.Token);

                return true;
            }
            catch (Exception exc)
            {
                await this.ShowOperationError(exc);
            }
            finally
            {
                await this.EndOperation();
            }

            // Reached only after the catch block has reported an unexpected exception.
            return false;
        }

        /// <summary>
        /// The status update is handed to the page's dispatcher and not awaited, so this callback
        /// returns at once. The text in _data is converted with ParseToInt32(0) into the running
        /// delete count.
        /// </summary>
        private async ValueTask OnServerPurgeLogsProgress(CommonRPCChannel _chan, float _progress, string _status, string _data)
        {
            this.BusyPage.DispatchedInvokeAsync(() =>
            {
                var deleteCount = _data.ParseToInt32(0);
                BusyStatusMsg = $"Purging logs ...{Environment.NewLine}( deleted {deleteCount} logs )";
            }).IgnoreWarning();
        }
    }
}
