/*
 * Drives a purge of jobs from one queue. The page sets date, volume, state and job-type filters. A
 * configure step checks that each chosen option has a value, builds a readable confirmation text
 * and asks the server for a dry-run count. A confirm step then sends the same request for real.
 * Both steps build their request through buildPurgeRequest, so the estimate and the purge use
 * identical filters, and each button handler runs between the base class's StartOperation and
 * EndOperation.
 */
using Welbelio.Glow.API.Internal.Lighthouse;
using qSpace = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.SPChannel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppJobs
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class PurgeViewModel : ViewModelBase
	{
		/// <summary>
		/// Set once in the constructor; every request is scoped to this queue id.
		/// </summary>
		public readonly long QueueId;
		public readonly string QueueName;

		public bool IsEstimating { get; set; }
		/// <summary>
		/// Holds the dry-run Deleted count; the catch in EstimateToBeDeleted does not reset it, so
		/// after a failure it can keep an earlier value.
		/// </summary>
		public int Estimation { get; set; }
		public string? EstimationText { get; set; }

		public string? ConfirmMessage { get; set; }

		public int ItemsDeleted { get; set; }



		/// <summary>
		/// A date or volume value reaches the request only when its matching rbtn_ flag is true;
		/// otherwise the request gets null for that filter.
		/// </summary>
		public DateTime? date_NewerThan { get; set; }
		public DateTime? date_OlderThan { get; set; }

		public bool rbtn_ByDate_NewerThan { get; set; }
		public bool rbtn_ByDate_OlderThan { get; set; }


		public bool rbtn_ByVolume_DeleteOlder { get; set; }
		public int? txt_ByVolume_DeleteOlder { get; set; } = 10000;

		public bool rbtn_ByVolume_KeepLatest { get; set; }
		public int? txt_ByVolume_KeepLatest { get; set; } = 10000;

		/// <summary>
		/// The state and type flags are sent as they are; the defaults select Completed, Faulted
		/// and Canceled one-time jobs.
		/// </summary>
		public bool Filter_Completed { get; set; } = true;
		public bool Filter_Pending { get; set; }
		public bool Filter_Scheduled { get; set; }
		public bool Filter_Running { get; set; }
		public bool Filter_Failed { get; set; }
		public bool Filter_Faulted { get; set; } = true;
		public bool Filter_Canceled { get; set; } = true;

		public bool Filter_OneTime { get; set; } = true;
		public bool Filter_Recurring { get; set; }


		public PurgeViewModel(IBusyPage BusyPage, IChannel Channel,
			long QueueId, string QueueName) : base(BusyPage, Channel)
		{
			this.QueueId = QueueId;
			this.QueueName = QueueName;
		}

		/// <summary>
		/// Sends a dry-run purge with the current filters and turns its Deleted count into
		/// EstimationText. A null response or IsSuccess false is thrown, caught and shown in
		/// EstimationText with the message, so this method does not rethrow those failures.
		/// </summary>
		public async Task EstimateToBeDeleted(CancellationToken cancellation)
		{
			try
			{
				IsEstimating = true;

				EstimationText = "Estimating jobs to be deleted...";

				var response = await Channel.SendRequestAsync<qSpace.App.AppJobs.Purge.Response>(buildPurgeRequest(isDryRun: true), cancellationToken: cancellation);

				if (response == null) throw new Exception("No response from server");
				if (!response.IsSuccess) throw new Exception(response.Message);

				Estimation = response.Deleted;

				EstimationText = $"~{response.Deleted} jobs will be deleted.";
			}
			catch (Exception ex)
			{
				IsEstimating = false;

				EstimationText = $"Failed to estimate jobs count.{Environment.NewLine}({ex.Message})";
			}
			finally
			{
				IsEstimating = false;
			}
		}




		/// <summary>
		/// Maps the view's fields to a Purge.Request; the estimate passes true and reads Deleted as
		/// a forecast, while the confirm handler passes false.
		/// </summary>
		private qSpace.App.AppJobs.Purge.Request buildPurgeRequest(bool isDryRun)
		{
			return new qSpace.App.AppJobs.Purge.Request()
			{
				QueueId = this.QueueId,

				Filter_Timestamp_NewerThan = (this.rbtn_ByDate_NewerThan) ? (this.date_NewerThan) : null,
				Filter_Timestamp_OlderThan = (this.rbtn_ByDate_OlderThan) ? (this.date_OlderThan) : null,

				Filter_Volume_DeleteOlder = (this.rbtn_ByVolume_DeleteOlder) ? (this.txt_ByVolume_DeleteOlder) : null,
				Filter_Volume_KeepLatest = (this.rbtn_ByVolume_KeepLatest) ? (this.txt_ByVolume_KeepLatest) : null,

				Filter_Completed = this.Filter_Completed,
				Filter_Pending = this.Filter_Pending,
				Filter_Scheduled = this.Filter_Scheduled,
				Filter_Running = this.Filter_Running,
				Filter_Failed = this.Filter_Failed,
				Filter_Faulted = this.Filter_Faulted,
				Filter_Canceled = this.Filter_Canceled,

				Filter_OneTime = this.Filter_OneTime,
				Filter_Recurring = this.Filter_Recurring,

				DryRun = isDryRun
			};
		}


		/// <summary>
		/// Rebuilds ConfirmMessage from the current fields; the configure handler calls it before
		/// estimating.
		/// </summary>
		public void UpdateCofirmMessage()
		{
			this.ConfirmMessage = CreateCofirmMessage(
				rbtn_ByDate_NewerThan, rbtn_ByDate_OlderThan,
				rbtn_ByVolume_DeleteOlder, rbtn_ByVolume_KeepLatest,

				date_NewerThan, date_OlderThan,
				txt_ByVolume_DeleteOlder, txt_ByVolume_KeepLatest,

				Filter_Completed, Filter_Pending, Filter_Scheduled, Filter_Running,
				 Filter_Failed, Filter_Faulted, Filter_Canceled,

				 Filter_OneTime, Filter_Recurring
			);
		}
		/// <summary>
		/// The first line joins job types and states, optional date and volume lines follow, and
		/// all are joined with a comma and a blank line. Example: OneTime only, Completed and
		/// Failed, OlderThan chosen gives "Of type One-Time and with states Completed or Failed,"
		/// then a blank line, then "Entries older than" followed by the date.
		/// </summary>
		public static string CreateCofirmMessage(
			bool rbtn_ByDate_NewerThan, bool rbtn_ByDate_OlderThan,
			bool rbtn_ByVolume_DeleteOlder, bool rbtn_ByVolume_KeepLatest,

			DateTime? date_NewerThan, DateTime? date_OlderThan,
			int? txt_ByVolume_DeleteOlder, int? txt_ByVolume_KeepLatest,

			bool Filter_Completed, bool Filter_Pending, bool Filter_Scheduled,
			bool Filter_Running, bool Filter_Failed, bool Filter_Faulted, bool Filter_Canceled,

			bool Filter_OneTime, bool Filter_Recurring)
		{
			void addState(List<string> stateLst, bool add, string name)
			{
				if (add) stateLst.Add(name);
			}
			var lines = new List<string>();
			
			var NL_x2 = Environment.NewLine + Environment.NewLine;



			// Job Type
			{
				List<string> lstJobType = new List<string>();

				addState(lstJobType, Filter_OneTime, "One-Time");
				addState(lstJobType, Filter_Recurring, "Recurring");

				// Returning here also skips the state section, which writes into lines[0] and
				// needs that line to exist.
				if (lstJobType.Count == 0) return "Invalid filter. No Job Types have been specified!";


				// With two types, both flags are true, so the result is "Of ANY type".
				if (lstJobType.Count == 1) lines.Add("Of type " + lstJobType[0]);
				else if (Filter_OneTime && Filter_Recurring) lines.Add("Of ANY type");
				else lines.Add("Of types " + string.Join(" or ", lstJobType));
			}


			// Job States
			{
				List<string> lstJobState = new List<string>();

				addState(lstJobState, Filter_Completed, "Completed");
				addState(lstJobState, Filter_Pending, "Pending");
				addState(lstJobState, Filter_Scheduled, "Scheduled");
				addState(lstJobState, Filter_Running, "Running");
				addState(lstJobState, Filter_Failed, "Failed");
				addState(lstJobState, Filter_Faulted, "Faulted");
				addState(lstJobState, Filter_Canceled, "Canceled");

				if (lstJobState.Count == 0) return "Invalid filter. No States have been specified!";


				// States are appended to lines[0] rather than added as a new line, so type and
				// state read as one sentence.
				if (lstJobState.Count == 1) lines[0] += " and with state " + lstJobState[0];
				else if (Filter_Completed && Filter_Pending && Filter_Scheduled && Filter_Running &&
					Filter_Failed && Filter_Faulted && Filter_Canceled)
				{
					lines[0] += " and with ANY state";
				}
				else lines[0] += " and with states " + string.Join(" or ", lstJobState);
			}

			// If both date flags are set, only NewerThan is described; the volume pair likewise
			// prefers DeleteOlder.
			if (rbtn_ByDate_NewerThan) lines.Add($"Entries newer than {date_NewerThan}");
			else if (rbtn_ByDate_OlderThan) lines.Add($"Entries older than {date_OlderThan}");

			if (rbtn_ByVolume_DeleteOlder) lines.Add($"Delete {txt_ByVolume_DeleteOlder} older entries");
			else if (rbtn_ByVolume_KeepLatest) lines.Add($"Keep {txt_ByVolume_KeepLatest} latest entries");


			return string.Join("," + NL_x2, lines.WhereNotNullOrWhitespace());
		}



		/// <summary>
		/// Runs the real purge, exposing its cancellation source to the base class through
		/// BusyCancellationTokenSource. On success it stores ItemsDeleted and returns true; on any
		/// exception it shows an error and returns false.
		/// </summary>
		public async Task<bool> btn_SetupTab_Confirm_Click()
		{
			await StartOperation("PURGE APPJOBS");

			// The using scope ends with the method, so cts is disposed only after EndOperation has
			// run in finally.
			using var cts = new CancellationTokenSource();
			BusyCancellationTokenSource = cts;
			try
			{
				// Reset first so a failed purge does not leave an earlier count on display.
				this.ItemsDeleted = 0;
				BusyOperationIcon = OperationIcons.Delete;
				BusyStatusMsg = $"Purging jobs ...";
				BusyCancellationTokenSource = cts;

				var response = await Channel.SendRequestAsync<qSpace.App.AppJobs.Purge.Response>(buildPurgeRequest(false)
					, cancellationToken: cts.Token);

				if (response == null) throw new Exception("No response from server");
				if (!response.IsSuccess) throw new Exception(response.Message);

				this.ItemsDeleted = response.Deleted;

				return true;
			}
			catch (Exception ex)
			{
				await this.ShowOperationError("Could not purge jobs" + Environment.NewLine + ex.Message);
				return false;
			}
			finally
			{
				await EndOperation();
			}
		}

		/// <summary>
		/// Checks each chosen date or volume option for a missing value; on the first one missing
		/// it shows an error and returns false. Otherwise it builds the confirmation text, runs the
		/// estimate and returns true even if estimating failed.
		/// </summary>
		public async Task<bool> btn_SetupTab_Configure_Click()
		{
			await StartOperation("PURGE APPJOBS");

			using var cts = new CancellationTokenSource();
			BusyCancellationTokenSource = cts;
			try
			{
				if (this.rbtn_ByDate_NewerThan && (this.date_NewerThan.HasValue == false))
				{
					await this.ShowOperationError("Filter by date 'NewerThan' value date is incorrect!");
				}
				else if (this.rbtn_ByDate_OlderThan && (this.date_OlderThan.HasValue == false))
				{
					await this.ShowOperationError("Filter by date 'OlderThan' value date is incorrect!");
				}
				else if (this.rbtn_ByVolume_DeleteOlder && (this.txt_ByVolume_DeleteOlder.HasValue == false))
				{
					await this.ShowOperationError("Volume filter 'DeleteOlder' value is incorrect!");
				}
				else if (this.rbtn_ByVolume_KeepLatest && (this.txt_ByVolume_KeepLatest.HasValue == false))
				{
					await this.ShowOperationError("Volume filter 'KeepLatest' value is incorrect!");
				}
				else
				{
					// Built before the estimate so the message and the count describe the same
					// filter values.
					UpdateCofirmMessage();


					BusyStatusMsg = "Estimating jobs to be deleted...";
					await EstimateToBeDeleted(cts.Token);
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				await this.ShowOperationError(ex);
				return false;
			}
			finally
			{
				await EndOperation();
			}
		}
	}
}
