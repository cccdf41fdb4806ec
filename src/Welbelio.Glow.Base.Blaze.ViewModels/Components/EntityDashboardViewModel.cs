/*
 * Keeps a live dashboard of entities by polling a channel for their health and metrics. It holds
 * one EntityMV per entity ID, both in a filtered list used for display and in a lookup dictionary,
 * and the two are always cleared and added to together. Reload first asks for health, then fetches
 * descriptors and metric logs only for IDs it has not seen yet, and finally, outside historical
 * mode, updates status and appends one chart point per new metrics snapshot.
 * Metrics_StartEnd_Changed only switches historical mode on or off, and ReApplyFilter re-runs the
 * list filter after the search text or quantum-space state changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities;
using Welbelio.GUI;
using Welbelio.GUI.LineChart;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities;
using Welbelio.SPChannel;
using Welbelio.VFSharp.Common.Types.Collections;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;
using GetEntitiesHealth = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetEntitiesHealth;


namespace Welbelio.Glow.Base.Blaze.ViewModels.Components;

/// <summary>
/// View model for the entity dashboard; the attribute hides the class from editor IntelliSense
/// without changing its behaviour.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class EntityDashboardViewModel : ViewModelBase
{
    ///----

    public long? QuantumSpaceId { get;   set; }
    /// <summary>
    /// True whenever a quantum space ID is set; the filter, the health request flags and
    /// EntityMV.ExtraLabel all depend on it.
    /// </summary>
    public bool  HasQuantumSpace => QuantumSpaceId != null;


    /// <summary>
    /// Evaluated on each read, so it reflects the current Filter result of Entities.
    /// </summary>
    public List<EntityMV> Entities_Filtered => Entities.GetFiltered();


    public DateTime? StartDate           { get; set; }
    public DateTime? EndDate             { get; set; }
    public bool      IsViewingHistoricalData { get; set; }

    /// <summary>
    /// Chart window for the smaller charts: 40 points in live mode, otherwise
    /// HistoricalDataPointCount, which Reload derives from the longest fetched metrics log.
    /// </summary>
    public int DataPointCount => !IsViewingHistoricalData ? 40 : HistoricalDataPointCount;
    /// <summary>
    /// Same as DataPointCount, but with a live window of 100 points.
    /// </summary>
    public int DataPointCount2 => !IsViewingHistoricalData ? 100 : HistoricalDataPointCount;

    public bool Refreshing { get; set; } = false;
    public string SearchFilterText { get; set; } = null;

    ///----


    public VFFilteredList<EntityMV> Entities { get; } = new();
    /// <summary>
    /// Maps entity ID to its EntityMV; Reload uses it to decide which IDs still need a descriptor
    /// fetch and to find the row to update.
    /// </summary>
    private readonly DictionaryTS<string, EntityMV> _EntityLookup = [];
    /// <summary>
    /// Checked before the lock is taken, so a Reload that starts while another is running returns
    /// at once instead of waiting to repeat the work.
    /// </summary>
    private volatile bool _entitiesRefreshing = false;


    /// <summary>
    /// Starts at 80 until the first descriptor fetch replaces it.
    /// </summary>
    public int HistoricalDataPointCount { get; set; } = 80;

    public bool FilteryByQuantumSpace { get; set; } = true;

    /// <summary>
    /// Serializes the body of Reload, so the clear, create and update steps of two calls never
    /// interleave.
    /// </summary>
    private AsyncLocker locker = new AsyncLocker();


    public EntityDashboardViewModel(
        IBusyPage BusyPage,
        IChannel  Channel)
        :
        base(
            BusyPage,
            Channel)
    {
        // Filter rule for Entities: a null entry is always hidden; when a quantum space is set and
        // FilteryByQuantumSpace is on, entities flagged as not serving it are hidden; otherwise an
        // empty or blank search shows everything, and a non-blank search keeps only entities whose
        // ID contains the text, so an entity with a null ID is hidden by any search.
        Entities.Filter = _entity =>
        {
            // The search text is read once, so a single run of the filter uses the same text
            // throughout.
            var text = SearchFilterText;

            if(_entity == null)
                return false;
            if(QuantumSpaceId != null && FilteryByQuantumSpace && _entity.DoesNotServeSpecifiedQuantumSpace)
                return false;

            if(string.IsNullOrWhiteSpace(text))
                return true;

            return _entity.ID?.ContainsInvariant(text) == true;
        };
    }


    /// <summary>
    /// Re-runs the filter with the current search text, for example after FilteryByQuantumSpace or
    /// QuantumSpaceId changes.
    /// </summary>
    public void ReApplyFilter()
    {
        Entities.ReApplyFilter();
    }

    /// <summary>
    /// Stores the new search text before re-filtering, because the filter lambda reads
    /// SearchFilterText itself.
    /// </summary>
    public void ReApplyFilter(string text)
    {
        SearchFilterText = text;
        Entities.ReApplyFilter();
    }

    /// <summary>
    /// Does nothing when both dates are unchanged. Historical mode is on only when both dates are
    /// set, so clearing either one returns to live mode. The method only updates state and does not
    /// call Reload.
    /// </summary>
    public async Task Metrics_StartEnd_Changed(DateTime? start_date, DateTime? end_date, Action<DateTime> startDate_correction)
    {
        if(StartDate == start_date && EndDate == end_date)
            return;

        // Opened here and closed by EndOperation in the finally block, so the busy state ends even
        // when the assignments throw.
        await StartOperation("HISTORICAL DATA", "");
        try
        {
            StartDate = start_date;
            EndDate   = end_date;

            IsViewingHistoricalData = start_date != null && end_date != null;
        }
        catch(Exception ex)
        {
            DebugEx.Assert(ex);
            await ShowOperationError(ex.Message);
        }
        finally
        {
            await EndOperation();
        }
    }

    public async Task Reload(bool force)
    {
        // && binds tighter than ||, so this reads "already refreshing, or (historical and not
        // forced)": a forced call still proceeds in historical mode, but never while another
        // refresh is running.
        if (this._entitiesRefreshing || this.IsViewingHistoricalData && !force)
            return;


        await this.locker.GetLockAsync();
        // Set only after the lock is held; the finally block clears it together with Refreshing
        // and the lock, including on every early return inside the try.
        _entitiesRefreshing = true;

        try
        {
            if((Refreshing || IsViewingHistoricalData) || force) // also if StartDate or EndDate != null, it means user wants historical data, so clear list to start fresh
            {
                // The lookup and the list are cleared together so that every unknown ID is fetched
                // again below with the current date range.
                _EntityLookup.Clear();
                Entities.Clear();
            }

            // With a quantum space set, the health request asks only for entities operating on
            // that space.
            var flags = GetEntitiesHealth.Request.eFlags.None;
            if(QuantumSpaceId != null)
                flags |= GetEntitiesHealth.Request.eFlags.ReturnEntitiesOperatingOnSpecifiedQuantumSpaceOnly;
            var req = new GetEntitiesHealth.Request()
            {
                Flags        = flags,
                QuantumSpace = QuantumSpaceId,
            };
            var rsp = await this.Channel.SendSystemRequestAsync<GetEntitiesHealth.Response>(req);

            // A failed or empty health reply leaves the existing rows untouched, and the finally
            // block still releases the lock.
            if(rsp is not { IsSuccess: true })
                return;
            if(rsp.Entities == null)
                return;
            // Per-call tag: every entity found in this health reply gets it in _updateRequestId,
            // and after the update loop any row whose tag differs is marked offline.
            var _nonce = MathTools.GetRandomNumber(0, 100000);


            // Reset first so that rows missing from this reply keep -1 instead of a stale ping
            // age.
            foreach(var v in this.Entities)
            {
                v.LastPingBefore = -1;
            }

            // Only IDs missing from the lookup trigger the second request, so in steady state each
            // refresh makes a single health call.
            if(rsp.Entities.Any(e => !this._EntityLookup.ContainsKey(e.Id)))
            {
                // The descriptor request asks for up to 100 metric log entries per entity, limited
                // to StartDate and EndDate when they are set.
                var entity_ids = (rsp.Entities.Where(e => !this._EntityLookup.ContainsKey(e.Id)).Select(e => e.Id)).ToArray();
                var req2 = new GetEntities.Request
                {
                    EntityIds               = entity_ids,
                    Flags                   = GetEntities.Request.eFlags.GetEntityMetrics,
                    MetricsLogCount         = 100,
                    QuantumSpace            = QuantumSpaceId,
                    StartDate               = this.StartDate,
                    EndDate                 = this.EndDate
                };
                var rsp2 = await this.Channel.SendSystemRequestAsync<GetEntities.Response>(req2);
                if(rsp2 is not { IsSuccess: true })
                    return;
                if(rsp2.Entities == null)
                    return;

                // Takes the longest MetricsLog among the newly fetched entities and passes it
                // through ClampFloor(10). For example, logs of 3 and 57 entries give 57; if every
                // log is null or empty, the max is 0 before the clamp.
                HistoricalDataPointCount = (rsp2.Entities?.WhereNotNull()?.Max(e => e.MetricsLog?.Count ?? 0) ?? 0).ClampFloor(10);

                foreach (var e in rsp2.Entities)
                {
                    if (e == null)
                        continue;
                    // Lock-free lookup first; the lock below re-checks, so two paths creating the
                    // same ID cannot both add it.
                    var entity = this._EntityLookup.TryGetOrDefault(e.Id);
                    if(entity == null)
                    {
                        lock(this._EntityLookup)
                        {
                            if(!this._EntityLookup.TryGetValue(
                                   e.Id,
                                   out entity))
                            {
                                // New rows start online with health 1 and an Unknown HealthUI
                                // until the health pass below sets the real values.
                                entity = new() { Owner = this };
                                entity.ID = e.Id;
                                entity.Name = e.Name;
                                entity.NameClamped = (e.Name ?? "unnamed").Clamp(24);
                                entity.EntityType = e.Type;

                                entity.HostMachine_TotalPhysicalMemory_MB = Math.Max(0u, e.HostMachine_TotalPhysicalMemory_MB);
                                entity.IsOnline = true;
                                entity.Health = 1f;
                                entity.HealthUI = eHealth.Unknown;
                                // Primary mode is simply the absence of the secondary-mode flag.
                                entity.IsPrimaryMode = !e.Flags.HasFlag(GetEntities.EntityDescriptor.eFlags.IsSecondaryMode);


                                int id = 0;
                                if(e.MetricsLog != null)
                                {
                                    // Each historical sample is pushed to the front of its
                                    // 200-entry circular buffer, one buffer per chart.
                                    foreach(var ml in e.MetricsLog)
                                    {
                                        var dt = ml.Timestamp;
                                        object _id = null;
                                        entity.Logs_Health.PushFront((dt, (ml.Health, _id)));
                                        object id5 = null;
                                        entity.Logs_CPU_Usage.PushFront((dt, (ml.HostMachine_CPU_Usage, id5), (ml.Entity_CPU_Usage, id5)));

                                        object _id2 = null;
                                        // Memory values are capped at the host total. For example,
                                        // 17000 MB used on a 16384 MB host is stored as 16384.
                                        var hms = Math.Min(ml.HostMachine_MemoryUsed_MB, entity.HostMachine_TotalPhysicalMemory_MB);
                                        var ems = Math.Min(ml.Entity_MemoryUsed_MB, entity.HostMachine_TotalPhysicalMemory_MB);
                                        entity.Logs_MemoryUsed_MB.PushFront((dt, (hms, _id2), (ems, _id2)));

                                        object _id3 = null;
                                        entity.Logs_RequestCount.PushFront((dt, (ml.RequestCount, _id3)));

                                        object _id4 = null;
                                        entity.Logs_RequestDuration.PushFront((dt, (ml.RequestDuration.P0, _id4), (ml.RequestDuration.P50, _id4), (ml.RequestDuration.P75, _id4), (ml.RequestDuration.P95, _id4), (ml.RequestDuration.P100, _id4)));

                                        object _id5 = null;
                                        entity.Logs_ResponseStatusCodes.PushFront((dt, (ml.ResponseStatusCodes_000, _id5), (ml.ResponseStatusCodes_2xx, _id5), (ml.ResponseStatusCodes_4xx, _id5), (ml.ResponseStatusCodes_5xx, _id5)));

                                        object _id6 = null;
                                        entity.Logs_DBQueryDuration.PushFront((dt, (ml.DBQueryDuration.P0, _id6), (ml.DBQueryDuration.P50, _id6), (ml.DBQueryDuration.P75, _id6), (ml.DBQueryDuration.P95, _id6), (ml.DBQueryDuration.P100, _id6)));
                                        object _id7 = null;
                                        entity.Logs_Network.PushFront((dt, (ml.NetworkTx, _id7), (ml.NetworkRx, _id7)));

                                        ++id;
                                    }
                                }

                                // Called once all logs are filled and before the row is published
                                // through the lookup and the list.
                                entity.AddDataPoint_Health.FlushAllOwners();
                                entity.AddDataPoint_CPU.FlushAllOwners();
                                entity.AddDataPoint_Memory.FlushAllOwners();
                                entity.AddDataPoint_RequestCount.FlushAllOwners();
                                entity.AddDataPoint_RequestDuration.FlushAllOwners();
                                entity.AddDataPoint_ResponseStatusCodes.FlushAllOwners();
                                entity.AddDataPoint_DBQueryDuration.FlushAllOwners();
                                entity.AddDataPoint_Network.FlushAllOwners();

                                // The lookup is updated before the list, and both happen inside
                                // the lock, so any row in Entities can already be found by ID.
                                this._EntityLookup.Add(
                                    e.Id,
                                    entity);
                                this.Entities.Add(entity);
                            }
                        }
                    }
                }
            }

            // In historical mode the rows keep the values built from their logs: no health, online
            // or HealthUI update runs.
            if (IsViewingHistoricalData) // do not update health data if we expect to get historical data
            {
                // NOTE: If this is not done, the new data (prev shown historical data) wont get area&color updated
                this.Entities.ReApplyFilter();
                return;
            }

            // Set when an entity's "does not serve" flag flips, because the filter depends on that
            // flag.
            var need2reapplyFilter = false;
            foreach (var e in rsp.Entities)
            {
                if (e == null)
                    continue;
                var entity = this._EntityLookup.TryGetOrDefault(e.Id);
                // An ID from the health reply with no row (for example, when the descriptor fetch
                // failed) is skipped.
                if (entity != null)
                {
                    if(entity.DoesNotServeSpecifiedQuantumSpace != e.Flags.HasFlag(GetEntitiesHealth.EntityDescriptor.eFlags.DoesNotServeSpecifiedQuantumSpace))
                        need2reapplyFilter = true;

                    entity._updateRequestId = _nonce;
                    entity.IsOnline = e.Flags.HasFlag(GetEntitiesHealth.EntityDescriptor.eFlags.IsOnline);
                    entity.IsSuspended = e.Flags.HasFlag(GetEntitiesHealth.EntityDescriptor.eFlags.IsSuspended);
                    entity.LastPingBefore = e.LastPingBefore;
                    entity.DoesNotServeSpecifiedQuantumSpace = e.Flags.HasFlag(GetEntitiesHealth.EntityDescriptor.eFlags.DoesNotServeSpecifiedQuantumSpace);
                    entity.Health = e.Health;
                    // Pinged is true only when the ping timestamp moved and the ping age just
                    // stored is at most 5.
                    entity.Pinged = (entity.LastPingTimestamp != e.LastPingTimestamp) && entity.LastPingBefore <= 5;
                    // Pinged2 is true only if it was false before and Pinged is true now. Two
                    // pinged refreshes in a row give true, then false, unless GotPinged has
                    // cleared it in between.
                    entity.Pinged2 = !entity.Pinged2 && entity.Pinged;
                    entity.LastPingTimestamp = e.LastPingTimestamp;
                    entity.DeploymentId = e?.DeploymentId ?? 0;

                    // A point is appended only when the metrics timestamp changes, so polls that
                    // return the same snapshot add no duplicate points.
                    if (entity.LastMetricsTimestamp != e.MetricsTimestamp)
                    {
                        entity.LastMetricsTimestamp = e.MetricsTimestamp;

                        var dt = e.MetricsTimestamp;
                        object? _id = null;
                        entity.AddDataPoint_Health?.Add(dt, (entity.Health, _id));
                        entity.Logs_Health.PushFront((dt, (entity.Health, _id)));
                        object id5 = null;
                        entity.AddDataPoint_CPU?.Add(dt, (e.HostMachine_CPU_Usage, id5), (e.CPU_Usage, id5));
                        entity.Logs_CPU_Usage.PushFront((dt, (e.HostMachine_CPU_Usage, id5), (e.CPU_Usage, id5)));

                        object _id2 = null;
                        // Same cap at total physical memory as for the historical samples; the
                        // host value is passed before the entity value.
                        var ems = Math.Min(e.MemoryUsed_MB, entity.HostMachine_TotalPhysicalMemory_MB);
                        var hms = Math.Min(e.HostMachine_MemoryUsed_MB, entity.HostMachine_TotalPhysicalMemory_MB);
                        entity.AddDataPoint_Memory?.Add(dt, (hms, _id2), (ems, _id2));
                        entity.Logs_MemoryUsed_MB.PushFront((dt, (hms, _id2), (ems, _id2)));

                        object _id3 = null;
                        entity.AddDataPoint_RequestCount?.Add(dt, (e.RequestCount, _id3));
                        entity.Logs_RequestCount.PushFront((dt, (e.RequestCount, _id3)));

                        object _id4 = null;
                        entity.AddDataPoint_RequestDuration.Add(dt, (e.RequestDuration.P0, _id4), (e.RequestDuration.P50, _id4), (e.RequestDuration.P75, _id4), (e.RequestDuration.P95, _id4), (e.RequestDuration.P100, _id4));
                        entity.Logs_RequestDuration.PushFront((dt, (e.RequestDuration.P0, _id4), (e.RequestDuration.P50, _id4), (e.RequestDuration.P75, _id4), (e.RequestDuration.P95, _id4), (e.RequestDuration.P100, _id4)));

                        object _id5 = null;
                        entity.AddDataPoint_ResponseStatusCodes.Add(dt, (e.ResponseStatusCodes_000, _id5), (e.ResponseStatusCodes_2xx, _id5), (e.ResponseStatusCodes_4xx, _id5), (e.ResponseStatusCodes_5xx, _id5));
                        entity.Logs_ResponseStatusCodes.PushFront((dt, (e.ResponseStatusCodes_000, _id5), (e.ResponseStatusCodes_2xx, _id5), (e.ResponseStatusCodes_4xx, _id5), (e.ResponseStatusCodes_5xx, _id5)));

                        object _id6 = null;
                        entity.AddDataPoint_DBQueryDuration.Add(dt, (e.DBQueryDuration.P0, _id6), (e.DBQueryDuration.P50, _id6), (e.DBQueryDuration.P75, _id6), (e.DBQueryDuration.P95, _id6), (e.DBQueryDuration.P100, _id6));
                        entity.Logs_DBQueryDuration.PushFront((dt, (e.DBQueryDuration.P0, _id6), (e.DBQueryDuration.P50, _id6), (e.DBQueryDuration.P75, _id6), (e.DBQueryDuration.P95, _id6), (e.DBQueryDuration.P100, _id6)));
                        object _id7 = null;
                        entity.AddDataPoint_Network?.Add(dt, (e.NetworkTx, _id7), (e.NetworkRx, _id7));
                        entity.Logs_Network.PushFront((dt, (e.NetworkTx, _id7), (e.NetworkRx, _id7)));

                    }
                }
            }


            foreach(var v in this.Entities)
            {
                // Rows not in this reply carry an older tag and are forced offline; rows already
                // offline stay offline.
                v.IsOnline &= v._updateRequestId == _nonce;
                // Offline rows show Offline whatever their stored health; the others are ranked by
                // GetHealth.
                v.HealthUI = v.IsOnline is false ? eHealth.Offline : GetHealth(v.Health);
            }


            // Pinged stays true for about 150 ms, then the loop below clears it on every row.
            await Task.Delay(150);

            foreach (var v in Entities)
            {
                v.Pinged = false;
            }


            // Re-filtering happens only when a served flag changed, so an ordinary poll does not
            // rebuild the filtered view.
            if(need2reapplyFilter)
                this.Entities.ReApplyFilter();

            return;
        }
        catch(Exception ex)
        {
            // Errors are passed to DebugEx.Assert and swallowed; the finally block still resets
            // the flags and releases the lock.
            DebugEx.Assert(ex);
            return;
        }
        finally
        {
            _entitiesRefreshing = false;
            Refreshing          = false;
            this.locker.ReleaseLock();
        }
    }


    /// <summary>
    /// Maps a health value to a band: null is Unknown, below -0.00001 is Offline, above 0.65 is
    /// Healthy, above 0.25 is MediumHealth, and anything else, 0 and exactly 0.25 included, is
    /// Unhealthy. For example, 0.7 is Healthy and 0.5 is MediumHealth.
    /// </summary>
    private static eHealth GetHealth(float? health)
    {
        if(health == null)
            return eHealth.Unknown;

        if(health < -0.00001f)
            return eHealth.Offline;
        if(health > 0.65f)
            return eHealth.Healthy;
        if(health > 0.25f)
            return eHealth.MediumHealth;

        return eHealth.Unhealthy;
    }


    /// <summary>
    /// One dashboard row. Owner links back to the view model for the quantum-space state and the
    /// chart window sizes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EntityMV
    {
        public EntityDashboardViewModel Owner { get; init; }

        ///----

        public bool HasQuantumSpace => Owner.HasQuantumSpace;
        /// <summary>
        /// Forwarded from Owner, so a row follows the live or historical mode without its own
        /// state.
        /// </summary>
        public int DataPointCount => Owner.DataPointCount;
        public int DataPointCount2 => Owner.DataPointCount2;

        public string ID { get; set; }
        public string IDLabel => "ID : " + this.ID;

        public string Name { get; set; }
        public string NameClamped { get; set; }

        public string EntityType { get; set; }
        public string TypeLabel => "Type : " + this.EntityType;
        /// <summary>
        /// Shows the deployment ID only when it is non-zero and a quantum space is set; otherwise
        /// it shows the type.
        /// </summary>
        public string ExtraLabel => this.DeploymentId != 0 && this.HasQuantumSpace ? this.DeploymentId_Label : this.TypeLabel;

        public long DeploymentId { get; set; }
        public string DeploymentId_Label => $"Deployment Id : {this.DeploymentId}";

        public bool IsOnline { get; set; }
        public bool IsSuspended { get; set; }
        public bool IsPrimaryMode { get; set; }
        public bool DoesNotServeSpecifiedQuantumSpace { get; set; }
        /// <summary>
        /// Ping age taken from the health reply; Reload sets it to -1 on every row before applying
        /// the reply.
        /// </summary>
        public int LastPingBefore { get; set; }
        public DateTime LastPingTimestamp { get; set; }
        public DateTime LastMetricsTimestamp { get; set; }
        public float Health { get; set; }
        public uint HostMachine_TotalPhysicalMemory_MB { get; set; }

        public bool IsGrayedOut => this.IsSuspended;

        public bool Pinged { get; set; }
        /// <summary>
        /// Reads and clears Pinged2, so each ping edge is reported once to the first caller.
        /// </summary>
        public bool GotPinged()
        {
            var _Pinged2 = this.Pinged2;
            this.Pinged2 = false;
            return _Pinged2;
        }
        internal bool Pinged2 = false;

        public eHealth HealthUI { get; set; }

        /// <summary>
        /// Uses its own thresholds: at most 0.25 gives "Unhealthy", at most 0.75 gives "Medium
        /// Health", above that "Healthy". For example, 0.8 is "Healthy".
        /// </summary>
        public string HealthTooltip => IsOnline switch
        {
            false => "Offline",
            _ => Health is <= 0.25f ? "Unhealthy" : (Health <= 0.75f ? "Medium Health" : "Healthy")
        };

        ///----

        public AddDataPointCommand AddDataPoint_Health { get; } = new();
        /// <summary>
        /// Each series keeps at most 200 samples; the object slot in each tuple is always null in
        /// the code that fills it.
        /// </summary>
        public readonly CircularBufferTS<(DateTime timestamp, (float health, object id5))> Logs_Health = new(200);

        public AddDataPointCommand AddDataPoint_CPU { get; } = new();
        public readonly CircularBufferTS<(DateTime timestamp, (float hostCpu, object id5), (float entityCpu, object id5))> Logs_CPU_Usage = new(200);

        public AddDataPointCommand AddDataPoint_Memory { get; } = new();
        public readonly CircularBufferTS<(DateTime timestamp, (uint hostMem, object id), (uint entityMem, object id))> Logs_MemoryUsed_MB = new(200);

        public AddDataPointCommand AddDataPoint_RequestCount { get; } = new();
        public readonly CircularBufferTS<(DateTime timestamp, (ulong count, object _Id3))> Logs_RequestCount = new(200);

        public AddDataPointCommand AddDataPoint_RequestDuration { get; } = new();
        public readonly CircularBufferTS<(DateTime timestamp, (uint P0, object id2), (uint P50, object id2), (uint P75, object id2), (uint P95, object id2), (uint P100, object id2))> Logs_RequestDuration = new(200);

        public AddDataPointCommand AddDataPoint_ResponseStatusCodes { get; } = new();
        public readonly CircularBufferTS<(DateTime timestamp, (ulong _000, object id4), (ulong _2xx, object id4), (ulong _4xx, object id4), (ulong _5xx, object id4))> Logs_ResponseStatusCodes = new(200);

        public AddDataPointCommand AddDataPoint_DBQueryDuration { get; } = new();
        public readonly CircularBufferTS<(DateTime timestamp, (uint P0, object id5), (uint P50, object id5), (uint P75, object id5), (uint P95, object id5), (uint P100, object id5))> Logs_DBQueryDuration = new(200);

        public AddDataPointCommand AddDataPoint_Network { get; } = new();
        public readonly CircularBufferTS<(DateTime timestamp, (ulong tx, object id6), (ulong rx, object id6))> Logs_Network = new(200);

        /// <summary>
        /// Holds the tag of the last health reply that included this entity; Reload compares it
        /// with the current tag to detect rows that dropped out.
        /// </summary>
        internal int _updateRequestId = 0;

        ///----

        public EntityMV()
        {
            // Each FlushToNewOwner delegate turns the matching log into (timestamp, value array)
            // pairs, with one (float, object) entry per series. uint and ulong values are
            // converted to float implicitly. The null-conditional call makes the delegate do
            // nothing when it is given null.
            this.AddDataPoint_Health.FlushToNewOwner = (c) => c?.AddRange(Logs_Health.Select(e => ((object)e.timestamp, new (float, object)[] { e.Item2 })).ToList());
            this.AddDataPoint_CPU.FlushToNewOwner    = (c) => c?.AddRange(Logs_CPU_Usage.Select(e => ((object)e.timestamp, new (float, object)[] { e.Item2, e.Item3 })).ToList());
            this.AddDataPoint_Memory.FlushToNewOwner = (c) => c?.AddRange(Logs_MemoryUsed_MB.Select(e => ((object)e.timestamp, new (float, object)[] { (e.Item2.hostMem, e.Item2.id), (e.Item3.entityMem, e.Item3.id) })).ToList());
            this.AddDataPoint_RequestCount.FlushToNewOwner     = (c) => c?.AddRange(Logs_RequestCount.Select(e => ((object)e.timestamp, new (float, object)[] { (e.Item2.count, e.Item2._Id3) })).ToList());
            this.AddDataPoint_RequestDuration.FlushToNewOwner  = (c) => c?.AddRange(Logs_RequestDuration.Select(e => ((object)e.timestamp, new (float, object)[] { (e.Item2.P0, e.Item2.id2), (e.Item3.P50, e.Item3.id2), (e.Item4.P75, e.Item4.id2), (e.Item5.P95, e.Item5.id2), (e.Item6.P100, e.Item6.id2) })).ToList());
            this.AddDataPoint_ResponseStatusCodes.FlushToNewOwner = (c) => c?.AddRange(Logs_ResponseStatusCodes.Select(e => ((object)e.timestamp, new (float, object)[] { (e.Item2._000, e.Item2.id4), (e.Item3._2xx, e.Item3.id4), (e.Item4._4xx, e.Item4.id4), (e.Item5._5xx, e.Item5.id4) })).ToList());
            this.AddDataPoint_DBQueryDuration.FlushToNewOwner = (c) => c?.AddRange(Logs_DBQueryDuration.Select(e => ((object)e.timestamp, new (float, object)[] { (e.Item2.P0, e.Item2.id5), (e.Item3.P50, e.Item3.id5), (e.Item4.P75, e.Item4.id5), (e.Item5.P95, e.Item5.id5), (e.Item6.P100, e.Item6.id5) })).ToList());
            this.AddDataPoint_Network.FlushToNewOwner          = (c) => c?.AddRange(Logs_Network.Select(e => ((object)e.timestamp, new (float, object)[] { (e.Item2.tx, e.Item2.id6), (e.Item3.rx, e.Item3.id6) })).ToList());
        }
    }
}
