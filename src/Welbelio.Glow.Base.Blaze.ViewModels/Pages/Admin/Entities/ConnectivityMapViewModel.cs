/*
 * Polls the channel for connectivity information and turns it into a map model: entities, each
 * entity's fibers, each fiber's connections to other entities, and one combined connection per
 * entity pair for drawing. LoadAsync discards all state, frees every slot and then calls Reload
 * with force, while periodic callers use Reload without force, which returns at once if a reload
 * is already running. Each successful response gets a fresh nonce that is stamped on every entity,
 * fiber and connection it mentions, and anything left unstamped is aged out or removed afterwards.
 * Entities take canvas slots from per-type pools laid out in the constructor, and the filter
 * lambdas set there are re-run by SetFilter and SetEntityFilter. At most one entity or connection
 * is selected at a time.
 */
using System.ComponentModel;

using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities;
using Welbelio.Glow.SDK;
using GetConnectivityInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.Entities.GetConnectivityInfo;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Entities;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ConnectivityMapViewModel : ViewModelBase
{
    #region Constants

    public const float UpdateTimerInterval = 3f; // In seconds

    #endregion Constants

    #region Variables

    /// <summary>
    /// Flag to prevent multiple reloads from the viewmodel
    /// </summary>
    private volatile bool _entitiesRefreshing;

    /// <summary>
    /// Source of per-reload nonces. It starts at 1, while new model objects begin with Nonce 0, so
    /// an object created but not yet stamped never matches the current round.
    /// </summary>
    private int __nonceCnt = 1;

    #endregion Variables

    #region Properties

    /// <summary>
    /// Keyed by entity id and kept in step with Entities. Creation and removal of entries lock on
    /// this dictionary itself.
    /// </summary>
    private readonly DictionaryTS<string, EntityMV> _EntityLookup = [];

    /// <summary>
    /// All registered Entities on the grid
    /// </summary>
    public VFFilteredList<EntityMV> Entities { get; } = [];

    public List<EntityMV> Entities_Filtered => this.Entities.GetFiltered();

    /// <summary>
    /// One entry per entity pair whatever the direction, filled by GetOrCreateConnection and pruned
    /// in Reload once either entity is gone from _EntityLookup.
    /// </summary>
    private readonly DictionaryTS<TupleStructUnorderer<string, string>, ConnectionMV> _ConnectionLookup = [];

    public VFFilteredList<ConnectionMV> Connections { get; } = [];

    /// <summary>
    /// All registered Connections between Entities
    /// </summary>
    public List<ConnectionMV> Connections_Filtered => Connections.GetFiltered();

    /// <summary>
    /// Filter toggle to show/hide service Entities
    /// </summary>
    public bool Filters_Entity_ShowServices { get; set; }

    public bool Filters_ShowClient { get; set; } = true;
    public bool Filters_ShowP2P { get; set; } = true;
    public bool Filters_ShowCluster { get; set; } = true;

    public ConnectionMV? SelectedConnection { get; set; }
    public EntityMV? SelectedEntity { get; set; }
    /// <summary>
    /// When a connection is selected this gives its fiber connections, otherwise the selected
    /// entity's connections; with neither selected the null-forgiving access throws.
    /// </summary>
    public IEnumerable<EntityMV.FiberMV.FiberConnectionMV> SelectedConnections => this.SelectedConnection?.FiberConnections ?? this.SelectedEntity!.Connections;

    /// <summary>
    /// Fixed pools of 1000 slots per entity type, with positions set in the constructor.
    /// AllocateSlot marks them occupied, and entity removal or LoadAsync frees them.
    /// </summary>
    private Slot[] slots_prism = new Slot[1000];
    private Slot[] slots_kaleidoscope = new Slot[1000];
    private Slot[] slots_firefly = new Slot[1000];
    private Slot[] slots_lighthouse = new Slot[1000];
    private Slot[] slots_firefly_services = new Slot[1000];

    /// <summary>
    /// Only ever raised by AllocateSlot; neither LoadAsync nor entity removal lowers it.
    /// </summary>
    public int CanvasHeight { get; private set; } = 500;

    /// <summary>
    /// Indicates if initial data has been loaded
    /// </summary>
    public bool Refreshing { get; set; }

    #endregion Properties

    #region Initialization

    public ConnectivityMapViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {
        // An entity passes unless it is a service and the service toggle is off.
        Entities.Filter = _e =>
        {
            if (!this.Filters_Entity_ShowServices && _e.IsService) return false;

            return true;
        };

        // A pair connection is hidden if either side is a service and services are off; otherwise
        // it is shown when any enabled category matches, so one connection can qualify through
        // several categories.
        Connections.Filter = _f =>
        {
            if (!this.Filters_Entity_ShowServices)
            {
                if ((_f.EntityA?.IsService ?? false) || (_f.EntityB?.IsService ?? false)) return false;
            }

            // Client means at least one non-P2P fiber connection, and cluster means a
            // Kaleidoscope-to-Kaleidoscope fiber connection. A pair with no fiber connections
            // matches no category and is hidden.
            bool is_client = _f.FiberConnections.Any(_c => !_c.IsP2P);
            bool is_p2p = _f.FiberConnections.Any(_c => _c.IsP2P);
            bool is_kaleidoscope = _f.FiberConnections.Any(_c => _c.Me.EntityType == "Kaleidoscope" && _c.RemoteEntityType == "Kaleidoscope");

            return (this.Filters_ShowClient && is_client)
                || (this.Filters_ShowP2P && is_p2p)
                || (this.Filters_ShowCluster && is_kaleidoscope);
        };

        // Each call fills one pool. Prism slots form a column at left 0 starting at top 150, 200
        // apart, and lighthouse slots form a row along the top starting at left 165, 330 apart.
        // Kaleidoscope, firefly and firefly service slots form columns at left 165, 495 and 660.
        InitializeSlots(slots_prism, incX: 0, incY: 200, offsetX: 0, offsetY: 0 + 150);
        InitializeSlots(slots_lighthouse, incX: 330, incY: 0, offsetX: 0 + 165, offsetY: 0);
        InitializeSlots(slots_kaleidoscope, incX: 0, incY: 325.9999990463257, offsetX: 0 + 165, offsetY: 0 + 266.00000858306885);
        InitializeSlots(slots_firefly, incX: 0, incY: 200, offsetX: 0 + 165 + 165 + 165, offsetY: 0 + 150);
        InitializeSlots(slots_firefly_services, incX: 0, incY: 126, offsetX: 0 + 165 + 165 + 165 + 165, offsetY: 0 + 266);
    }

    /// <summary>
    /// Drops every model object and then forces a reload, so the first load waits for any reload in
    /// progress instead of being skipped.
    /// </summary>
    public async Task LoadAsync(CancellationToken token)
    {
        _EntityLookup.Clear();
        this.Entities.Clear();

        _ConnectionLookup.Clear();
        this.Connections.Clear();

        // Slots are freed by hand because the entities holding them were just discarded without
        // going through the removal path.
        this.slots_prism.ForEach(_s => _s.IsOccupied = false);
        this.slots_firefly.ForEach(_s => _s.IsOccupied = false);
        this.slots_kaleidoscope.ForEach(_s => _s.IsOccupied = false);
        this.slots_lighthouse.ForEach(_s => _s.IsOccupied = false);
        this.slots_firefly_services.ForEach(_s => _s.IsOccupied = false);

        this.SelectedConnection = null;
        this.SelectedEntity = null;

        await Reload(token, true);
    }

    #endregion Initialization

    #region Load Entities & Connectivity

    /// <summary>
    /// Non-forced calls return at once while another reload runs. Forced calls poll every 150 ms
    /// until it finishes and then go ahead. The flag is cleared in the outer finally, even after an
    /// exception.
    /// </summary>
    public async Task Reload(CancellationToken cancellationToken, bool force)
    {
        // If we aren't forcing, skip if already refreshing
        if (_entitiesRefreshing)
        {
            if (force)
            {
                // Just wait until last reload is over (don't dive into the race condition)
                while (_entitiesRefreshing) await Task.Delay(150);
            }
            else return;
        }

        // Flag we are refreshing data
        _entitiesRefreshing = true;

        try
        {
            // CreateLinkedTokenSource extension is wrongly registered, so we create a cts manually
            CancellationTokenSource? localCts = new(TimeSpan.FromSeconds(60));
            try
            {
                // A caller token that can be cancelled is used as is. Otherwise, for example with
                // CancellationToken.None, the request gets the 60-second timeout of localCts.
                if (!cancellationToken.CanBeCanceled) cancellationToken = localCts.Token;

                // Query connectivity information
                GetConnectivityInfo.Request request = new()
                {
                    IgnoreSelfConnections = true
                };

                var response = await this.Channel.SendSystemRequestAsync<GetConnectivityInfo.Response>(request, cancellationToken: cancellationToken);
                // A null, failed or entity-less response changes nothing and takes no nonce, so
                // missed-ping counters only advance on rounds that actually returned data.
                if (response != null && response.IsSuccess && response.Entities is not null)
                {
                    int nonce = this.__nonceCnt++;

                    // First pass only creates entities for ids not seen before. Running it over
                    // the whole response before any connections are processed lets a connection
                    // find a remote entity that appears later in the same list.
                    foreach (var ci in response.Entities.WhereNotNull())
                    {
                        // Create or update Entity
                        lock (this._EntityLookup)
                        {
                            // The check is repeated inside the lock so that two concurrent passes
                            // cannot both add the same id.
                            if (!_EntityLookup.ContainsKey(ci.Id))
                            {
                                // The slot pool is chosen by entity type, with firefly services
                                // using their own pool. Any other type gets a null Slot.
                                this.Entities.Add(this._EntityLookup[ci.Id] = new()
                                {
                                    EntityId = ci.Id,
                                    EntityType = ci.Type.ToString(),
                                    IsService = ci.IsService,
                                    Slot = ci.Type switch
                                    {
                                        EntityTypes.Prism => AllocateSlot(slots_prism),
                                        EntityTypes.Kaleidoscope => AllocateSlot(slots_kaleidoscope),
                                        EntityTypes.Firefly => ci.IsService ? AllocateSlot(slots_firefly_services) : AllocateSlot(slots_firefly),
                                        EntityTypes.Lighthouse => AllocateSlot(slots_lighthouse),
                                        _ => null
                                    }
                                });
                            }
                        }
                    }

                    // Process Fibers & Connections
                    foreach (var ci in response.Entities.WhereNotNull())
                    {
                        // Get Entity
                        var eMV = _EntityLookup.TryGetOrDefault(ci.Id, null);
                        if (eMV is null) continue; // Solve Race Condition

                        // Update nonce
                        eMV.Nonce = nonce;

                        // Process Fibers
                        if (ci.Fibers is not null)
                        {
                            foreach (var fc in ci.Fibers.WhereNotNull())
                            {
                                // Check Fiber
                                var fiberMV = eMV.FiberLookup.TryGetOrDefault(fc.ClientId, null);
                                // Double-checked creation: a cheap lookup without the lock, then a
                                // re-check under the fiber lookup's lock before adding to both
                                // FiberLookup and Fibers.
                                if (fiberMV is null)
                                {
                                    lock (eMV.FiberLookup)
                                    {
                                        if (!eMV.FiberLookup.ContainsKey(fc.ClientId))
                                        {
                                            eMV.FiberLookup[fc.ClientId] = fiberMV = new()
                                            {
                                                ClientId = fc.ClientId,
                                                QuantumSpace = fc.QuantumSpace,
                                                Service = fc.ServiceName
                                            };
                                            eMV.Fibers.Add(fiberMV);
                                        }
                                    }

                                }

                                // Update Nonce
                                fiberMV.Nonce = nonce;

                                // Process Connections
                                if (fc.Endpoints is not null)
                                {
                                    foreach (var connection in fc.Endpoints.WhereNotNull())
                                    {
                                        // Check Connection
                                        var cMV = fiberMV.ConnectionLookup.TryGetOrDefault(connection.RemoteEntityId, null);
                                        if (cMV is null)
                                        {
                                            // A connection object is created only when the remote
                                            // id differs from this entity's own id, is not already
                                            // present on this fiber and names an entity already in
                                            // _EntityLookup. Otherwise it is skipped this round
                                            // and tried again on the next reload.
                                            lock (fiberMV.ConnectionLookup)
                                            {
                                                // Only create connection if other side exists
                                                if (connection.RemoteEntityId != eMV.EntityId
                                                    && !fiberMV.ConnectionLookup.ContainsKey(connection.RemoteEntityId)
                                                    && _EntityLookup.TryGetValue(connection.RemoteEntityId, out var remoteEntity))
                                                {
                                                    fiberMV.ConnectionLookup[connection.RemoteEntityId] = cMV = new()
                                                    {
                                                        Owner = fiberMV,
                                                        RemoteEntity = remoteEntity,
                                                        RemoteEndpoint = connection.RemoteEndpoint,
                                                        RemoteEntityId = connection.RemoteEntityId,
                                                        RemoteEntityType = connection.RemoteEntityType.ToString(),
                                                        IsP2P = connection.IsP2P,
                                                        Me = eMV
                                                    };
                                                    // Because the pair key is unordered, the A-to-B
                                                    // fiber connections and the B-to-A ones all end up
                                                    // in the same ConnectionMV.
                                                    fiberMV.Connections.Add(cMV);

                                                    // Assign to parent average connection
                                                    GetOrCreateConnection(cMV.Me, cMV.RemoteEntity)?.FiberConnections?.Add(cMV);
                                                }
                                            }
                                        }

                                        // Update connection
                                        if (cMV is not null)
                                        {
                                            // Open state and RTT are refreshed on every round that
                                            // reports the connection, not just when it is created.
                                            cMV.Nonce = nonce;
                                            cMV.IsOpen = connection.IsOpen;
                                            cMV.RTT = connection.RTT;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Remove entities with old nonce after 4 missed pings
                    foreach ((var eid, var eMV) in this._EntityLookup)
                    {
                        // An entity absent from this response counts one more missed ping, and an
                        // entity present resets its counter to 0.
                        if (eMV.Nonce != nonce)
                        {
                            // ping hasn't arrived
                            eMV.MissedPings++;

                            // Removal comes on the fourth consecutive missing round: the slot is
                            // freed, the entity leaves both collections and every other fiber
                            // drops its connections that point at it.
                            if (eMV.MissedPings >= 4)
                            {
                                lock (this._EntityLookup)
                                {
                                    eMV.Slot!.IsOccupied = false;
                                    this._EntityLookup.Remove(eid);
                                    this.Entities.Remove(eMV);

                                    foreach (var __e in this.Entities)
                                    {
                                        foreach (var __f in __e.Fibers)
                                        {
                                            __f.Connections.RemoveFromSource(__f.Connections.Where(_c => _c.RemoteEntity == eMV).ToArray());
                                            foreach ((var __cid, var __c) in __f.ConnectionLookup) if (__c.RemoteEntity == eMV) __f.ConnectionLookup.Remove(__cid);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // while waiting to remove it after 4 missed pings
                                // update "MissedPings" on children fibers and connections
                                foreach ((var fid, var fMV) in eMV.FiberLookup)
                                {
                                    // Below the limit, the entity's count is copied onto its
                                    // connections, which feeds FiberConnectionMV.ConnectionHealth.
                                    foreach ((var cid, var cMV) in fMV.ConnectionLookup)
                                    {
                                        cMV.MissedPings = eMV.MissedPings;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // ping arrived
                            eMV.MissedPings = 0;

                            // fiber/connection doesn't exist anymore
                            foreach ((var fid, var fMV) in eMV.FiberLookup)
                            {
                                // A fiber missing from a response that did include its entity is
                                // removed at once, with no grace rounds. Its connections are
                                // marked closed and detached from their pair connection.
                                if (fMV.Nonce != nonce)
                                {
                                    eMV.FiberLookup.Remove(fid);
                                    eMV.Fibers.Remove(fMV);
                                    fMV.Connections.ForEach(fc => fc.IsOpen = false);

                                    foreach ((var cid, var cMV) in fMV.ConnectionLookup)
                                    {
                                        // The pair key is rebuilt from the two entity ids, which
                                        // matches the entry made by GetOrCreateConnection
                                        // whichever order the ids come in.
                                        _ConnectionLookup.TryGetOrDefault(new(cMV.Me.EntityId, cMV.RemoteEntityId), null)?.FiberConnections?.Remove(cMV);
                                    }

                                    continue;
                                }

                                foreach ((var cid, var cMV) in fMV.ConnectionLookup)
                                {
                                    // The same rule applies one level down: an unreported
                                    // connection on a reported fiber is removed and closed, while
                                    // a reported one takes the entity's MissedPings, which is 0
                                    // here after the reset above.
                                    if (cMV.Nonce != nonce)
                                    {
                                        fMV.ConnectionLookup.Remove(cid);
                                        fMV.Connections.Remove(cMV);
                                        cMV.IsOpen = false;

                                        _ConnectionLookup.TryGetOrDefault(new(cMV.Me.EntityId, cMV.RemoteEntityId), null)?.FiberConnections?.Remove(cMV);
                                    }
                                    else
                                    {
                                        // update "MissedPings"
                                        cMV.MissedPings = eMV.MissedPings;
                                    }
                                }
                            }
                        }
                    }

                    // Compute entity connections
                    foreach ((var cid, var c) in this._ConnectionLookup)
                    {
                        // Remove if any of the related entities disposed
                        if (!_EntityLookup.ContainsKey(c.EntityA.EntityId) || !_EntityLookup.ContainsKey(c.EntityB.EntityId))
                        {
                            // Marking the removed pair and its fiber connections closed means
                            // anything still holding a reference to them shows them as down.
                            this._ConnectionLookup.Remove(cid);
                            this.Connections.Remove(c);

                            // Inform of no connection, even if cached to prevent UI from loading earlier data
                            c.IsOpen = false;
                            foreach (var fc in c.FiberConnections)
                            {
                                fc.IsOpen = false;
                            }

                            continue;
                        }

                        // Compute state
                        c.IsOpen = c.FiberConnections.Any(fc => fc.IsOpen);
                        // a_open means some open fiber connection points at EntityB, and b_open
                        // means one points at EntityA.
                        var a_open = c.FiberConnections
                            .Where(fc => fc.IsOpen)
                            .Any(fc => fc.RemoteEntity == c.EntityB);
                        var b_open = c.FiberConnections
                            .Where(fc => fc.IsOpen)
                            .Any(fc => fc.RemoteEntity == c.EntityA);

                        // Open both ways gives Both, and open only toward B gives End. Every other
                        // case, including nothing open at all, gives Start.
                        if (a_open && b_open) c.Direction = ArrowCapDirection.Both;
                        else if (a_open) c.Direction = ArrowCapDirection.End;
                        else c.Direction = ArrowCapDirection.Start;

                        // Compute Average RTT
                        c.RTT = (int)c.FiberConnections.Where(fc => fc.IsOpen).TryAverage(_c => _c.RTT, int.MaxValue);

                        // Get Element donwstream connectivity
                        var min_rtt = c.RTT;
                        // The RTT above averages only open fiber connections and passes
                        // int.MaxValue as the fallback. With nothing open, IsOpen is already
                        // false, so the health comes out Disconnected anyway. The missed-ping
                        // input is the worse of the two entities' counts.
                        var max_missedPings = Math.Max(c.EntityA.MissedPings, c.EntityB.MissedPings);

                        // Compute connection health
                        c.ConnectionHealth = computeConnectionHealth(c.IsOpen, min_rtt, max_missedPings);
                    }

                    // Filtering is re-run after the pass because fiber connections added this
                    // round can change a pair's client, P2P and cluster categories.
                    this.Connections.ReApplyFilter();
                }
            }
            catch (Exception ex)
            {
                // Any exception in the request or processing goes to DebugEx.Assert and is not
                // rethrown, so Reload completes normally and the outer finally clears the flags.
                DebugEx.Assert(ex, false);
            }
            finally
            {
                localCts?.Dispose();
                localCts = null;
            }
        }
        finally
        {
            _entitiesRefreshing = false;
            this.Refreshing = false;
        }
    }

    /// <summary>
    /// Checks run in priority order: closed, or an RTT of -1, gives Disconnected; then any missed
    /// pings; and only then the RTT bands.
    /// </summary>
    private static eConnectionHealth computeConnectionHealth(bool isOpen, int rtt, int missedPings)
    {
        // The RTT is put into 400-wide bands, for example 350 gives 0 (Good), 500 gives 1 (Medium)
        // and 900 gives 2 (Bad). Negative values other than -1 also give Good.
        int rtt_i = (int)(rtt / 400f);

        if (!isOpen || rtt == -1) return eConnectionHealth.Disconnected;

        // One, two or three missed pings map to their own states, and any count above three maps
        // to MissedPing_4. A count of 0 or less falls through to the RTT bands.
        if (missedPings == 1) return eConnectionHealth.MissedPing_1;
        if (missedPings == 2) return eConnectionHealth.MissedPing_2;
        if (missedPings == 3) return eConnectionHealth.MissedPing_3;
        if (missedPings > 3) return eConnectionHealth.MissedPing_4;

        if (rtt_i <= 0) return eConnectionHealth.GoodConnection;
        if (rtt_i == 1) return eConnectionHealth.MediumConnection;
        return eConnectionHealth.BadConnection;
    }

    /// <summary>
    /// Returns null if either entity is null. Otherwise it returns the existing pair for the two
    /// ids in either order, or creates one with the given entities as EntityA and EntityB.
    /// </summary>
    private ConnectionMV? GetOrCreateConnection(EntityMV? entityA, EntityMV? entityB)
    {
        if (entityA is null || entityB is null) return null;

        // Use unordered key (A-B = B-A)
        var key = new TupleStructUnorderer<string, string>(entityA.EntityId!, entityB.EntityId!);

        if (_ConnectionLookup.TryGetValue(key, out var existing)) return existing;

        // Create new combined connection
        var average = new ConnectionMV
        {
            EntityA = entityA,
            EntityB = entityB
        };

        // A new pair is added to both the lookup and the displayed list, so it shows up before its
        // state is computed later in the same Reload.
        _ConnectionLookup[key] = average;
        this.Connections.Add(average);

        return average;
    }

    /// <summary>
    /// Gives the end points of a line between two entities' slot centers. Each end is moved 50
    /// units toward the other. For example, centers (220,55) and (550,55) give (270,55) and
    /// (500,55).
    /// </summary>
    private static (Point, Point) computeVector(EntityMV? from, EntityMV? to)
    {
        var fromCenter = new Point(from.Slot.CanvasMiddleX, from.Slot.CanvasMiddleY);
        var toCenter = new Point(to.Slot.CanvasMiddleX, to.Slot.CanvasMiddleY);

        // Same entity: return the centers unchanged
        if (from == to) return (fromCenter, toCenter);

        // Direction vector from A to B
        var dirVec = Point.Subtract(toCenter, fromCenter);
        // Returning early when both ends are the same entity avoids normalizing a zero-length
        // vector.
        var direction = new Vector(dirVec.X, dirVec.Y).Normalize();

        // Shorten like helper lines vector
        var shortFrom = Point.Add(fromCenter, Vector.Multiply(direction, 50));
        var shortTo = Point.Subtract(toCenter, Vector.Multiply(direction, 50));

        return (shortFrom, shortTo);
    }

    #endregion Load Entities & Connectivity

    #region Events

    /// <summary>
    /// The click toggles selection: clicking the item that is already selected clears it, and
    /// clicking anything else selects that item instead. Entity and connection selection share one
    /// slot.
    /// </summary>
    public void btn_Entity_Click(EntityMV? ctx)
    {
        // The previous selection is read before it is cleared, so the comparison below can detect
        // a second click on the same item.
        var other = (object?)this.SelectedEntity ?? this.SelectedConnection;

        if (this.SelectedEntity is not null) this.SelectedEntity!.IsSelected = false;
        if (this.SelectedConnection is not null) this.SelectedConnection!.IsSelected = false;
        this.SelectedEntity = null;
        this.SelectedConnection = null;

        if (ctx != null && other != ctx)
        {
            this.SelectedEntity = ctx;
            ctx.IsSelected = true;
        }
    }

    /// <summary>
    /// Same toggle rule as btn_Entity_Click, but for connections.
    /// </summary>
    public void btn_Connection_Click(ConnectionMV? ctx)
    {
        var other = (object?)this.SelectedEntity ?? this.SelectedConnection;

        if (this.SelectedEntity is not null) this.SelectedEntity!.IsSelected = false;
        if (this.SelectedConnection is not null) this.SelectedConnection!.IsSelected = false;
        this.SelectedEntity = null;
        this.SelectedConnection = null;

        if (ctx != null && other != ctx)
        {
            this.SelectedConnection = ctx;
            ctx.IsSelected = true;
        }
    }

    #endregion Events

    #region Filters

    /// <summary>
    /// Apply filter for entity services
    /// </summary>
    /// <param name="services"></param>
    public void SetEntityFilter(bool services)
    {
        // Both lists are filtered again because the service toggle affects both the entity filter
        // and the connection filter.
        this.Filters_Entity_ShowServices = services;

        this.Connections.ReApplyFilter();
        this.Entities.ReApplyFilter();
    }

    /// <summary>
    /// Apply toggle filters
    /// </summary>
    /// <param name="showClient"></param>
    /// <param name="showP2P"></param>
    /// <param name="showCluster"></param>
    public void SetFilter(bool showClient, bool showP2P, bool showCluster)
    {
        // Entities are filtered again as well, even though the entity filter reads only the
        // service toggle.
        this.Filters_ShowClient = showClient;
        this.Filters_ShowP2P = showP2P;
        this.Filters_ShowCluster = showCluster;

        this.Connections.ReApplyFilter();
        this.Entities.ReApplyFilter();
    }

    #endregion Filters

    #region Placement

    /// <summary>
    /// Slot i sits at offsetX + i*incX and offsetY + i*incY. With toogleX set, the X step is
    /// negated for even i, for example i=2 gives offsetX - 2*incX. Every existing slot in the array
    /// is replaced.
    /// </summary>
    internal static void InitializeSlots(Slot[] slot, double incX, double incY, double offsetX, double offsetY, bool toogleX = false)
    {
        int nc = slot.Length;
        for (int i = 0; i < nc; i++)
        {
            slot[i] = new Slot
            {
                CanvasLeft = offsetX + (i * incX) * (toogleX ? i % 2 == 0 ? -1 : 1 : 1),
                CanvasTop = offsetY + (i * incY)
            };
        }
    }

    /// <summary>
    /// Takes the first free slot. When all 1000 are taken it falls back to slots[0], so several
    /// entities then share that slot.
    /// </summary>
    private Slot AllocateSlot(Slot[] slots)
    {
        var ret = slots.FirstOrDefault(s => !s.IsOccupied, slots[0])!;
        ret.IsOccupied = true;

        // The canvas grows to 200 below the slot's middle. For example, prism slot 2 has top 550
        // and middle 605, which raises the height from 500 to 805.
        this.CanvasHeight = Math.Max(this.CanvasHeight, (int)ret.CanvasMiddleY + 200);

        return ret;
    }

    #endregion Placement

    /// <summary>
    /// Per-entity model. Its Nonce is the last reload round that reported it, and MissedPings
    /// counts the rounds that did not.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EntityMV
    {
        public string? EntityId { get; set; }
        public string? EntityType { get; set; }
        /// <summary>
        /// Reload keeps Fibers and FiberLookup (keyed by ClientId) in step, adding and removing
        /// entries in both together.
        /// </summary>
        public List<FiberMV> Fibers { get; } = [];
        public readonly DictionaryTS<string, FiberMV> FiberLookup = [];
        public int Nonce;
        public bool IsSelected { get; set; }
        public Slot? Slot { get; set; }
        public bool IsService { get; set; }
        public int MissedPings { get; set; }
        public bool HasMissedPings => this.MissedPings > 0;
        /// <summary>
        /// Flattens all fibers' connections on every read, so it reflects changes without caching.
        /// </summary>
        public IEnumerable<FiberMV.FiberConnectionMV> Connections => Fibers.SelectMany(f => f.Connections);

        public override string ToString() => $"Entity: {this.EntityId}";

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class FiberMV
        {
            public string? ClientId { get; set; }
            public string? QuantumSpace { get; set; }
            public string? Service { get; set; }
            public List<FiberConnectionMV> Connections { get; } = [];
            /// <summary>
            /// Keyed by remote entity id, so a fiber holds at most one connection per remote
            /// entity, mirrored in Connections.
            /// </summary>
            public readonly DictionaryTS<string, FiberConnectionMV> ConnectionLookup = [];
            public int Nonce;

            public override string ToString() => $"Fiber: {this.ClientId}";

            [EditorBrowsable(EditorBrowsableState.Never)]
            public sealed class FiberConnectionMV
            {
                /// <summary>
                /// Fiber that owns this connection; ClientId, QuantumSpace and Service are read
                /// through it.
                /// </summary>
                public FiberMV? Owner;
                public string? ClientId => Owner?.ClientId;
                public string? QuantumSpace => Owner?.QuantumSpace;
                public string? Service => Owner?.Service;

                public EntityMV? Me { get; set; }
                public bool IsP2P { get; set; }

                public string? RemoteEndpoint { get; set; }
                public EntityMV? RemoteEntity { get; set; }
                public string? RemoteEntityId { get; set; }
                public string? RemoteEntityType { get; set; }

                public bool IsOpen { get; set; }
                public int RTT { get; set; }

                public string RTTStr => $"{this.RTT} ms";
                public int Nonce;
                public int MissedPings { get; set; }
                public bool HasMissedPings => this.MissedPings > 0;

                /// <summary>
                /// Each coordinate property recomputes the whole vector from Me to RemoteEntity, so
                /// positions follow the slots live.
                /// </summary>
                public double FromCanvasX => computeVector(this.Me, this.RemoteEntity).Item1.X;
                public double ToCanvasX => computeVector(this.Me, this.RemoteEntity).Item2.X;
                public double FromCanvasY => computeVector(this.Me, this.RemoteEntity).Item1.Y;
                public double ToCanvasY => computeVector(this.Me, this.RemoteEntity).Item2.Y;

                /// <summary>
                /// Computed on every read from this connection's own state, unlike ConnectionMV,
                /// whose health is stored during Reload.
                /// </summary>
                public eConnectionHealth ConnectionHealth => computeConnectionHealth(this.IsOpen, this.RTT, this.MissedPings);

                public override string ToString() => $"FiberConnectio: {this.Me?.EntityId} -> {this.RemoteEntity!.EntityId}";
            }
        }
    }

    /// <summary>
    /// States returned by computeConnectionHealth, from closed through missed-ping counts to the
    /// three RTT bands.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum eConnectionHealth
    {
        Disconnected = 0,
        MissedPing_1,
        MissedPing_2,
        MissedPing_3,
        MissedPing_4,
        BadConnection,
        MediumConnection,
        GoodConnection
    }

    /// <summary>
    /// Pair-level connection drawn on the map, combining the fiber connections in both directions
    /// between EntityA and EntityB.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ConnectionMV
    {
        public EntityMV? EntityA { get; set; }
        public EntityMV? EntityB { get; set; }
        public ArrowCapDirection Direction { get; set; }
        /// <summary>
        /// Contains fiber connections from both sides. Reload removes those that disappear and uses
        /// the open ones for IsOpen, Direction and RTT.
        /// </summary>
        public List<EntityMV.FiberMV.FiberConnectionMV> FiberConnections { get; } = [];
        public int RTT { get; set; }

        public string RTTStr => $"{this.RTT} ms";
        public bool IsOpen { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>
        /// Set only by Reload, from IsOpen, the averaged RTT and the higher missed-ping count of
        /// the two entities.
        /// </summary>
        public eConnectionHealth ConnectionHealth { get; set; }

        public double FromCanvasX => computeVector(this.EntityA, this.EntityB).Item1.X;
        public double ToCanvasX => computeVector(this.EntityA, this.EntityB).Item2.X;
        public double FromCanvasY => computeVector(this.EntityA, this.EntityB).Item1.Y;
        public double ToCanvasY => computeVector(this.EntityA, this.EntityB).Item2.Y;

        public override string ToString() => $"Connection: {this.EntityA?.EntityId} - {this.EntityB.EntityId}";
    }

    /// <summary>
    /// One placement position on the canvas, taken from a per-type pool and marked occupied while
    /// an entity uses it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Slot
    {
        public double CanvasTop { get; set; }
        public double CanvasLeft { get; set; }
        /// <summary>
        /// Middle point used by computeVector for line ends and by AllocateSlot for the canvas
        /// height.
        /// </summary>
        public double CanvasMiddleY => this.CanvasTop + 55f;
        public double CanvasMiddleX => this.CanvasLeft + 55f;
        public bool IsOccupied { get; set; }
    }
}
