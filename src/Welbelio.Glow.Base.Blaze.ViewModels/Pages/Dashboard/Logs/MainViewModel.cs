/*
 * Loads pages of server-side log rays through the channel using the filter properties, keeps the
 * shown list and pager in step, and handles per-ray actions: marking seen, save/unsave, single and
 * batch delete. UI handlers set paging or filter state, then call filter_applied_refresh, which
 * wraps UpdateList in a busy operation whose cancellation token source is published to the base
 * class. UpdateList rebuilds LogList, inserting a date header row whenever the local day changes
 * between consecutive rays, then rebuilds Pages from the server's total count. IsUpdatingList is
 * the shared guard that drops overlapping reloads rather than queueing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs
{
	/// <summary>
	/// View model for the logs dashboard; the filter_ properties are read only when UpdateList
	/// builds its request, so changing them has no effect until the next reload.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class MainViewModel : ViewModelBase
	{
		/// <summary>
		/// Caps how many page buttons are built; HasMorePages reports when the server total needs
		/// more than this.
		/// </summary>
		const int MaxPagesToShow = 500;

		public bool IsViewingSavedLogs { get; set; }
		/// <summary>
		/// Set for the whole of UpdateList and cleared in its finally; while true, further
		/// UpdateList and per-page changes return immediately.
		/// </summary>
		public bool IsUpdatingList { get; set; }
		/// <summary>
		/// Number of real rays placed on the current page; date header rows and rays skipped by a
		/// conversion failure are not counted.
		/// </summary>
		public int FilteredRecords { get; set; }
		public int TotalFilteredRecords { get; set; }
		/// <summary>
		/// From 10000 upward the total is shown with a leading "&gt;", e.g. "(&gt;10000)"; with
		/// zero pages the page suffix is dropped because null concatenates as empty.
		/// </summary>
		public string ShowFromTotal => $"Showing {FilteredRecords} of ({(TotalFilteredRecords >= 10000 ? $">{TotalFilteredRecords}" : (object)TotalFilteredRecords)}) rays." + (PageCount > 0 ? $"  (Page {CurrentPage + 1} of {PageCount})" : null);
		public int CurrentPage { get; set; }
		public bool HasMorePages { get; set; }

		/// <summary>
		/// Holds both ray rows and date header rows, in server order, with each header placed
		/// before the first ray of its local day.
		/// </summary>
		public List<LogRayMV> LogList { get; } = new List<LogRayMV>(100);

		public int PageCount { get; set; } = 1;
		public int ResultsPerPage { get; set; } = 100;
		/// <summary>
		/// Rebuilt by every successful UpdateList; holds at most MaxPagesToShow entries, numbered
		/// from 0.
		/// </summary>
		public System.Collections.Generic.List<PageMV> Pages { get; } = new System.Collections.Generic.List<PageMV>();
		public Request.SortingRules SortingRule { get; set; } = Request.SortingRules.Timestamp_New2Old;

		#region Filters
		public System.DateTime? filter_Date_From { get; set; }
		public System.DateTime? filter_Date_To { get; set; }
		public Microsoft.Extensions.Logging.LogLevel filter_LogLevel_Min { get; set; } = Microsoft.Extensions.Logging.LogLevel.Trace;
		public Microsoft.Extensions.Logging.LogLevel filter_LogLevel_Max { get; set; } = Microsoft.Extensions.Logging.LogLevel.Critical;
		public string filter_RayId { get; set; }
		public string filter_RayTag { get; set; }
		public string filter_EntryMethod { get; set; }
		public string filter_ClientId { get; set; }
		public string filter_SourceIP { get; set; }
		public string filter_DeploymentId { get; set; }
		public string filter_ServiceName { get; set; }
		public string filter_ModuleName { get; set; }
		public string filter_ActionName { get; set; }
		public string filter_Category { get; set; }
		public string filter_Message { get; set; }
		public string filter_AppUserId { get; set; }
		public string filter_AppUserName { get; set; }
		public string filter_AppUserEmail { get; set; }
		/// <summary>
		/// Null means no property filter is sent; an empty list is sent as an empty filter list.
		/// </summary>
		public System.Collections.Generic.List<LogFilterPropertyEntry> filter_Properties { get; set; } = null;
		#endregion

		public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
		{
			// One page exists before the first load so the pager has something to show.
			Pages.Add(new PageMV() { Owner = this, PageNumber = 0 });
		}

		/// <summary>
		/// Fetches a list of logs from the server.
		/// </summary>
		/// <param name="cancellationToken">Cancellation token for asyncronous operations.</param>
		/// <param name="resetCurrentPage">Forces the first page to be selected and shown.</param>
		public async System.Threading.Tasks.Task UpdateList(System.Threading.CancellationToken cancellationToken, bool resetCurrentPage)
		{
			// An overlapping call returns at once, so the newer request's paging or filters are
			// not applied until a later reload.
			if (IsUpdatingList)
				return;

			IsUpdatingList = true;

			try
			{
				LogList.Clear();

				System.DateTime? From, To;

				// Filter dates are converted to UTC; timestamps coming back are converted from UTC
				// to local time.
				From = filter_Date_From is null ? null : filter_Date_From.Value.ToUniversalTime();
				To = filter_Date_To is null ? null : filter_Date_To.Value.ToUniversalTime();

				// A reversed range is swapped rather than rejected, so picking the later date as
				// From still yields a valid window.
				if (From.HasValue && To.HasValue && From.GetValueOrDefault() > To.GetValueOrDefault())
					Welbelio.MathTools.Swap(ref From, ref To);

				// Stays 0 when the text is blank or does not parse, since a failed TryParse leaves
				// the default value.
				Welbelio.Glow.SDK.Methods EntryMethod = 0;

				if (!string.IsNullOrWhiteSpace(filter_EntryMethod))
					System.Enum.TryParse(filter_EntryMethod.Trim(), out EntryMethod);

				// Parameters and filters to send to the server
				Request req = new Request()
				{
					LoadSavedLogs = IsViewingSavedLogs,

					Pagination_Page = resetCurrentPage ? 0 : CurrentPage,
					Pagination_ResultsPerPage = ResultsPerPage,

					SortingRule = SortingRule,
					Filter_RayId = filter_RayId?.TrimOrNull(),
					Filter_RayTag = filter_RayTag?.TrimOrNull(),
					Filter_EntryMethod = EntryMethod,
					Filter_SourceIP = filter_SourceIP?.TrimOrNull(),
					filter_ClientId = filter_ClientId?.TrimOrNull(),
					Filter_DeploymentId = filter_DeploymentId?.TrimOrNull()?.ParseToInt64(),

					Filter_TimestampFrom = From,
					Filter_TimestampTo = To,
					Filter_Minimum_LogLevel = filter_LogLevel_Min,
					Filter_Maximum_LogLevel = filter_LogLevel_Max,

					Filter_ServiceName = filter_ServiceName?.TrimOrNull(),
					Filter_ModuleName = filter_ModuleName?.TrimOrNull(),
					Filter_ActionName = filter_ActionName?.TrimOrNull(),
					Filter_Category = filter_Category?.TrimOrNull(),
					Filter_LogMessage = filter_Message?.TrimOrNull(),

					Filter_AppUserId = filter_AppUserId?.TrimOrNull(),
					Filter_AppUserName = filter_AppUserName?.TrimOrNull(),
					Filter_AppUserEmail = filter_AppUserEmail?.TrimOrNull(),

					Filter_Properties = filter_Properties?.Select(e => new Request.LogFilterProperty() { Key = e.Key, Value = e.Value }).ToList(),
				};

				// The send is started through Task.Run, so it begins on a thread-pool thread
				// instead of the caller's context.
				Response? result = await System.Threading.Tasks.Task.Run(() => Channel.SendRequestAsync<Response>(req, cancellationToken: cancellationToken).AsTask());

				if (result is null)
				{
					await ShowOperationError("No response from server." + System.Environment.NewLine + result?.Message);
					return;
				}

				// The starting (0, 0, 0) matches no real date, so the first ray always gets a
				// header row.
				int recCounter = 0;
				(int, int, int) prevRayTimestampDate = (0, 0, 0);

				if (result.LogRays != null)
					foreach (Response.LogRayDescriptor r in result.LogRays)
					{
						// A ray whose ticks cannot form a valid DateTime throws here and is
						// silently skipped and not counted, before any header is added for it.
						try
						{
							var localTimestamp = new System.DateTime(r.TimestampTicks, DateTimeKind.Utc).ToLocalTime();

							var rayDate = (localTimestamp.Day, localTimestamp.Month, localTimestamp.Year);

							// Only consecutive rays are compared, so with a non-time sort order
							// the same day can get several headers.
							if (rayDate != prevRayTimestampDate)
							{
								prevRayTimestampDate = rayDate;

								// Header rows carry only the ray's ticks, which
								// IndicatorDatePassed needs.
								LogList.Add(new LogRayMV()
								{
									Model = new Response.LogRayDescriptor() { TimestampTicks = r.TimestampTicks },
									IsIndicator = true,
									IndicatorDate = localTimestamp.ToString("dddd, MMMM d, yyyy")
								});
							}

							LogList.Add(new LogRayMV()
							{
								Model = r,
								IsNew = r.Flags.HasFlag(Welbelio.Glow.API.Internal.Lighthouse.RayLogFlags.IsNew),
								LocalTimestamp = localTimestamp,
							});
							recCounter++;
						}
						catch { }
					}

				FilteredRecords = recCounter;
				TotalFilteredRecords = result.TotalFilteredRecordCount;
				// Pages are rounded up, e.g. 250 records at 100 per page gives 2.5, then 3 pages;
				// 0 records gives 0 pages.
				int pages = (int)System.Math.Ceiling((float)result.TotalFilteredRecordCount / (float)ResultsPerPage);
				PageCount = pages;
				HasMorePages = pages > MaxPagesToShow;
				CurrentPage = resetCurrentPage ? 0 :CurrentPage.Clamp(0, pages);

				// Setup up to MaxPagesToShow
				Pages.Clear();
				// With 1200 pages only 500 buttons are built, and HasMorePages is true.
				int PagesCount = pages.ClampCeil(MaxPagesToShow);
				for (int p = 0; p < PagesCount; p++)
					Pages.Add(new PageMV() { Owner = this, PageNumber = p });
			}
			catch (System.Exception ex)
			{
				// Failures are asserted and shown as an error, and IsUpdatingList is still cleared
				// in finally, so a failed load does not block later ones.
				Welbelio.DebugEx.Assert(ex);
				// Any failure here is asserted and shown as an error, and IsUpdatingList is still
				// cleared in finally, so a failed load does not block later ones.
				await ShowOperationError("Could not load logs" + System.Environment.NewLine + ex.Message);
			}
			finally
			{
				IsUpdatingList = false;
			}
		}

		// Per page
		public async System.Threading.Tasks.Task cmb_ItemsPerPage_SelectionChanged(int resultsPerPage)
		{
			try
			{
				if (IsUpdatingList)
					return;

				// A new page size invalidates the old page index, so paging restarts from the
				// first page.
				CurrentPage = 0;
				ResultsPerPage = resultsPerPage;
				await filter_applied_refresh(true);
			}
			catch { }
		}
		/// <summary>
		/// Wraps UpdateList in a busy operation; the token source is stored in
		/// BusyCancellationTokenSource so the busy UI can cancel it, and it is disposed when the
		/// method ends, after EndOperation.
		/// </summary>
		public async System.Threading.Tasks.Task filter_applied_refresh(bool resetCurrentPage)
		{
			await StartOperation("LOGS", "Loading logs...");
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();

			try
			{
				await UpdateList(CTS.Token, resetCurrentPage);
			}
			catch (System.Exception ex) { Welbelio.DebugEx.Assert(ex); }
			finally
			{
				await EndOperation();
			}
		}

		// Page navigation
		public async System.Threading.Tasks.Task btn_Page_Click(PageMV? ctx)
		{
			try
			{
				if (ctx == null)
					return;

				// Set current page
				CurrentPage = ctx.PageNumber.Clamp(0, PageCount);

				await filter_applied_refresh(false);
			}
			catch { }
		}
		public async System.Threading.Tasks.Task btn_NextPage_Click()
		{
			try
			{
				// The upper bound is the last valid index, and Max(0, …) keeps it at 0 when
				// PageCount is 0, e.g. CurrentPage 2 of 3 pages stays 2.
				CurrentPage = (CurrentPage + 1).Clamp(0, System.Math.Max(0, PageCount - 1));
				await filter_applied_refresh(false);
			}
			catch { }
		}
		public async System.Threading.Tasks.Task btn_PrevPage_Click()
		{
			try
			{
				CurrentPage = (CurrentPage-1).Clamp(0, PageCount);
				await filter_applied_refresh(false);
			}
			catch { }
		}

		/// <summary>
		/// Toggles the view filter for all logs or saved logs.
		/// </summary>
		public async System.Threading.Tasks.Task btn_ToggleViewSaved_Click()
		{
			try
			{
				// The page index is kept, so the other view opens on the same page number.
				IsViewingSavedLogs = !IsViewingSavedLogs;
				await filter_applied_refresh(false);
			}
			catch { }
		}

		/// <summary>
		/// Clears the new indicator, if applicable, from a log ray.
		/// </summary>
		public Task<bool> btn_LogRayEntry_Click(LogRayMV ctx)
		{
			try
			{
				// Rows with a delete in progress are not changed; the boolean result tells the
				// caller whether the click was handled.
				if (ctx == null || ctx.IsDeleting)
					return Task.FromResult(false);

				// Remove new
				ctx.IsNew = false;

				// Only the local row changes; no request is sent to the server.
				return Task.FromResult(true);
			}
			catch { return Task.FromResult(false); }
		}

		public async Task btn_Delete_Click(LogRayMV entry)
		{
			if (entry == null)
				return;

			// Marks the row busy for the whole request so btn_LogRayEntry_Click ignores it
			// meanwhile.
			entry.IsDeleting = true;

			await BusyPage.StartOperation("DELETE", "Deleting log...");
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();

			try
			{
				var req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Request()
				{
					Id = entry.Id,
					RayId = entry.RayId
				};
				var result = await Channel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Delete.Response>(req, cancellationToken: CTS.Token);

				// A null or unsuccessful response is thrown so both cases reach the same error
				// message below.
				if (result is null)
					throw new System.Exception("No response from server");
				if (!result.IsSuccess)
					throw new System.Exception(result.Message);

				// On success the row is removed locally and both counts drop by one, with no
				// reload.
				LogList.Remove(entry);
				FilteredRecords--;
				TotalFilteredRecords--;
			}
			catch (System.Exception ex)
			{
				await StartOperation();
				await ShowOperationError("Could not delete log" + System.Environment.NewLine + ex.Message);
				await EndOperation();
			}
			finally
			{
				entry.IsDeleting = false;
				await BusyPage.EndOperation();
			}
		}
		public async Task btn_DeleteRays_Click()
		{
			await BusyPage.StartOperation("DELETE", "Deleting logs in view...");
			using var CTS = BusyCancellationTokenSource = new System.Threading.CancellationTokenSource();

			try
			{
				// An empty list or a cancelled confirmation returns through finally, and the
				// reload after the try block still runs.
				if (LogList.Count == 0)
					return;

				if (!await ShowOperationOkCancel("Are you sure you want to delete " + FilteredRecords.ToString() + " rays?", Welbelio.OperationIcons.Warning, "Cancel", "Delete"))
					return;

				// Sends the IDs of every row currently in LogList, which is only the page in view,
				// not the whole filtered set.
				var req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Request()
				{
					Ids = LogList.Select(r => r.Id).ToHashSet(),
					RayIds = LogList.Select(r => r.RayId).ToHashSet()
				};
				var result = await Channel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteBatch.Response>(req, cancellationToken: CTS.Token);

				if (result is null)
					throw new System.Exception("No response from server");
				if (!result.IsSuccess)
					throw new System.Exception(result.Message);

				LogList.Clear();
				// Counts are reduced by the number the server reports as deleted, not by the
				// number of IDs sent.
				FilteredRecords -= result.Deleted;
				TotalFilteredRecords -= result.Deleted;
				await ShowOperationSuccess("Deleted " + result.Deleted.ToString() + " rays");
			}
			catch (System.Exception ex)
			{
				await ShowOperationError("Could not delete logs" + System.Environment.NewLine + ex.Message);
			}
			finally
			{
				await BusyPage.EndOperation();
			}
			// Runs after the busy operation has ended in every case, with no cancellation token
			// and the current page kept.
			await UpdateList(default, false);
		}

		/// <summary>
		/// Replaces any existing property filters with at most this one pair; a null key or value
		/// leaves an empty list.
		/// </summary>
		public void SetPropertyFilter(string key, string value)
		{
			filter_Properties = new System.Collections.Generic.List<LogFilterPropertyEntry>();
			if (key == null || value == null) return;

			filter_Properties.Add(new LogFilterPropertyEntry() { Key = key, Value = value });
		}
		/// <summary>
		/// Updates the value of the first entry with an ordinally equal key, or appends a new pair;
		/// a null key or value changes nothing.
		/// </summary>
		public void AddOrUpdateProperty(string key, string value)
		{
			if (key is null || value is null)
				return;

			filter_Properties ??= new List<LogFilterPropertyEntry>();
			foreach (var p in filter_Properties)
				if (string.Equals(p.Key, key)) { p.Value = value; return; }

			filter_Properties.Add(new LogFilterPropertyEntry() { Key = key, Value = value });
		}

		public async System.Threading.Tasks.Task saveLog(LogRayMV? entry)
		{
			if (entry == null)
				return;

			try
			{
				// Save/Unsave ray
				Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Save.Response? saveResponse =
					await Channel.SendRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Save.Response>(
							new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Save.Request()
							{
								RayId = entry.RayId,
								Unsave = entry.Model.IsSaved
							});

				if (saveResponse is null) throw new System.Exception("No response from server");
				if (!saveResponse.IsSuccess) throw new System.Exception(saveResponse.Message);

				// The local flag is flipped only after the server confirms success.
				entry.Model.IsSaved = !entry.Model.IsSaved;
			}
			catch (System.Exception ex)
			{
				await StartOperation();
				await ShowOperationError("Could not apply operation" + System.Environment.NewLine + ex.Message);
				await EndOperation();
			}
			finally
			{
				entry.IsDeleting = false;
			}
		}

		#region Children models & classes
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public sealed class LogRayMV
		{
			public Response.LogRayDescriptor Model { get; set; }
			public long Id => Model.Id;
			public DateTime LocalTimestamp { get; set; }
			public string RayId => Model.RayId;
			public string RayTag => Model.Tag;
			public long DeploymentId => Model.DeploymentId;
			public Microsoft.Extensions.Logging.LogLevel LogLevel => Model.LogLevel;
			public string EntriesCountStr => $"( {Model.LogEntriesCount} entries )";
			public string TimestampLongLocal => "Local : " + LocalTimestamp.ToString(Helpers.FullDateTimePattern);
			public string TimestampLongUTC => "  UTC : " + new System.DateTime(Model.TimestampTicks, System.DateTimeKind.Utc).ToString(Helpers.FullDateTimePattern);
			public string TimestampPassed => "   ( " + (System.DateTime.UtcNow - new System.DateTime(Model.TimestampTicks, System.DateTimeKind.Utc)).HumanFriendlyTimeSpan() + " ago )";
			public bool IsNew { get; set; }
			public bool IsDeleting { get; set; }
			/// <summary>
			/// The level flags split LogLevel into contiguous bands, so each level sets exactly one
			/// flag, with levels above Critical also counting as critical.
			/// </summary>
			public bool IsCritical => LogLevel >= Microsoft.Extensions.Logging.LogLevel.Critical;
			public bool IsError => LogLevel >= Microsoft.Extensions.Logging.LogLevel.Error && LogLevel < Microsoft.Extensions.Logging.LogLevel.Critical;
			public bool IsWarning => LogLevel >= Microsoft.Extensions.Logging.LogLevel.Warning && LogLevel < Microsoft.Extensions.Logging.LogLevel.Error;
			public bool IsInformation => LogLevel >= Microsoft.Extensions.Logging.LogLevel.Information && LogLevel < Microsoft.Extensions.Logging.LogLevel.Warning;
			public bool IsDebug => LogLevel >= Microsoft.Extensions.Logging.LogLevel.Debug && LogLevel < Microsoft.Extensions.Logging.LogLevel.Information;
			public bool IsTrace => LogLevel < Microsoft.Extensions.Logging.LogLevel.Debug;

			public bool IsIndicator { get; set; }
			public string IndicatorDate { get; set; }
			/// <summary>
			/// Whole days since the ray's UTC time, truncated toward zero by the int cast.
			/// </summary>
			public string IndicatorDatePassed => ((int)(DateTime.UtcNow - new System.DateTime(Model.TimestampTicks, System.DateTimeKind.Utc)).TotalDays.ClampFloor(0d)).ToString() + " days ago";
		}
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public sealed class PageMV
		{
			/// <summary>
			/// Must be set before IsSelected is read, since the selection is computed from it each
			/// time.
			/// </summary>
			public MainViewModel Owner;

			public int PageNumber { get; set; }
			/// <summary>
			/// Page numbers are 0-based internally and shown 1-based, e.g. PageNumber 0 shows "1".
			/// </summary>
			public string PageText => (PageNumber + 1).ToStringInvariant();
			public bool IsSelected => Owner.CurrentPage == PageNumber;
		}
		#endregion
	}
}
