/*
 * Shows a service's log entries, fetched over the channel, as a list of chunks for display, either
 * by full reload or by incremental polling. UpdateLogsAsync clears everything, refreshes the
 * entity list, loads the entries in timestamp order with their categories, and sets FromTick to
 * the newest timestamp. timer_Tick then asks for entries from ten seconds before FromTick and
 * skips ids it has already seen. When late entries arrive older than FromTick, it pulls the newest
 * chunks back out, re-sorts them and re-chunks them. Both methods check and set IsUpdatingList
 * under a lock, so a call made while the other is running returns at once. btn_Clear_Click deletes
 * entries on the server and then does a full reload.
 */
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs;
using ListOrphanRayEntries = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListOrphanRayEntries;
using Welbelio.Glow.SDK;
using Welbelio.VFSharp.Common.Types.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DeleteOrphans = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.DeleteOrphans;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class OrphanRayInspectorViewModel : ViewModelBase
    {
        /// <summary>
        /// Used by the local and UTC timestamp strings, with five fractional-second digits.
        /// </summary>
        private static string FullDateTimePattern = $"dddd, MMMM d, yyyy h:mm:ss.fffff tt";

        public string ServiceName { get; set; }

        /// <summary>
        /// Sent as the limit only on a full reload. Polling asks for up to 1000 entries and trims
        /// the list once it holds more than this value plus 400 (600 by default).
        /// </summary>
        public int MaxLogCount { get; set; } = 200;

        /// <summary>
        /// Read and written only inside lock(this) in both loaders, so it acts as a busy flag that
        /// makes a second caller return instead of waiting.
        /// </summary>
        public bool IsUpdatingList { get; set; } = false;

        /// <summary>
        /// Sent only by timer_Tick. A full reload does not filter by entity type.
        /// </summary>
        public string[] EntityTypesFilter = [nameof(EntityTypes.Firefly)];
        /// <summary>
        /// Newest entry timestamp seen so far. 0 means no reload has returned entries yet, and
        /// polling then asks from tick 0.
        /// </summary>
        private long FromTick = 0;

        /// <summary>
        /// Ten seconds is 100,000,000 ticks. Polling starts this far before FromTick so that
        /// entries stored late with earlier timestamps are still fetched.
        /// </summary>
        private static readonly long BackTrackTicks = TimeSpan.FromSeconds(10).Ticks;

        /// <summary>
        /// Ids already placed in a chunk. Overlapping poll windows return the same entries again,
        /// and this set is what keeps them from being added twice. It is emptied only by a full
        /// reload.
        /// </summary>
        private readonly HashSet<long> consumedIds = [];

        /// <summary>
        /// Creates the first chunk so CurrentChunk is not null before any load.
        /// </summary>
        public OrphanRayInspectorViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
        {
            CurrentChunk = new() { };
            EntryChunks.Add(CurrentChunk);
        }

        public async Task UpdateLogsAsync()
        {
            lock (this)
            {
                if (IsUpdatingList)
                    return;

                IsUpdatingList = true;
            }

            try
            {
                // Runs before the list is cleared. An exception here jumps to the catch and leaves
                // the existing entries in place.
                await RefreshEntities();

                // Cleared before the request is sent, so a null response leaves the list empty.
                EntryChunks.Clear();
                consumedIds.Clear();
                Categories.Clear();

                CurrentChunk = new();
                EntryChunks.Add(CurrentChunk);

                // GetCategories is set only here, so Categories is refilled only by a full reload.
                ListOrphanRayEntries.Request request = new()
                {
                    ServiceName = ServiceName,
                    EntityId = Filter_EntityId,
                    Filter_Category = Filter_Category,
                    GetCategories = true,
                    IncludeNonOrphans = IncludeNonOrhpan,

                    MaxLogCount = MaxLogCount
                };

                var response = await Channel.SendRequestAsync<ListOrphanRayEntries.Response>(request);

                if (response == null)
                    return;

                // Ascending order keeps every chunk chronological, which the backtrack step in
                // timer_Tick relies on.
                if (response.Entries is not null)
                    foreach (var e in response.Entries.OrderBy(e => e.TimestampTicks))
                    {
                        try
                        {
                            SingleLogEntryMV logEntry = new()
                            {
                                Model = e,
                                LocalTimestamp = new DateTime(e.TimestampTicks, DateTimeKind.Utc).ToLocalTime(),
                                Properties = e.Properties,
                                MessageTemplate = e.Message,
                                Message = Helpers.CompileLogMessage(e.Message, e.Properties),
                                MessageParts = Helpers.CompileLogMessageParts(e.Message, e.Properties),
                                Tag = e.Properties?.ToJSON()
                            };

                            CurrentChunk.Entries.Add(logEntry);
                            consumedIds.Add(logEntry.Id);

                            // A chunk rolls over when its count exceeds 100, so chunks hold 101
                            // entries. For example, 250 entries give chunks of 101, 101 and 48.
                            // Exactly 101 entries leave an empty trailing chunk.
                            if (CurrentChunk.Entries.Count > chunkSize)
                            {
                                CurrentChunk = new();
                                EntryChunks.Add(CurrentChunk);
                            }
                        }
                        catch(Exception ex)
                        {
                            
                        }
                    }


                // If the reload returns no entries, FromTick keeps its previous value rather than
                // going back to 0.
                if(response.Entries != null && response.Entries.Count > 0)
                    FromTick = response.Entries.Max(e => e.TimestampTicks);


                if (response.Categories != null)
                    Categories.AddRange(response.Categories);
            }
            catch (Exception ex)
            {
                ex.Assert();
            }
            finally
            {
                // Runs on every exit path, including the early return on a null response, so the
                // busy flag is always released.
                lock (this)
                {
                    IsUpdatingList = false;
                }
            }
        }



        /// <summary>
        /// Asks for the service's runtime entities of the Firefly type. It keeps only those whose
        /// id EntityNames maps to OrphanRay. The list is cleared first, so a failed or empty
        /// response leaves it empty.
        /// </summary>
        private async Task RefreshEntities()
        {
            Entities.Clear();

            GetEntities.Request entity_searchRequest = new()
            {
                FilterForService = ServiceName,
                EntityTypes = [nameof(EntityTypes.Firefly)],
                Flags = GetEntities.Request.eFlags.GetRuntimeEntities
            };

            var entity_searchResponse = await Channel.SendRequestAsync<GetEntities.Response>(entity_searchRequest);
            if (entity_searchResponse is null || !entity_searchResponse.IsSuccess || entity_searchResponse.Entities is null)
                return;

            if (entity_searchResponse.Entities != null)
                foreach (var e in entity_searchResponse.Entities)
                {
                    var et = EntityNames.GetEntitySDKType(e.Id);

                    if (et == SDK.EntityTypes.OrphanRay)
                        Entities.Add(new() { Name = e.Name, Id = e.Id, Type = et });
                }
        }


        /// <summary>
        /// Common base so chunks can hold mixed entry kinds and the backtrack step can sort them by
        /// TimestampTicks alone.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public abstract class LogEntryMV
        {
            public abstract long TimestampTicks { get; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class ScopeLogEntryMV : LogEntryMV
        {
            public long _TimestampTicks = 0;

            public ScopeLogEntryMV? Parent { get; set; }

            public string ScopeValue { get; set; }

            /// <summary>
            /// Wraps the scope text, for example "abc" becomes "[ abc ]".
            /// </summary>
            public string ScopeValueBracked => $"[ {ScopeValue} ]";


            public override long TimestampTicks => _TimestampTicks;

            public List<LogEntryMV> Entries { get; } = [];
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class SingleLogEntryMV : LogEntryMV
        {
            public ListOrphanRayEntries.Response.LogEntryDescriptor Model { get; set; }
            /// <summary>
            /// Id, LogLevel, Category and TimestampTicks read Model directly, so Model must be set
            /// before any of them is read.
            /// </summary>
            public long Id => Model.Id;

            public DateTime LocalTimestamp { get; set; }

            public LogLevel LogLevel => Model.LogLevel;

            public string Category => Model.Category;

            public bool IsEnrichment => Model.Flags.HasFlag(LogEntryFlags.Enrichment);

            public override long TimestampTicks => Model.TimestampTicks;
            public string TimestampLongLocal => $"Local : {LocalTimestamp.ToString(FullDateTimePattern)}";


            public string TimestampLongUTC => $"  UTC : {new DateTime(Model.TimestampTicks, DateTimeKind.Utc).ToString(FullDateTimePattern)}";


            /// <summary>
            /// Computed against the current UTC time on every read, so the text changes as time
            /// passes.
            /// </summary>
            public string TimestampPassed => $"{Extensions.HumanFriendlyTimeSpan(DateTime.UtcNow - new DateTime(Model.TimestampTicks, DateTimeKind.Utc))} ago";

            public string Message { get; set; }

            public string MessageTemplate { get; set; }

            public List<LogMessagePart> MessageParts { get; set; }

            public Dictionary<string, string>? Properties { get; set; }

            public string? Tag { get; set; }

            public bool IsDeleting { get; set; }

            /// <summary>
            /// The six flags split the LogLevel range into disjoint bands. Warning, for instance,
            /// sets only IsWarning. LogLevel.None sorts above Critical, so it also counts as
            /// critical.
            /// </summary>
            public bool IsCritical => LogLevel >= LogLevel.Critical;
            public bool IsError => LogLevel >= LogLevel.Error && LogLevel < LogLevel.Critical;
            public bool IsWarning => LogLevel >= LogLevel.Warning && LogLevel < LogLevel.Error;
            public bool IsInformation => LogLevel >= LogLevel.Information && LogLevel < LogLevel.Warning;
            public bool IsDebug => LogLevel >= LogLevel.Debug && LogLevel < LogLevel.Information;
            public bool IsTrace => LogLevel < LogLevel.Debug;


            /// <summary>
            /// These two use Model?., so they return false rather than throw when Model is unset.
            /// </summary>
            public bool HasStateData => Model?.State is not null;
            public bool HasExceptionData => Model?.Exception is not null;

        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class MarkEntryMV : LogEntryMV
        {
            public long _TimestampTicks = 0;
            public string Message { get; set; }

            public override long TimestampTicks => _TimestampTicks;

        }


        /// <summary>
        /// A display block of entries. OnUpdate starts with an empty handler, so invoking it works
        /// even with no subscribers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class EntryChunkMV
        {
            public List<LogEntryMV> Entries { get; } = [];

            public event EventHandler OnUpdate = (a, c) => { };

            public void Update()
            {
                // Raised with a null sender and null args, so handlers must not rely on either.
                OnUpdate?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Ordered oldest first. The last element is normally CurrentChunk.
        /// </summary>
        public List<EntryChunkMV> EntryChunks { get; } = [];

        public EntryChunkMV CurrentChunk { get; private set; }

        const int chunkSize = 100;

        /// <summary>
        /// Returns true only when the chunk list itself changed, either by a rollover or by a
        /// backtrack re-chunk. Entries appended to an existing chunk are signalled through that
        /// chunk's OnUpdate instead. It returns false when busy, on a null response, or on error.
        /// </summary>
        public async Task<bool> timer_Tick()
        {
            lock (this)
            {
                if (IsUpdatingList)
                    return false;

                IsUpdatingList = true;
            }

            try
            {
                // For example, FromTick 900,000,000 asks from 800,000,000. FromTick 0 asks from 0.
                ListOrphanRayEntries.Request request = new()
                {
                    ServiceName = ServiceName,
                    EntityId = Filter_EntityId,
                    EntityTypes = EntityTypesFilter,
                    FromTick = FromTick == 0 ? 0 : FromTick - BackTrackTicks,
                    Filter_Category = Filter_Category,
                    IncludeNonOrphans = IncludeNonOrhpan,
                    MaxLogCount = 1000
                };

                var response = await Channel.SendRequestAsync<ListOrphanRayEntries.Response>(request);

                if (response == null)
                    return false;

                updatedChunks.Clear();
                bool updated = false;

                bool shouldBackTrack = false;
                long backTrackTicks = 0;

                if (response.Entries is not null && response.Entries.Count > 0)
                    foreach (var e in response.Entries.OrderBy(e => e.TimestampTicks))
                    {
                        // Entries inside the overlap window were already shown by an earlier tick.
                        if (consumedIds.Contains(e.Id))
                            continue;

                        try
                        {
                            SingleLogEntryMV logEntry = new()
                            {
                                Model = e,
                                LocalTimestamp = new DateTime(e.TimestampTicks, DateTimeKind.Utc).ToLocalTime(),
                                Properties = e.Properties,
                                MessageTemplate = e.Message,
                                Message = Helpers.CompileLogMessage(e.Message, e.Properties),
                                MessageParts = Helpers.CompileLogMessageParts(e.Message, e.Properties),
                                Tag = e.Properties?.ToJSON()
                            };

                            CurrentChunk.Entries.Add(logEntry);
                            consumedIds.Add(logEntry.Id);
                            updatedChunks.Add(CurrentChunk);

                            // An entry older than FromTick has been appended after newer ones,
                            // which puts the list out of order. backTrackTicks tracks the earliest
                            // such timestamp, with 0 meaning none yet. Entries at 500 and 300 with
                            // FromTick 800 give 300.
                            if(e.TimestampTicks < FromTick)
                            {
                                shouldBackTrack = true;
                                backTrackTicks = backTrackTicks == 0 ? e.TimestampTicks : Math.Min(backTrackTicks, e.TimestampTicks);
                            }

                            if (CurrentChunk.Entries.Count > chunkSize)
                            {
                                updated = true; 

                                CurrentChunk = new();
                                EntryChunks.Add(CurrentChunk);
                            }
                        }
                        catch
                        {

                        }
                    }

                // Drops only the oldest chunk, and at most one per tick. With the default limit,
                // 650 entries in total removes the first chunk.
                if(EntryChunks.Sum(e => e.Entries.Count) > MaxLogCount + 400)
                    EntryChunks.RemoveAt(0);


                if (shouldBackTrack)
                {
                    updated = true;

                    List<LogEntryMV> restructedEntries = [];

                    // Walks from the newest chunk backward, removing empty chunks such as a fresh
                    // CurrentChunk. It stops at the first chunk whose newest entry is older than
                    // backTrackTicks and removes every chunk it collects. The older chunks stay
                    // untouched.
                    foreach (var x in EntryChunks.Reversed().ToList())
                    {
                        if (x.Entries.Count == 0)
                        {
                            EntryChunks.Remove(x);
                            continue;
                        }

                        if (x.Entries.Max(e => e.TimestampTicks) < backTrackTicks)
                            break;
                        
                        restructedEntries.AddRange(x.Entries);
                        EntryChunks.Remove(x);
                    }

                    // Collection order does not matter because everything collected is sorted
                    // here.
                    var resortedEntries = restructedEntries.OrderBy(e => e.TimestampTicks).ToList();

                    // The chunks recorded as updated were just removed. The new chunks are not
                    // recorded, because the true return value already reports the change.
                    updatedChunks.Clear();
                    CurrentChunk = new();
                    EntryChunks.Add(CurrentChunk);

                    foreach(var e in resortedEntries)
                    {
                        CurrentChunk.Entries.Add(e);
                        if (CurrentChunk.Entries.Count > chunkSize)
                        {
                            CurrentChunk = new();
                            EntryChunks.Add(CurrentChunk);
                        }
                    }
                }

                // Math.Max keeps FromTick from moving backward when a poll returns only older
                // entries.
                if(response.Entries != null && response.Entries.Count > 0)
                    FromTick = Math.Max(FromTick, response.Entries.Max(e => e.TimestampTicks));

                // Each changed chunk is notified once, because updatedChunks is a set.
                foreach (var cell in updatedChunks)
                {
                    try
                    {
                        cell.Update();
                    }
                    catch
                    {

                    }
                }
                updatedChunks.Clear();

                return updated;
            }
            catch (Exception ex)
            {
                ex.Assert();
                return false;
            }
            finally
            {
                lock (this)
                {
                    IsUpdatingList = false;
                }
            }
        }

        private readonly HashSet<EntryChunkMV> updatedChunks = new();


        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class EntityVM
        {
            public string Name { get; set; }

            public string Id { get; set; }

            /// <summary>
            /// Id "x1" with Name "n" gives "x1 (n)". A null Name gives just the Id.
            /// </summary>
            public string UIString => Name != null ? $"{Id} ({Name})" : Id;

            public EntityTypes Type { get; set; }
        }
        public readonly List<EntityVM> Entities = [];



        public readonly ListTS<string> Categories = [];



        public string Raw { get; set; }
        public bool RawView { get; set; }

        /// <summary>
        /// The category and entity id filters and IncludeNonOrhpan are sent with every list request
        /// and used for deletion.
        /// </summary>
        public string Filter_Category { get; set; }

        public string Filter_EntityId { get; set; }
        public bool IncludeNonOrhpan { get; set; }

        /// <summary>
        /// Wraps the confirmation, the delete and the reload in one busy operation.
        /// </summary>
        public async Task btn_Clear_Click()
        {
            await StartOperation("CLEAR LOGS");
            try
            {
                var shouldDeleteMessagge = $"Are you sure you want to delete/clear all console logs for this service?";

                // Declining returns here, and the finally block still ends the operation.
                if (!await ShowOperationOkCancel(shouldDeleteMessagge, OperationIcons.Question, "No"))
                    return;

                DeleteOrphans.Request request = new()
                {
                    ServiceName = ServiceName,
                    EntityId = Filter_EntityId,
                    IncludeNonOrphan = IncludeNonOrhpan
                };

                BusyOperationIcon = OperationIcons.Delete;
                BusyStatusMsg = "Cleaning logs ...";

                var response = await Channel.SendRequestAsync<DeleteOrphans.Response>(request);
                // Both a missing response and a failure are thrown so that the catch shows them as
                // one error message.
                if (response == null)
                    throw new Exception("No response from server");

                if (!response.IsSuccess)
                    throw new Exception(response.Message);
                BusyStatusMsg = null;
                // If a load is already running, this returns at once without reloading.
                await UpdateLogsAsync();
            }
            catch (Exception ex)
            {
                await ShowOperationError("Could not clear/delete logs" + Environment.NewLine + ex.Message);
            }
            finally
            {
                await EndOperation();
            }
        }
    }
}
