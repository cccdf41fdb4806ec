/*
 * Loads one remote entity for a dashboard viewer, keeps a log buffer for each of its services and
 * follows live log lines. LoadAsync runs as one busy operation: it awaits the entity descriptor
 * from RefreshEntityInformation, starts the subclass refreshGroups task, opens a Portal tunnel and
 * connects a TunnelConnection over it. It then fetches the entity's services with GetInfo and
 * rebuilds Services, ServicesWithoutSystem and the name lookup, awaiting the group task last.
 * After connecting, OnMessageReceived appends pushed NewLogMsg lines to the matching service
 * buffer and passes them to AddLogLines when that service is the selected logging service. Dispose
 * detaches and disposes the tunnel connection.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Common;
using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.TunnelChannel;
using GetInfo = Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo;
using OpenEntityTunnel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenEntityTunnel;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class EntityViewerViewModelBase : ViewModelBase, IDisposable 
{
    /// <summary>
    /// Capacity of each ServiceMV log buffer.
    /// </summary>
    public const int MAX_LOG_LINES = 5000;
    /// <summary>
    /// Receives only live lines from NewLogMsg for the selected logging service; the backlog that
    /// GetInfo returns is stored in the buffers but never sent here.
    /// </summary>
    private readonly Func<List<string>, Task> AddLogLines;

    public EntityViewerViewModelBase(IBusyPage BusyPage, IChannel Channel, string EntityId, long QuantumSpaceId, Func<List<string>, Task> AddLogLines) : base(BusyPage, Channel) 
    {
        this.EntityId = EntityId;
        this.QuantumSpaceId = QuantumSpaceId;
        this.AddLogLines = AddLogLines;
    }

    /// <summary>
    /// A field rather than a property, so that Dispose can take it atomically by ref with
    /// Interlocked.Exchange.
    /// </summary>
    public TunnelConnection? TunnelConnection;

    public abstract string EntityType { get; }

    public string EntityId { get; init; }

    public long QuantumSpaceId { get; init; }

    public bool IsTunnelConnected { get; set; } = false;
    public string? EntityName { get; set; }
    public bool IsOnline { get; set; }
    public long DeploymentId { get; set; }
    public bool IsSuspended { get; set; }

    public List<ServiceMV> Services { get; } = [];
    /// <summary>
    /// Finds a service by name with case ignored, for OnMessageReceived; it holds the same
    /// ServiceMV instances as Services.
    /// </summary>
    private readonly DictionaryTS<string, ServiceMV> ServicesLookup = new(StringComparer.OrdinalIgnoreCase);
    public List<ServiceMV> ServicesWithoutSystem { get; } = [];
    public bool txtLogResetting { get; set; } = false;
    public ServiceMV? SelectedLoggingServiceModel { get; set; } = null!;

    public ServiceMV? SelectedServiceModel { get; set; } = null!;


    public async Task LoadAsync()
    {
        await StartOperation("CONNECTING...", "Opening tunnel to entity...");
        using CancellationTokenSource CTS = (BusyCancellationTokenSource = new());
        try
        {
            // Awaited before the tunnel is opened, so a failed lookup throws, skips the whole
            // tunnel setup and is reported by the catch below.
            await RefreshEntityInformation();
            // Started without an await so that group loading overlaps the tunnel setup; it is
            // awaited at the end even when the tunnel could not be opened.
            var t_refreshGroups = refreshGroups();
            OpenEntityTunnel.Request OpenTunnel_RequestMsg = new()
            {
                EntityType = EntityType,
                EntityId = EntityId,
                TunnelType = OpenEntityTunnel.Request.TunnelTypes.Portal,
            };
            var ErrorMessage = new AsyncRef<string?>();
            TunnelChannel? tunnel = await Channel.CreateNewChannelAsync<TunnelChannel>(OpenTunnel_RequestMsg, TimespanEx.FromSeconds(15), ErrorMessage: ErrorMessage);

            if (tunnel is null)
            {
                // Reports the error without throwing, so control still falls through to await the
                // group task.
                await ShowOperationError(ErrorMessage.Value ?? "Could not open tunnel to entity");
            }
            else
            {
                Protocol RPCProto = new(BlazeProtocol.Name, BlazeProtocol.Version, BlazeProtocol.Types);
                // Stored in the field before Connect, so a Dispose during connection setup can
                // still tear the connection down.
                TunnelConnection TC = TunnelConnection = new(false, tunnel, RPCProto, null);

                // The handlers are set before Connect, so they are in place before the connection
                // starts running.
                TC.MainChannel.OnMessageReceived = OnMessageReceived;
                TC.MainChannel.OnRequestReceived = OnRequestReceived;
                BusyStatusMsg = $"Connecting to entity...";
                if (!await TC.Connect(TimespanEx.FromSeconds(30)))
                {
                    await ShowOperationError("Could not connect to entity");
                }
                else
                {
                    IsTunnelConnected = true;
                    await Task.Delay(100);
                    BusyStatusMsg = $"Fetching entity information...";
                    GetInfo.Response? GetInfoRsp = null;
                    // Makes up to three GetInfo attempts and stops at the first success. For
                    // example, if the first two attempts fail, the status shows "(attempt 1)" and
                    // then "(attempt 2)", and the third attempt breaks out of the loop.
                    for (int i = 0; i < 3; i++)
                    {
                        if (TC.IsDisposed)
                            throw new Exception("Tunnel Channel is disposed");
                        GetInfo.Request GetInfoRq = new();
                        // Sent 128 above normal priority.
                        var t_GetInfo = TC.MainChannel.SendRequestAsync<GetInfo.Response>(GetInfoRq, MessagePriority.NormalPriority + 128);
                        GetInfoRsp = await t_GetInfo;
                        if (GetInfoRsp is not null && GetInfoRsp.IsSuccess)
                            break;
                        BusyStatusMsg = $"Fetching entity information... (attempt {i + 1})";
                    }

                    // Selections and lists are cleared before the response is checked, so a failed
                    // GetInfo leaves them empty rather than stale.
                    SelectedServiceModel = null;
                    SelectedLoggingServiceModel = null;
                    ServicesLookup.Clear();
                    Services.Clear();
                    ServicesWithoutSystem.Clear();

                    if (GetInfoRsp is null || !GetInfoRsp.IsSuccess)
                        throw new Exception("Could not get entity info (" + (GetInfoRsp is null ? "no response" : "failed") + ")");

                    if(GetInfoRsp.Services is not null )
                        foreach (GetInfo.Response.ServiceInfo ServInfo in GetInfoRsp.Services)
                        {
                            ServiceMV SI = new ServiceMV
                            {
                                Name = ServInfo.ServiceName,
                            };
                            // Each line is pushed to the front, so the last line of the backlog
                            // ends up at the front of the buffer; null entries are skipped.
                            if (ServInfo.Log is not null)
                                foreach (string log in ServInfo.Log)
                                    if (log != null)
                                        SI.Log.PushFront(log);

                            ServicesLookup.Add(ServInfo.ServiceName, SI);
                            Services.Add(SI);

                            // The "** SYSTEM **" entry, matched with case ignored, stays in
                            // Services but is left out of ServicesWithoutSystem.
                            if (!string.Equals(ServInfo.ServiceName, "** SYSTEM **", StringComparison.OrdinalIgnoreCase))
                                ServicesWithoutSystem.Add(SI);
                        }

                    // The logging view starts on the first service, system entry included, and the
                    // service view starts on the first non-system service; either is null if there
                    // is no such service.
                    SelectedLoggingServiceModel = Services.FirstOrDefault();
                    SelectedServiceModel = ServicesWithoutSystem.FirstOrDefault();
                }
            }

            BusyStatusMsg = $"Refreshing groups... ";
            await t_refreshGroups;
        }
        catch (OperationCanceledException ex)
        {
            await ShowOperationCancelled(ex.Message);
        }
        catch (Exception E)
        {
            await ShowOperationError(E.Message);
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Hook for loading the entity's groups; by default there are none. Any exception it throws
    /// surfaces when LoadAsync awaits it and is shown as the operation error.
    /// </summary>
    protected virtual Task refreshGroups()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Requests only this entity in this quantum space, with Flags and MetricsLogCount set to zero.
    /// It throws on no response, a failure, a null entity list or an empty one, and otherwise takes
    /// the first descriptor.
    /// </summary>
    public async Task RefreshEntityInformation()
    {
        var RefreshEntityInfo_RequestMsg = new GetEntities.Request
        {
            EntityIds = [EntityId],
            Flags = 0,
            QuantumSpace = QuantumSpaceId,
            MetricsLogCount = 0,
        };
        var RefreshEntityInfo_ResponseMsg = await Channel.SendSystemRequestAsync<GetEntities.Response>(RefreshEntityInfo_RequestMsg);
        if (RefreshEntityInfo_ResponseMsg is null || !RefreshEntityInfo_ResponseMsg.IsSuccess || RefreshEntityInfo_ResponseMsg.Entities is null)
            throw new Exception("Could not get entity information");
        var entity = RefreshEntityInfo_ResponseMsg.Entities.FirstOrDefault();
        if (entity is null)
            throw new Exception("Could not get entity information (null info)");
        EntityName = entity.Name;
        // IsOnline and IsSuspended come from separate bits of the same flags value.
        IsOnline = entity.Flags.HasFlag(GetEntities.EntityDescriptor.eFlags.IsOnline);
        DeploymentId = entity.DeploymentId;
        IsSuspended = entity.Flags.HasFlag(GetEntities.EntityDescriptor.eFlags.IsSuspended);
    }

    /// <summary>
    /// Handles only NewLogMsg; other messages are ignored, and so is a message with no lines.
    /// </summary>
    public async ValueTask OnMessageReceived(IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        if (Message is NewLogMsg NewLog)
        {
            if (NewLog.Lines is null || NewLog.Lines.Count == 0)
                return;

            // A null service name is looked up as "", and when no service matches, the lines are
            // not stored.
            var SI = ServicesLookup.TryGetOrDefault(NewLog.Service ?? "", null);
            if (SI is not null)
            {
                foreach (var newline in NewLog.Lines)
                    if (newline != null)
                        SI.Log.PushFront(newline);
            }

            // Forwards the message's whole line list, null entries included, unlike the buffer,
            // which skips them.
            if (SI == SelectedLoggingServiceModel)
                await AddLogLines(NewLog.Lines);
        }
    }
    /// <summary>
    /// Answers every incoming request with null.
    /// </summary>
    public async ValueTask<object?> OnRequestReceived(IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
    {
        return null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceMV
    {
        public string? Name { get; set; }
        public CircularBufferTS<string> Log { get; } = new(MAX_LOG_LINES);
    }

    public bool IsDisposed { get; private set; } = false;
    /// <summary>
    /// The lock lets only the first call go on, and Interlocked.Exchange clears the field, so the
    /// connection is disposed at most once; exceptions from its disposal are swallowed.
    /// </summary>
    public void Dispose()
    {
        lock (this)
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
        }
        GC.SuppressFinalize(this);
        try
        {
            Interlocked.Exchange(ref TunnelConnection, null)?.Dispose();
        }
        catch { }
    }
    /// <summary>
    /// Disposes the tunnel connection when the view model is finalized without an explicit Dispose,
    /// swallowing any exception.
    /// </summary>
    ~EntityViewerViewModelBase()
    {
        try
        {
            Dispose();
        }
        catch { }
    }
}
