/*
 * Holds and edits one app job's details for an inspector view, keyed by JobId, and talks to the
 * server only through Channel requests. Load or UpdateAsync sends a GetJob request and copies the
 * response into the properties, and QueueId is filled from that response. The request and result
 * buffers are kept as raw bytes and shown through UTF-8 text and msgpack-to-JSON converter
 * properties. Cancel, delete and re-run each ask the user to confirm, wrap the request in
 * StartOperation/EndOperation busy handling, and send QueueId and JobId. SaveChanges sends the
 * editable settings and request data back in an AddEditJob request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using SPC = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs;
using System.Text.Json;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.AppJobs;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class AppJobInspectorViewModel : ViewModelBase
{
    #region Variables

    //--- Private const ---
    private const string msgBoxTitle = "AppJobs";

    #endregion

    #region Properties

    // --- Job Identity ---
    public long QuantumSpaceId { get; set; }
    /// <summary>
    /// JobId is the only key sent by UpdateAsync, so it must be set before Load or UpdateAsync is
    /// called.
    /// </summary>
    public Guid JobId { get; set; }
    /// <summary>
    /// The constructor does not take QueueId. UpdateAsync copies it from the response, and the
    /// cancel, delete, re-run and save requests send it, so they depend on a prior fetch or on the
    /// caller setting it.
    /// </summary>
    public long QueueId { get; set; }

    // --- Job Configuration ---
    public GlowAppScope Scope { get; set; }
    public AppJobDesc.eFlags Flags { get; set; }
    public AppJobTypes JobType { get; set; }
    public AppDataSerializer Serializer { get; set; }
    public AppJobStates State { get; set; }
    public string? Description { get; set; }
    public int ExecutionTimeMS { get; set; }
    public string? CronExpression { get; set; }

    // --- Progress & Status ---
    public int StatusPercentage { get; set; }
    public string? StatusMessage { get; set; }
    public int Failures { get; set; }
    public string? FailureMessage { get; set; }
    public string? FailureException { get; set; }

    // --- Tracing ---
    public string? RayId { get; set; }
    public string? ParentRayId { get; set; }

    // --- Retry Configuration ---
    public int MaxRetries { get; set; }
    public int RunCount { get; set; }

    // --- Assignment & Concurrency ---
    public string? AssignedToEntity { get; set; }
    public DateTime? AssignmentTimeoutAt { get; set; }

    // --- Data (raw msgpack bytes) ---
    public byte[]? RequestData { get; set; }
    public byte[]? ResultData { get; set; }

    // --- Tags ---
    public Dictionary<string, string>? Tags { get; set; }

    // --- Timestamps ---
    public DateTime AddedAt { get; set; }
    public DateTime? CompletedAt { get; set; }
    public DateTime EditAt { get; set; }

    // --- Deployment ---
    public long DeploymentId { get; set; }

    // --- Converters ---

    /// <summary>
    /// Raw string conversion of RequestData for simple text display.
    /// </summary>
    public string? RequestData_String
    {
        // This decodes the bytes directly as UTF-8 with no msgpack decoding, so binary msgpack
        // content shows replacement characters. Setting it stores the UTF-8 bytes of the text, not
        // msgpack.
        get => RequestData is not null ? Encoding.UTF8.GetString(RequestData) : null;
        set => RequestData = value is not null ? Encoding.UTF8.GetBytes(value) : null;
    }

    /// <summary>
    /// Raw string conversion of ResultData for simple text display.
    /// </summary>
    public string? ResultData_String
    {
        get => ResultData is not null ? Encoding.UTF8.GetString(ResultData) : null;
        set => ResultData = value is not null ? Encoding.UTF8.GetBytes(value) : null;
    }

    /// <summary>
    /// Converts RequestData (msgpack bytes) to JSON string for JSON editor display.
    /// </summary>
    public string? Converter_RequestData_Buffer_MessagePack_To_Json
    {
        get
        {
            if (RequestData is not null)
            {
                // This turns the msgpack buffer into JSON text for the JSON editor.
                return RequestData.FromMsgPackToJson();
            }
            // When there is no buffer, this returns an empty string rather than null, unlike
            // RequestData_String, so the editor always receives a string.
            return string.Empty;
        }
        set
        {
            // Assigning null clears the buffer. Any other text is parsed as JSON and re-encoded to
            // msgpack, so edits made in the JSON editor are stored in the same format the server
            // returned.
            RequestData = value is not null ? value.ToMsgPackFromJson() : null;
        }
    }

    /// <summary>
    /// Converts ResultData (msgpack bytes) to JSON string for JSON editor display.
    /// </summary>
    public string? Converter_ResultData_Buffer_MessagePack_To_Json
    {
        get
        {
            if (ResultData is not null)
            {
                return ResultData.FromMsgPackToJson();
            }
            // An empty string stands for a missing result buffer, the same as for the request
            // buffer.
            return string.Empty;
        }
        set
        {
            // Writing here replaces ResultData locally only. SaveChanges does not send ResultData.
            ResultData = value is not null ? value.ToMsgPackFromJson() : null;
        }
    }

    /// <summary>
    /// Load clears this before the fetch and sets it only after UpdateAsync returns. If the fetch
    /// throws, it stays false.
    /// </summary>
    public bool IsValid { get; set; }

    #endregion

    #region Constructors

    /***************************************************************************/
    public AppJobInspectorViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId) :
        base(BusyPage, Channel)
    {
        this.QuantumSpaceId = QuantumSpaceId;
    }

    #endregion

    /***************************************************************************/
    public async Task Load()
    {
        // The view can read IsValid being false while the fetch is in progress.
        IsValid = false;
        await UpdateAsync();
        IsValid = true;
    }

    /// <summary>
    /// Fetches the full job details including buffers from the server.
    /// </summary>
    public async Task UpdateAsync(bool fetchData = true)
    {
        try
        {
            // When fetchData is false, the server is asked to leave out the buffers, and the
            // buffers already held here are kept (see the Buffers step below). A status-only
            // refresh therefore keeps unsaved request edits.
            var req = new SPC.GetJob.Request()
            {
                JobId = this.JobId,
                IncludeData = fetchData
            };

            var res = await this.Channel.SendRequestAsync<SPC.GetJob.Response>(req);
            // A null response or a failed one throws before any property is assigned, so the view
            // model keeps its previous values. The server message, if any, is appended in
            // parentheses. The outer catch rethrows, so the caller must handle the error.
            if (res is null || res.IsSuccess == false)
            {
                throw new Exception("Could not get job" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
            }

            // --- Identity ---
            this.QueueId = res.QueueId;

            // --- Configuration ---
            this.Scope = res.Scope;
            this.State = res.State;
            this.Flags = res.Flags;
            this.Description = res.Description;
            this.JobType = res.JobType;
            this.CronExpression = res.CronExpression;
            this.Serializer = res.Serializer;
            this.DeploymentId = res.DeploymentId;

            // --- Retry ---
            this.MaxRetries = res.MaxRetries;
            this.RunCount = res.RunCount;
            this.ExecutionTimeMS = res.ExecutionTimeMS;

            // --- Status & Progress ---
            this.StatusPercentage = res.State == AppJobStates.Queued ? 0 : (res.State == AppJobStates.Processing ? res.StatusPercentage.Clamp(0, 100) : 100);
            this.StatusMessage = res.StatusMessage;
            this.Failures = res.Failures;
            this.FailureMessage = res.FailureMessage;
            this.FailureException = res.FailureException;

            // --- Tracing ---
            this.RayId = res.RayId;
            this.ParentRayId = res.ParentRayId;

            // --- Tags ---
            this.Tags = res.Tags;

            // --- Assignment ---
            this.AssignedToEntity = res.AssignedToEntity;
            this.AssignmentTimeoutAt = res.AssignmentTimeoutAt;

            // --- Buffers ---
            if (fetchData)
            {
                // The buffers are replaced only when they were requested. This keeps null server
                // fields from wiping local data during a status-only refresh.
                this.RequestData = res.RequestData;
                this.ResultData = res.ResultData;
            }

            // --- Timestamps ---
            this.AddedAt = res.AddedAt;
            this.CompletedAt = res.CompletedAt;
            this.EditAt = res.EditAt;
        }
        catch { throw; }
    }

    /***************************************************************************/
    public async Task btn_Cancel_Click()
    {
        try
        {
            // StartOperation begins the busy display. EndOperation in the inner finally runs on
            // every path, including a declined prompt or a failure.
            await StartOperation();
            // A new token source is published as BusyCancellationTokenSource, and its token is
            // passed to the request. The using disposes it when the method leaves this block,
            // after EndOperation.
            using var cts = this.BusyCancellationTokenSource = new ();
            try
            {
                // If the user declines, no request is sent and no message is shown. Only the busy
                // state is ended.
                if (await this.ShowOperationOkCancel("Are you sure you want to cancel job?", OperationIcons.Question) == true)
                {
                    this.BusyOperationIcon = OperationIcons.Loading;
                    this.BusyStatusMsg = "Canceling...";

                    var req = new SPC.CancelJob.Request()
                    {
                        QueueId = this.QueueId,
                        JobId = this.JobId,
                    };

                    // Cancellation through the token surfaces as OperationCanceledException and is
                    // reported by ShowOperationCancelled. Other exceptions, including the failure
                    // thrown below, are shown as errors instead of propagating.
                    var res = await this.Channel.SendRequestAsync<SPC.CancelJob.Response>(req, null, cts.Token);
                    if (res is null || res.IsSuccess == false)
                    {
                        throw new Exception("Could not cancel job" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
                    }

                    // No local property changes after cancelling. The shown State stays stale
                    // until UpdateAsync runs again.
                    await this.ShowOperationSuccess("job canceled successfully");
                }
            }
            catch (OperationCanceledException ex) { await this.ShowOperationCancelled(ex); }
            catch (Exception ex) { await this.ShowOperationError(ex); }
            finally { await EndOperation(); }
        }
        catch { throw; }
    }

    /***************************************************************************/
    public async Task btn_Delete_Click()
    {
        try
        {
            await StartOperation();
            // This uses the same busy, token and confirmation pattern as cancelling.
            using var cts = this.BusyCancellationTokenSource = new ();
            try
            {
                if (await this.ShowOperationOkCancel("Are you sure you want to delete job?", OperationIcons.Question) == true)
                {
                    this.BusyOperationIcon = OperationIcons.Loading;
                    this.BusyStatusMsg = "Deleting...";

                    var req = new SPC.DeleteJob.Request()
                    {
                        QueueId = this.QueueId,
                        JobId = this.JobId,
                    };

                    var res = await this.Channel.SendRequestAsync<SPC.DeleteJob.Response>(req, null, cts.Token);
                    if (res is null || res.IsSuccess == false)
                    {
                        throw new Exception("Could not delete job" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
                    }

                    // The view model keeps the deleted job's values. Closing or refreshing the
                    // view is left to the caller.
                    await this.ShowOperationSuccess("job deleted successfully");
                }
            }
            catch (OperationCanceledException ex) { await this.ShowOperationCancelled(ex); }
            catch (Exception ex) { await this.ShowOperationError(ex); }
            finally { await EndOperation(); }
        }
        catch { throw; }
    }

    /// <summary>
    /// Re-runs the job by moving it from completed to queued state.
    /// Returns true if the re-run was successful.
    /// </summary>
    public async Task<bool> btn_Rerun_Click()
    {
        try
        {
            await StartOperation();
            // This uses the same busy, token and confirmation pattern as cancelling. Unlike the
            // other actions, the result is returned to the caller.
            using var cts = this.BusyCancellationTokenSource = new ();
            try
            {
                if (await this.ShowOperationOkCancel("Are you sure you want to re-run job?", OperationIcons.Question) == true)
                {
                    this.BusyOperationIcon = OperationIcons.Loading;
                    this.BusyStatusMsg = "Scheduling job...";

                    var req = new SPC.ReRunJob.Request()
                    {
                        QueueId = this.QueueId,
                        JobId = this.JobId,
                    };

                    var res = await this.Channel.SendRequestAsync<SPC.ReRunJob.Response>(req, null, cts.Token);
                    if (res is null || res.IsSuccess == false)
                    {
                        throw new Exception("Could not run job" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
                    }

                    // --- Update view model with reset state ---
                    this.State = AppJobStates.Queued;
                    this.AssignedToEntity = null;

                    await this.ShowOperationSuccess("job enqueued successfully");
                    // True is returned only after a successful request.
                    return true;
                }
            }
            catch (OperationCanceledException ex) { await this.ShowOperationCancelled(ex); }
            catch (Exception ex) { await this.ShowOperationError(ex); }
            finally { await EndOperation(); }
        }
        catch { throw; }
        // This is reached when the user declines, the operation is cancelled or an error is shown,
        // since the catch blocks absorb those cases.
        return false;
    }

    /// <summary>
    /// Saves the edited job settings and request data to the server.
    /// </summary>
    public async Task SaveChanges()
    {
        // Unlike the button actions, this has no confirmation, busy state or token, and errors go
        // to the caller. Scope, State, Tags, ResultData and the timestamps are not sent, so local
        // edits to them are not saved.
        try
        {
            //--------------
            var req1 = new SPC.AddEditJob.Request()
            {
                QueueId = this.QueueId,
                Job = new AppJobDesc
                {
                    Id = this.JobId,
                    Flags = this.Flags,
                    Description = this.Description,
                    Serializer = this.Serializer,
                    JobType = this.JobType,
                    DeploymentId = this.DeploymentId,
                    RayId = this.RayId,
                    ParentRayId = this.ParentRayId,
                    MaxRetries = this.MaxRetries,
                    CronExpression = this.CronExpression,
                    RequestData = this.RequestData
                }
            };
            var req_res1 = await Channel.SendRequestAsync<SPC.AddEditJob.Response>(req1);
            // On success nothing else happens. Local values are not refreshed from the server, so
            // server-side changes appear only after UpdateAsync runs again.
            if (req_res1 is not null && req_res1.IsSuccess)
            {
            }
            else { throw new Exception("Could not save changes." + Environment.NewLine + req_res1?.Message?.WrapWithParenthesis()); }
        }
        catch { throw; }
    }
}
