/*
 * Lists the state machines in one bucket of the current qSpace's slot and reports how many are in
 * each state. After a permission check, the handler confirms the bucket belongs to this qSpace and
 * builds one deferred query from the request's cursor, id, state, time and tag filters. It runs
 * that query for at most 300 entries and starts four per-state counts alongside. Any exception
 * becomes an unsuccessful response rather than propagating.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.ComponentModel;
using System.Linq;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Photons;
using Welbelio.SPChannel.Channels;
using PhLib = Welbelio.Glow.API.Internal.Lighthouse;
using QuantumSpacePermissions = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

sealed partial class qSpaceChannel : CustomAsyncChannel
{
	/// <summary>
	/// The filtered page comes from this method's own query, while the per-state totals come from
	/// CountAppFSMMachinesInBucketAsync.
	/// </summary>
	private async System.Threading.Tasks.Task<PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response> handle_qSpace_App_AppStateMachines_ListFSMs (PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Request req, System.Threading.CancellationToken cancellationToken) {
		try {
			// If this throws PermissionDeniedException, the catch block sets IsPermissionDenied
			// and skips the debug assertion.
			await this.CheckPermission (PhLib.QuantumSpacePermissions.App_AppStateMachinePermissions.List);

			// The context is disposed when the method returns, so every query on it must be
			// awaited before then.
			await using var ctx = Registry.DB_AppData.GetDB ();

			var queueId = req.BucketId;

			var FilterBy_Id = req.FilterBy_Id?.TrimOrNull ();

			// Both the bucket lookup and the machine query are reached through the slot id, so
			// nothing can be listed without it.
			if (!this.qSpace.SlotId.HasValue) {
				return new PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response () {
					IsSuccess = false,
					Message = "No slot id for qspace"
				};
			}

			var slot_id = this.qSpace.SlotId.Value;

			// The lookup matches the qSpace id as well as the bucket id, so an id from another
			// qSpace in the same slot yields "Queue not found". The result is cached for 25 ms.
			var queue = await (from e in ctx.GetAppFSMBuckets(slot_id)
				where
						 e.QuantumSpaceId == this.qSpaceId
						 &&
						 e.Id == queueId
				select new {
					e.ServiceName, QueueName = e.Name,
					e.Scope,
					e.IsEnabled, e.IsPaused
				}
				).Cacheable (CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds (25)).FirstOrDefaultAsync (cancellationToken);

			if (queue == null) {
				return new PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response () {
					IsSuccess = false,
					Message = "Queue not found"
				};
			}


			// The query is only composed here and does not run until ToListAsync below.
			var fsms = ctx.GetAppFSMMachines (slot_id)
				.Where (e => e.BucketId == queueId);


			var q = fsms
			 ;

			// Cursor paging uses the AddedAtTicks of the last entry already shown, and strict
			// comparison leaves that entry out. With Added_New2Old and a cursor of 500, only ticks
			// below 500 remain. An unknown sorting rule is treated like Added_New2Old, matching
			// the default order below.
			if (req.FromLastAddedTick != null) {
				if (req.SortingRule == PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Request.SortingRules.Added_New2Old) {
					q = q.Where (c => c.AddedAtTicks < req.FromLastAddedTick.Value);
				} else if (req.SortingRule == PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Request.SortingRules.Added_Old2New)
					q = q.Where (c => c.AddedAtTicks > req.FromLastAddedTick.Value);
				else {
					q = q.Where (c => c.AddedAtTicks < req.FromLastAddedTick.Value);
				}

			}

			if (FilterBy_Id != null) {
				var filter_id = FilterBy_Id.ParseToGuid ();

				// A Guid.Empty result is treated as a failed parse.
				if (filter_id == Guid.Empty)
					return new PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response () {
						IsSuccess = false,
						Message = "Invalid Id set for filter"
					};

				q = q.Where (c => c.Id == filter_id);
			}

			// A false flag excludes that state and a true flag keeps it. Machines in any other
			// state pass all four checks.
			if (!req.Filter_Completed)
				q = q.Where (c => c.State != AppStateMachineStates.Completed);

			if (!req.Filter_Running)
				q = q.Where (c => c.State != AppStateMachineStates.Running);

			if (!req.Filter_Faulted)
				q = q.Where (c => c.State != AppStateMachineStates.Faulted);

			if (!req.Filter_Canceled)
				q = q.Where (c => c.State != AppStateMachineStates.Canceled);

			// Any rule other than the two named ones falls back to newest first.
			if (req.SortingRule == PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Request.SortingRules.Added_New2Old)
				q = q.OrderByDescending (f => f.AddedAtTicks);
			else if (req.SortingRule == PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Request.SortingRules.Added_Old2New)
				q = q.OrderBy (f => f.AddedAtTicks);
			else
				q = q.OrderByDescending (f => f.AddedAtTicks);




			// The range is inclusive at both ends and compares each DateTime's Ticks with
			// AddedAtTicks.
			if (req.Filter_TimestampFrom != null)
				q = q.Where (f => f.AddedAtTicks >= req.Filter_TimestampFrom.Value.Ticks);

			if (req.Filter_TimestampTo != null)
				q = q.Where (f => f.AddedAtTicks <= req.Filter_TimestampTo.Value.Ticks);

			// Each tag filter adds its own Where, so a machine must satisfy all of them, though
			// each may match a different tag.
			if (req.Filter_Tags != null && req.Filter_Tags.Count > 0) {
				foreach (var filter_tag in req.Filter_Tags) {
					if (filter_tag != null && !string.IsNullOrEmpty (filter_tag.Key)) {

						// Only the key is lowercased, to compare with NameNormalized; values are
						// compared as given.
						var tag_key = filter_tag.Key.Trim ()?.ToLowerInvariant (); // normalize
						var tag_val = filter_tag.Value?.TrimOrNull ();


						// "*ab*" means contains "ab", "ab*" means starts with "ab", and "*ab"
						// means ends with "ab". A lone "*" fails every length check and is matched
						// exactly.
						if (tag_val != null) {
							// Key and value are specified.

							if (tag_val.Length > 2 && tag_val.StartsWith ('*') && tag_val.EndsWith ('*')) {
								// Contains matching
								var searchString = tag_val [1..^1];
								q = q.Where (c => c.Tags.Any (t => t.Tag.NameNormalized == tag_key && t.Value.Contains (searchString)));
							} else if ( tag_val.Length > 1 && tag_val.EndsWith ('*') ) {
								// String starts with value
								var searchString = tag_val [0..^1];
								q = q.Where (c => c.Tags.Any (t => t.Tag.NameNormalized == tag_key && t.Value.StartsWith (searchString)));
							} else if (tag_val.Length > 1 && tag_val.StartsWith ('*')) {
								// String ends with value
								var searchString = tag_val [1..];
								q = q.Where (c => c.Tags.Any (t => t.Tag.NameNormalized == tag_key && t.Value.EndsWith (searchString)));
							} else {
								// Exact matching
								q = q.Where (c => c.Tags.Any (t => t.Tag.NameNormalized == tag_key && t.Value == tag_val));
							}
						} else {
							// Only key specified (or value not)

							if (tag_key.Length > 2 && tag_key.StartsWith ('*') && tag_key.EndsWith ('*')) {
								// Contains searching
								var searchString = tag_key [1..^1];
								// With no value, the wildcard applies to tag names and any value
								// is accepted.
								q = q.Where (c => c.Tags.Any (t => t.Tag.NameNormalized.Contains (searchString)));
							} else if ( tag_key.Length > 1 && tag_key.EndsWith ('*') ) {
								// String starts with matching.
								var searchString = tag_key [0..^1];
								q = q.Where (c => c.Tags.Any (t => t.Tag.NameNormalized.StartsWith (searchString)));
							} else if ( tag_key.Length > 1 && tag_key.StartsWith ('*') ) {
								// String ends with matching.
								var searchString = tag_key [1..];
								q = q.Where (c => c.Tags.Any (t => t.Tag.NameNormalized.EndsWith (searchString)));
							} else {
								// Exact matching
								q = q.Where (c => c.Tags.Any (t => t.Tag.NameNormalized == tag_key));
							}
						}
					}
				}
			}


			// Take applies after the ordering, so the newest or oldest 300 come back. The list is
			// cached for one second, so a repeat within that time can return the same rows.
			var result = await q
				.Select (c => new PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response.AppStateMachineBucketEntryDescriptor () { Id = c.Id, State = c.State, AddedTicks = c.AddedAtTicks, Description = c.Description, HasFailedState = c.HasFailedState })
				.Cacheable (CacheExpirationMode.Absolute, TimeSpan.FromSeconds (1))
				.Take (300)
				.ToListAsync (cancellationToken);

			// All four counts start before any is awaited. Their filters narrow only by state, not
			// by the request's filters.
			var counts_completed_task = CountAppFSMMachinesInBucketAsync (slot_id, queueId, m => m.Where (j => j.State == AppStateMachineStates.Completed));

			var counts_running_task = CountAppFSMMachinesInBucketAsync (slot_id, queueId, m => m.Where (j => j.State == AppStateMachineStates.Running));

			var counts_faulted_task = CountAppFSMMachinesInBucketAsync (slot_id, queueId, m => m.Where (j => j.State == AppStateMachineStates.Faulted));

			var counts_canceled_task = CountAppFSMMachinesInBucketAsync (slot_id, queueId, m => m.Where (j => j.State == AppStateMachineStates.Canceled));

			// HasMoreEntries is true whenever exactly 300 rows come back, even if none follow.
			return new PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response () {
				IsSuccess = true,
				FSMs = result,
				HasMoreEntries = result.Count >= 300,
				IsEnabled = queue.IsEnabled,
				IsPaused = queue.IsPaused,
				Counts_Completed = await counts_completed_task,
				Counts_Running = await counts_running_task,
				Counts_Faulted = await counts_faulted_task,
				Counts_Canceled = await counts_canceled_task,
			};
		} catch (System.Exception e) {
			// A denied permission is an expected outcome, so it is not asserted. The message
			// prefers the inner exception's text.
			if (e is not PermissionDeniedException)
				Welbelio.DebugEx.Assert (e, "Unhandled exception");
			return new PhLib.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs.Response () {
				IsSuccess = false,
				IsPermissionDenied = e is PermissionDeniedException,
				Message = e.InnerException?.Message ?? e.Message
			};
		}
	}
}
