/*
 * Loads one state machine over the channel, keeps a copy of its header fields and its state
 * records, and offers confirmed cancel and delete actions on it. After construction the caller
 * sets FSMId and calls Load, which runs UpdateAsync. UpdateAsync overwrites every header property,
 * rebuilds the state-name map and the ordered state list, and recomputes the failure flag. Cancel
 * and delete send the BucketId and FSMId held from the last update, so an update should come
 * first. Each StateVM wraps one returned state record and shows its payloads as UTF-8 text or as
 * JSON converted from MessagePack.
 */
using System.ComponentModel;
using System.Text;
using CancelFSM = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.CancelFSM;
using DeleteFSM = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM;
using GetFSM = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.GetFSM;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.AppStateMachines;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AppStateMachineInspectorViewModel: ViewModelBase
{
    private const string msgBoxTitle = "App State Machines";

    public long QuantumSpaceId { get; set; }
    public Guid FSMId { get; set; }
    public long BucketId { get; set; }
    public GlowAppScope Scope { get; set; }
    public AppStateMachineFlags Flags { get; set; }
    public AppStateMachineStates State { get; set; }
    public bool HasFailedState { get; set; }
    public string Description { get; set; }
    public int MaxTransitionCount { get; set; }
    public string RayId { get; set; }
    public string ParentRayId { get; set; }
    public string AssignedToEntity { get; set; }
    public DateTime? AssignmentTimeoutAt { get; set; }
    public Dictionary<string, string> Tags { get; set; }
    public DateTime AddedAt { get; set; }
    public DateTime EditAt { get; set; }
    public long DeploymentId { get; set; }

    /// <summary>
    /// Load sets this to false before fetching and to true only after UpdateAsync returns, so it
    /// stays false if the fetch throws.
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    /// Maps user state ids to names, filled on each update and read by GetStateName.
    /// </summary>
    public Dictionary<int, string> Id2StateName { get; } = new();
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StateVM
    {
        public GetFSM.Response.StateInfo Model { get; set; }
        
        public long Id => Model.Id;
        public int UserStateId => Model.UserStateId;
        public AppStateMachineStateStates State => Model.State;
        public string ParentRayId => Model.ParentRayId;
        public long AddedAtTicks => Model.AddedAtTicks;
        public long CompletedAtTicks => Model.CompletedAtTicks;
        public int ExecutionTimeMS => Model.ExecutionTimeMS;
        public int StatusPercentage => Model.StatusPercentage;
        public string StatusMessage => Model.StatusMessage;
        public int Failures => Model.Failures;
        public string FailureMessage => Model.FailureMessage;
        public string FailureException => Model.FailureException;
        public int MaxRetries => Model.MaxRetries;
        public byte[] RequestData => Model.RequestData;
        public byte[] ResultData => Model.ResultData;
        public AppDataSerializer Serializer => Model.Serializer;

        /// <summary>
        /// A null payload counts as length 0.
        /// </summary>
        public long RequestDataLength => RequestData?.Length ?? 0;
        /// <summary>
        /// The height is 100px when the request payload has bytes and 30px otherwise; a null or a
        /// 0-byte payload both give 30px.
        /// </summary>
        public string jsonEditorHeightRequest => RequestDataLength > 0 ? "100px" : "30px";

        public long ResultDataLength => ResultData?.Length ?? 0;
        public string jsonEditorHeightResults => ResultDataLength > 0 ? "100px" : "30px";

        /// <summary>
        /// Decodes the raw bytes as UTF-8 text; a null payload gives null here, while the
        /// MessagePack converter below gives an empty string.
        /// </summary>
        public string RequestData_String
        {
            get
            {
                if (RequestData != null)
                    return Encoding.UTF8.GetString(RequestData);
                
                return null;
            }
            set
            {
                Model.RequestData = value == null ? null : Encoding.UTF8.GetBytes(value);
            }
        }

        public string ResultData_String
        {
            get
            {
                if (ResultData != null)
                    return Encoding.UTF8.GetString(ResultData);
                
                return null;
            }
            set
            {
                Model.ResultData = value == null ? null : Encoding.UTF8.GetBytes(value);
            }
        }
        
        /// <summary>
        /// Reads the request bytes as MessagePack and renders them as JSON, with an empty string
        /// when there is no payload; setting JSON encodes it back to MessagePack, and setting null
        /// clears the payload.
        /// </summary>
        public string Converter_RequestData_Buffer_MessagePack_To_Json
        {
            get
            {
                if (Model.RequestData == null)
                    return string.Empty;

                return Model.RequestData.FromMsgPackToJson(false);
            }
            set => Model.RequestData = value == null ? null : value.ToMsgPackFromJson();
        }

        /// <summary>
        /// Same conversion as the request converter, applied to the result payload.
        /// </summary>
        public string Converter_ResultData_Buffer_MessagePack_To_Json
        {
            get
            {
                if (Model.ResultData == null)
                    return string.Empty;

                return Model.ResultData.FromMsgPackToJson(false);
            }
            set => Model.ResultData = value == null ? null : value.ToMsgPackFromJson();
        }
    }
    public List<StateVM> States { get; } = new();

    public AppStateMachineInspectorViewModel(
        IBusyPage BusyPage, 
        IChannel Channel,
        long QuantumSpaceId) : base(BusyPage, Channel)
    {
        this.QuantumSpaceId = QuantumSpaceId;
    }

    /// <summary>
    /// Always asks for the state payloads by passing true.
    /// </summary>
    public async Task Load()
    {
        IsValid = false;
        await UpdateAsync(true);
        IsValid = true;
    }

    /// <summary>
    /// UpdateAsync function
    /// </summary>
    public async Task UpdateAsync(bool fetchData = true)
    {
        // fetchData is sent as IncludeData, and the machine is looked up by the FSMId set before
        // the call.
        var Response = await Channel.SendRequestAsync<GetFSM.Response>(new GetFSM.Request
        {
            JobId = FSMId,
            IncludeData = fetchData
        });
        // A null or unsuccessful response throws before any property is assigned, so the values
        // from the previous update stay in place.
        if (Response is not { IsSuccess: true })
            throw new Exception("Could not get fsm" + Environment.NewLine + Response?.Message?.WrapWithParenthesis());

        BucketId = Response.BucketId;
        Scope = Response.Scope;
        State = Response.State;
        Flags = Response.Flags;
        Description = Response.Description;
        MaxTransitionCount = Response.MaxTransitionCount;
        DeploymentId = Response.DeploymentId;
        RayId = Response.RayId;
        ParentRayId = Response.ParentRayId;
        Tags = Response.Tags;
        AssignedToEntity = Response.AssignedToEntity;
        AssignmentTimeoutAt = Response.AssignmentTimeoutAt;
        AddedAt = Response.AddedAt;
        EditAt = Response.EditAt;
        
        // The map is cleared first so names from an earlier load do not remain next to the new
        // ones.
        Id2StateName.Clear();
        Id2StateName.AddFromSource(Response.UserStates);
        
        // The list is rebuilt in ascending AddedAtTicks order; for ticks 300, 100 and 200 it
        // becomes 100, 200, 300. A null States collection leaves the list empty.
        States.Clear();
        if (Response?.States != null)
            foreach (var s in Response.States.OrderBy(x => x.AddedAtTicks))
            {
                var item = new StateVM
                {
                    Model = s
                };
                States.Add (item);
            }

        // True when any record is Failed or FailedCompensated; an empty list gives false.
        HasFailedState =
            States.Any(s => s.State == AppStateMachineStateStates.Failed ||
                            s.State == AppStateMachineStateStates.FailedCompensated);
    }

    /// <summary>
    /// StartOperation runs before the try, and EndOperation runs in the finally on every path,
    /// including the early return when the user declines.
    /// </summary>
    public async Task btn_Cancel_Click()
    {
        await StartOperation();

        // The token source is handed to BusyCancellationTokenSource so the busy display can cancel
        // the request; the using disposes it when the method ends.
        using var cts = BusyCancellationTokenSource = new CancellationTokenSource();
        try
        {
            try
            {
                if (!await ShowOperationOkCancel(
                        "Are you sure you want to cancel job?",
                        operationIcon: Welbelio.OperationIcons.Question,
                        CancelButton: "Cancel",
                        OKButton: "Yes"))
                    return;

                BusyOperationIcon = OperationIcons.Delete;
                BusyStatusMsg = "Canceling...";
                
                // BucketId comes from the last UpdateAsync and is 0 if no update has run.
                var Request = new CancelFSM.Request
                {
                    BucketId = BucketId,
                    FSMId = FSMId
                };
                var Response = await Channel.SendRequestAsync<CancelFSM.Response>(
                    Request,
                    cancellationToken: cts.Token);

                // A null or unsuccessful response throws and lands in the general catch, which
                // shows the error.
                if (Response is not { IsSuccess: true })
                    throw new Exception("Could not cancel job" + Environment.NewLine + Response?.Message?.WrapWithParenthesis());
				
                await ShowOperationSuccess("job canceled successfully");
            }
            catch (OperationCanceledException ex)
            {
                // This catch must stay ahead of the general Exception catch, because the more
                // specific type has to be matched first to show a cancellation instead of an
                // error.
                await ShowOperationCancelled(ex);
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
            }
        }
        finally
        {
            await EndOperation();
        }
    }
    
    /// <summary>
    /// Follows the same start, confirm, send and end sequence as cancel, but sends a DeleteFSM
    /// request; the held state is not refreshed afterwards.
    /// </summary>
    public async Task btn_Delete_Click()
    {
        await StartOperation();

        using var cts = BusyCancellationTokenSource = new CancellationTokenSource();
        try
        {
            try
            {
                if (!await ShowOperationOkCancel(
                        "Are you sure you want to delete job?",
                        operationIcon: Welbelio.OperationIcons.Question,
                        CancelButton: "Cancel",
                        OKButton: "Yes"))
                    return;

                BusyOperationIcon = OperationIcons.Delete;
                BusyStatusMsg = "Deleting...";
                
                var Request = new DeleteFSM.Request
                {
                    BucketId = BucketId,
                    FSMId = FSMId
                };
                var Response = await Channel.SendRequestAsync<DeleteFSM.Response>(
                    Request,
                    cancellationToken: cts.Token);

                if (Response is not { IsSuccess: true })
                    throw new Exception("Could not delete job" + Environment.NewLine + Response?.Message?.WrapWithParenthesis());
				
                await ShowOperationSuccess("job deleted successfully");
            }
            catch (OperationCanceledException ex)
            {
                await ShowOperationCancelled(ex);
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex);
            }
        }
        finally
        {
            await EndOperation();
        }
    }

    public string GetStateName(int id)
    {
        // Ids missing from the map give a placeholder; for example, id 7 gives "[Unknown:7]".
        return Id2StateName.TryGetOrDefault(id, $"[Unknown:{id}]");
    }
}
