/*
 * Matches RPC requests to replies in both directions over one channel. Outgoing requests wait in
 * _InFlightRequests, keyed by message id, until one of these completes them: a response, a remote
 * exception, a deadline, repeated failed status checks, cancellation or disposal. Incoming
 * requests sit in _InProcessRequests while the abstract RequestReceived runs, so the peer can
 * query their progress or cancel them. A repeating PeriodicWorker with a 3-second period runs
 * checkFromTimeouts, which expires deadlines, starts cancellations and polls the peer for requests
 * that have no deadline. Entries of both tables come from static recyclers shared by every channel
 * instance.
 */
#nullable enable
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Messages;
using Welbelio.SPChannel.Messages.RequestCancellation;
using Welbelio.SPChannel.Messages.RequestMonitor;

namespace Welbelio.SPChannel.Channels
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CommonRPCChannel : CommonRPCChannelBase
    {
        public delegate ValueTask OnMessageReceivedDelegate(IConnection Connection, CommonRPCChannel Channel, object Message);

        public delegate ValueTask<object?> OnRequestReceivedDelegate(IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken);

        /// <summary>
        /// Extended variant that also receives the InProcessRequestInfo, whose Progress, Status and
        /// Data fields are what __StatusRequest reports back to the requesting side.
        /// </summary>
        public delegate ValueTask<object?> OnRequestReceivedExDelegate(IConnection Connection, CommonRPCChannel Channel, CommonRPCChannel.InProcessRequestInfo contex, object Request, CancellationToken cancellationToken);

        /// <summary>
        /// Called from the monitor with the progress values taken from the peer's status report.
        /// The monitor runs these calls in a background task and ignores their exceptions.
        /// </summary>
        public delegate ValueTask OnRequestProgressReceivedDelegate(CommonRPCChannel Channel, float Progress, string Status, string? Data);

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class InProcessRequestInfo
        {
            /// <summary>
            /// Null when the incoming request was not cancelable. The token then is
            /// CancellationToken.None.
            /// </summary>
            public CancellationTokenSource? CancellationSource;
            public CancellationToken        CancellationToken;
            public float                    Progress;
            public string?                  Status;
            public string?                  Data;
            
            /// <summary>
            /// Passed to the recycler as its clearing callback. It disposes the source and ignores
            /// any error from that, then returns every field to its default.
            /// </summary>
            public static void Reset(InProcessRequestInfo obj)
            {
                try
                {
                    obj.CancellationSource?.Dispose();
                }
                catch
                {
                    // ignored
                }

                obj.CancellationSource   = null;
                obj.CancellationToken    = default(CancellationToken);
                obj.Progress             = 0;
                obj.Status               = null;
                obj.Data                 = null;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class InFlightRequestInfo
        {
            /// <summary>
            /// MsgId is checked against the table key by the monitor, so an entry whose id no
            /// longer matches its key is skipped.
            /// </summary>
            public uint                           MsgId;
            public RequestStates                  State;
            /// <summary>
            /// SourceTCS is what the caller awaits. tcs is where incoming replies are delivered.
            /// Both are the same object until _doCancelRequestAsync swaps tcs for a fresh source,
            /// so that the next reply reaches the cancel logic instead of the caller.
            /// </summary>
            public TaskCompletionSource<object?>? SourceTCS;
            public TaskCompletionSource<object?>? tcs;
            public float                          Progress;
            public string?                        Status;
            public string?                        Data;
            public OnRequestProgressReceivedDelegate? OnRequestProgressReceivedCB;
            public bool                           ThrowRemoteExceptions;
            public bool                           IsCancelable;
            public CancellationToken              CancellationToken;
            /// <summary>
            /// Set only when the caller gave a finite timeout. A request with a deadline is never
            /// status-polled. A request without one is watched through NextMonitorCheckAt and
            /// LostMonitors.
            /// </summary>
            public TimespanEx?                    TimeoutAt;
            public Type?                          ResponseType;
            public TimespanEx                     NextMonitorCheckAt;
            /// <summary>
            /// Counts consecutive status checks in which the peer did not report the request as
            /// running. A running report resets it to 0.
            /// </summary>
            public int                            LostMonitors;

            public static void Reset(InFlightRequestInfo obj)
            {
                obj.MsgId                     = 0;
                obj.State                     = RequestStates.None;
                obj.SourceTCS                 = null;
                obj.tcs                       = null;
                obj.Progress                  = 0;
                obj.Status                    = null;
                obj.Data                      = null;
                obj.OnRequestProgressReceivedCB = null;
                obj.ThrowRemoteExceptions     = false;
                obj.IsCancelable              = false;
                obj.CancellationToken         = default(CancellationToken);
                obj.TimeoutAt                 = default(TimespanEx?);
                obj.ResponseType              = null;
                obj.NextMonitorCheckAt        = default(TimespanEx);
                obj.LostMonitors              = 0;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public interface IHasMessageEvents
        {
            OnMessageReceivedDelegate OnMessageReceived { get; set; }
            OnRequestReceivedDelegate OnRequestReceived { get; set; }
        }

        /// <summary>
        /// Both recyclers are static, so pooled entries are shared by all channel instances. The
        /// Reset methods above are passed as their clearing callbacks.
        /// </summary>
        private static readonly StrongObjectRecycler<InFlightRequestInfo> cache_InFlightRequestInfo = StrongObjectRecycler.Create<InFlightRequestInfo>(InFlightRequestInfo.Reset, 24);
        private static readonly StrongObjectRecycler<InProcessRequestInfo> cache_InProcessRequestInfo = StrongObjectRecycler.Create<InProcessRequestInfo>(InProcessRequestInfo.Reset, 24);

        /// <summary>
        /// With these defaults a request is polled every 4 s. It is aborted once LostMonitors * 4 s
        /// exceeds 40 s. That happens on the 11th consecutive failed check (11 * 4 = 44 &gt; 40),
        /// not the 10th (40 is not &gt; 40).
        /// </summary>
        public TimespanEx DefaultRequestMonitorInterval = TimespanEx.FromSeconds(4);
        public TimespanEx DefaultRequestMonitorTimeout  = TimespanEx.FromSeconds(40);

        /// <summary>
        /// Requests this side has sent and is awaiting, keyed by correlation id.
        /// </summary>
        private readonly ConcurrentDictionary<uint, InFlightRequestInfo> _InFlightRequests = new ConcurrentDictionary<uint, InFlightRequestInfo>(Extensions.ClampFloor(Environment.ProcessorCount, 8), 31);
        /// <summary>
        /// Requests this side is currently serving, keyed by the id they arrived with.
        /// </summary>
        private readonly ConcurrentDictionary<uint, InProcessRequestInfo> _InProcessRequests = new ConcurrentDictionary<uint, InProcessRequestInfo>(Extensions.ClampFloor(Environment.ProcessorCount, 8), 31);
        private readonly Welbelio.PeriodicWorker timeoutMonitor;
        /// <summary>
        /// A plain Dictionary reused as scratch space by each monitor run. It is cleared at the
        /// start and end of a run, so two runs at the same time would corrupt each other's batch.
        /// </summary>
        private Dictionary<uint, InFlightRequestInfo> checkFromTimeouts_monitorStatusCheck_Dictionary = new Dictionary<uint, InFlightRequestInfo>();

        public CommonRPCChannel()
        {
            timeoutMonitor = new Welbelio.PeriodicWorker(checkFromTimeouts, TimespanEx.FromSeconds(3), repeating: true);
        }

        /// <summary>
        /// Each pass does one of four things for a request that is waiting: starts its
        /// cancellation, expires it by deadline, queues it for a status check, or leaves it alone.
        /// Queued requests are then checked with one batched GetRequestStatus call, made outside
        /// any lock.
        /// </summary>
        private async ValueTask checkFromTimeouts(CancellationToken ct)
        {
            var now = TimespanEx.GetTimeStamp();
            var monitorStatusCheck = checkFromTimeouts_monitorStatusCheck_Dictionary;
            if (monitorStatusCheck.Count > 0)
                monitorStatusCheck.Clear();
            
            if (_InFlightRequests.Count > 0)
            {
                foreach (var (key, req) in _InFlightRequests)
                {
                    // Entries still in Sending or already Cancelling are skipped. So are entries
                    // whose MsgId no longer equals the key, because they were recycled under
                    // another id.
                    if (key != req.MsgId || req.State != RequestStates.WaitingResponse)
                    {
                        continue;
                    }

                    lock (req)
                    {
                        var tcs_ = req.SourceTCS;
                        // A completed caller task means a reply or another path already settled
                        // this request.
                        if (tcs_ == null || tcs_.Task.IsCompleted)
                        {
                            continue;
                        }
                            
                        // The caller's token is polled here, not registered. A cancel therefore
                        // takes effect on the next pass, up to about 3 s later. The Cancelling
                        // state set by _doCancelRequestAsync makes later passes skip the entry.
                        if (req.IsCancelable && req.CancellationToken.IsCancellationRequested)
                        {
                            TaskEx.RunSafe2(()=>this._doCancelRequestAsync(req), true);
                            continue;
                        }
                        
                        if (req.TimeoutAt.HasValue)
                        {
                            // An expired request is removed and completes with a null result, not
                            // an exception. Its caller sees null just as for a lost request.
                            if (now > req.TimeoutAt.Value)
                            {
                                _InFlightRequests.Remove(key);
                                tcs_.TrySetResult(null);
                            }
                            continue;
                        }
                        // Only requests whose check time has passed are batched.
                        // NextMonitorCheckAt is pushed forward only after a running report.
                        if (now > req.NextMonitorCheckAt)
                        {
                            monitorStatusCheck[key] = req;
                        }
                    }
                }
                
                if (monitorStatusCheck?.Count > 0)
                {
                    try
                    {
                        // The id list is sent in one call without holding any lock. If the call
                        // throws, the outer catch drops the whole batch and the entries are
                        // retried on a later pass.
                        var statusreport = await this.Connection.GetRequestStatus(this, monitorStatusCheck.Keys).ConfigureAwait(false);
                        List<ValueTuple<OnRequestProgressReceivedDelegate, float, string, string?>> progressCallbacks = null!;
                        foreach (var (key, req) in monitorStatusCheck)
                        {
                            // A missing report or a missing entry for this id counts the same as
                            // "not running".
                            var status_resp = statusreport?.Responses?.TryGetOrDefault(key);
                            lock (req)
                            {
                                if (status_resp is null || !status_resp.IsRunning)
                                {
                                    // The request is Not running on the server
                                    req.LostMonitors++;
                                    if ((req.LostMonitors * DefaultRequestMonitorInterval) > DefaultRequestMonitorTimeout)
                                    {
                                        // we are not sure what happened on the other side, but the status manager perspective is that there is no such request.
                                        // At this point we are going to assume that there is something wrong with our connection and abort the pending request.
                                        try
                                        {
                                            // Completing with null wakes the caller, whose
                                            // retriever then removes and recycles the entry.
                                            req.SourceTCS?.TrySetResult(null);
                                        }
                                        catch { /* ignored */ }

                                        this._InFlightRequests.Remove(key);
                                    }
                                    continue;
                                }

                                // A running report moves the next check one interval ahead and
                                // clears the failure count.
                                req.NextMonitorCheckAt = now + DefaultRequestMonitorInterval;
                                req.LostMonitors = 0;
                                
                                req.Progress    = status_resp.Progress;
                                req.Status      = status_resp.Status;
                                req.Data        = status_resp.Data;
                                
                                // Callbacks are only collected while the lock is held. They are
                                // invoked after all locks are released, so callback code never
                                // runs under an entry's lock.
                                if (req.OnRequestProgressReceivedCB != null)
                                {
                                    (progressCallbacks ?? (progressCallbacks = new())).Add((req.OnRequestProgressReceivedCB, req.Progress, req.Status!, req.Data));
                                }
                            }
                        }
                        if (progressCallbacks != null)
                        {
                            static async Task invoke(List<ValueTuple<OnRequestProgressReceivedDelegate, float, string, string?>> progressCallbacks, CommonRPCChannel self)
                            {
                                foreach (var c in progressCallbacks)
                                {
                                    try
                                    {
                                        await c.Item1(self, c.Item2, c.Item3, c.Item4).ConfigureAwait(false);
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }
                            }
                            // Fire-and-forget, so that a slow callback cannot delay the monitor.
                            // The callbacks run one after another in list order, and each failure
                            // is ignored.
                            Extensions.IgnoreWarning(Task.Run(()=>invoke(progressCallbacks, this)));
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }

            // Clearing again stops the scratch dictionary from keeping recycled entries referenced
            // until the next pass.
            if (monitorStatusCheck?.Count > 0)
                monitorStatusCheck.Clear();
        }
        
        /// <summary>
        /// Subclasses serve an incoming request here. A non-null result is sent back as the
        /// response, and null sends nothing. A thrown exception is reported to the caller as a
        /// RemoteExceptionMessage. Returning Channel.ResponseSerializer or PreSerializedMessage
        /// selects the serializer.
        /// </summary>
        protected abstract ValueTask<object?> RequestReceived(InProcessRequestInfo context, object request);
        
        /// <summary>
        /// Returns null without sending if the request is null, the token is already canceled, the
        /// channel is disposed or no message id could be generated. After sending, the result is
        /// null on deadline expiry, lost monitoring, disposal, or a remote exception with
        /// throwRemoteExceptions false. With it true, a remote exception throws RemoteException. A
        /// completed cancel throws TaskCanceledException.
        /// </summary>
        public override ValueTask<TResponse?> SendRequestAsync<TResponse>(object Request, TimespanEx? Timeout, CancellationToken cancellationToken, ISerializer Serializer, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true, OnRequestProgressReceivedDelegate? progressReportCB = null)
            where TResponse : class
        {
            if (typeof(Channel).IsAssignableFrom(typeof(TResponse)))
                throw new InvalidOperationException("Response type cannot be of Channel type");
            
            if ((Request == null) || cancellationToken.IsCancellationRequested || this.IsDisposed)
                return default;

            var correlationId = this.GenerateMessageID();
            if (correlationId == default)
                return default;

            var isCancelable = cancellationToken.CanBeCanceled;
            var now = TimespanEx.GetTimeStamp();
            var reqCtx = cache_InFlightRequestInfo.GetRawObject();
            reqCtx.MsgId                        = correlationId;
            reqCtx.State                        = RequestStates.Sending;
            reqCtx.SourceTCS                    = new TaskCompletionSource<object?>(TaskCreationOptions.RunContinuationsAsynchronously);
            reqCtx.tcs                          = reqCtx.SourceTCS;
            reqCtx.ThrowRemoteExceptions        = throwRemoteExceptions;
            reqCtx.IsCancelable                 = isCancelable;
            reqCtx.CancellationToken            = cancellationToken;
            reqCtx.ResponseType                 = typeof(TResponse);
            reqCtx.OnRequestProgressReceivedCB  = progressReportCB;
            // A timeout equal to TimespanEx.MaxTick is treated as no timeout, which switches the
            // request to status monitoring.
            if (Timeout is TimespanEx to && to != TimespanEx.MaxTick)
            {
                reqCtx.TimeoutAt            = now + to;
            }
            else
            {
                reqCtx.NextMonitorCheckAt   = now + DefaultRequestMonitorInterval;
            }
                
            // The entry is registered before transmission, so a reply that arrives quickly still
            // finds it.
            _InFlightRequests[correlationId] = reqCtx;
            var txTask = this.__txMessage(Request, true, false, 0, correlationId, priority, cancellationToken, Serializer: Serializer);
            return retriever<TResponse>(reqCtx, txTask, reqCtx.SourceTCS!, _InFlightRequests, cache_InFlightRequestInfo);

            static async ValueTask<TResponse> retriever<TResponse>(InFlightRequestInfo req, ValueTask txTask, TaskCompletionSource<object?> reqTCS, ConcurrentDictionary<uint, InFlightRequestInfo> _InFlightRequests, StrongObjectRecycler<InFlightRequestInfo> cache_InFlightRequestInfo)
                where TResponse : class
            {
                try
                {
                    // If transmission throws, the exception reaches the caller directly. The
                    // finally still removes and recycles the entry.
                    await txTask.ConfigureAwait(false);
                    // Only after the send completes does the monitor start looking at the entry,
                    // which it does only in WaitingResponse.
                    req.State = RequestStates.WaitingResponse;
                    // A null result passes the cast. A reply of a type other than TResponse throws
                    // InvalidCastException here.
                    return (TResponse)await reqTCS.Task;
                }
                finally
                {
                    // This runs on every outcome. Once the entry is recycled it may be reused
                    // under another id, which is why the monitor compares key and MsgId.
                    _InFlightRequests.Remove(req.MsgId);
                    cache_InFlightRequestInfo.Recycle(req);
                }
            }
        }
        
        /// <summary>
        /// Asks the peer to cancel the request, then reads the next message for this id and decides
        /// how the caller's SourceTCS ends. A canceled result is used unless the real response
        /// arrived in the meantime.
        /// </summary>
        private async Task _doCancelRequestAsync(InFlightRequestInfo reqCtx)
        {
            TaskCompletionSource<object?> tcs;
            lock (reqCtx)
            {
                // The swap happens before the early return, so replies already go to the local
                // source. If the caller's task is already completed, the state stays Cancelling.
                reqCtx.tcs = tcs = new TaskCompletionSource<object?>(TaskCreationOptions.RunContinuationsAsynchronously);
                reqCtx.State = RequestStates.Cancelling;
                if (reqCtx.SourceTCS?.Task.IsCompleted == true)
                {
                    return;
                }
            }
            // If the connection reports that the cancel request failed, the caller's task is
            // canceled at once without waiting for the peer.
            if (!await this.Connection.CancelRequest(this, reqCtx.MsgId).ConfigureAwait(false))
            {
                lock (reqCtx)
                {
                    reqCtx.State = RequestStates.CancelationFailed;
                    try
                    {
                        reqCtx.SourceTCS?.TrySetCanceled();
                    }
                    catch { /* ignored */ }
                    return;
                }
            }
            // This waits for whatever the remote side sends next for this MsgId. It can be a
            // cancelation confirmation or a normal response that raced the cancel. It can also be
            // null, which a remote exception or disposal leads to.
            object? result;
            try
            {
                result = await tcs.Task.ConfigureAwait(false);
            }
            catch
            {
                result = null;
            }
            lock (reqCtx)
            {
                // Null comes from disposal, a remote exception with throwRemoteExceptions false,
                // or a fault on the local source. In each case the caller's task is canceled.
                if (result == null)
                {
                    reqCtx.State = RequestStates.CancelationFailed;
                    try
                    {
                        reqCtx.SourceTCS?.TrySetCanceled();
                    }
                    catch { /* ignored */ }
                    return;
                }

                if (result is CancelationConfirmation c)
                {
                    reqCtx.State = c.IsSuccess ? RequestStates.Cancelled : RequestStates.CancelationFailed;
                    try
                    {
                        reqCtx.SourceTCS?.TrySetCanceled();
                    }
                    catch { /* ignored */ }
                    return;
                }

                // Only an exact type match counts as the real response. A derived type falls
                // through to the final branch.
                if (result.GetType() == reqCtx.ResponseType)
                {
                    reqCtx.State = RequestStates.Success;
                    try
                    {
                        reqCtx.SourceTCS?.TrySetResult(result);
                    }
                    catch { /* ignored */ }
                    return;
                }

                // Any other message type also ends in cancellation, marked as a failed cancel.
                reqCtx.State = RequestStates.CancelationFailed;
                try
                {
                    reqCtx.SourceTCS?.TrySetCanceled();
                }
                catch { /* ignored */ }
                return;
            }
        }

        /// <summary>
        /// Serves one incoming request. It registers the request's context, runs RequestReceived
        /// and sends the result with up to 100 attempts 2 s apart. A confirmed cancel or an
        /// exception is reported to the peer in place of a response.
        /// </summary>
        protected async ValueTask _handleIncomingRequest(object Message, uint MessageID, bool IsCancelable)
        {
            // The pooled wrapper is disposed when the method exits, after the finally below has
            // removed the entry and disposed its source.
            using var reqCtx = cache_InProcessRequestInfo.GetObject();
            var ctx = reqCtx.Object;
            ctx.CancellationSource  = IsCancelable ? new CancellationTokenSource() : null;
            ctx.CancellationToken   = ctx?.CancellationSource?.Token ?? CancellationToken.None;

            // The context is registered before the handler runs, so __StatusRequest and
            // __CancelRequest can reach it while the handler is still working.
            this._InProcessRequests[MessageID] = ctx!;
            try
            {
                // first lets try to serve the response to the request
                object? response = await RequestReceived(ctx!, Message).ConfigureAwait(false);
                
                var serializer = (ISerializer?)null;
                var type = response?.GetType();
                // Wrapper types are replaced by their inner response. Their serializer is used
                // instead of the channel default.
                if (type == typeof(Channel.ResponseSerializer))
                {
                    var rS = (Channel.ResponseSerializer)response!;
                    response = rS.Response;
                    serializer = rS.Serializer;
                }
                else if (type == typeof(PreSerializedMessage))
                {
                    serializer = ((PreSerializedMessage)response!).Serializer;
                }
                
                // For a seekable stream, the starting position is saved so each retry resends from
                // the same point. Position is narrowed to int.
                var resp_stream = response as Stream;
                var resp_stream_org_pos = 0;
                if (resp_stream != null && resp_stream.CanSeek)
                {
                    try
                    {
                        resp_stream_org_pos = (int)resp_stream.Position;
                    }
                    catch { /* ignored */ }
                }
                
                if (response != null)
                {
                    Exception? ex = null;
                    try
                    {
                        // Retries stop on success, disposal or ObjectDisposedException.
                        // OperationCanceledException is rethrown. A failed Pong is dropped. A
                        // failure with a non-seekable stream is rethrown, since it cannot be
                        // rewound. In the worst case, 100 failures take about 200 s of delays.
                        for (var i = 0; i < 100; i++)
                        {
                            try
                            {
                                if (this.IsDisposed)
                                    break;

                                // serializer is still null here when the response was not wrapped.
                                await __txMessage(response, false, true, MessageID, MessagePriority.NormalPriority, CancellationToken.None, Serializer: serializer!);
                                break;
                            }
                            catch (ObjectDisposedException)
                            {
                                break;
                            }
                            catch (OperationCanceledException)
                            {
                                throw;
                            }
                            catch
                            {
                                if (type == typeof(Pong))
                                {
                                    // Ping/Pong Operations are frequent, and their response lost is not a problem
                                    break;
                                }
                                
                                if (resp_stream != null && !resp_stream.CanSeek)
                                    throw;

                                if (resp_stream != null)
                                    resp_stream.Position = resp_stream_org_pos;
                                
                                await Task.Delay(2000).ConfigureAwait(false);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ex = e;
                    }
                    finally
                    {
                        // The stream is disposed whatever the outcome, so a stream returned by
                        // RequestReceived is owned and closed by this method.
                        if (resp_stream != null)
                        {
                            try
                            {
                                await resp_stream.DisposeAsync();
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }
                    // The rethrow keeps the original stack trace and reaches the outer handlers
                    // below. A canceled send of a canceled request therefore turns into a
                    // cancelation confirmation.
                    if (ex != null)
                        ExceptionDispatchInfo.Capture(ex).Throw();
                }
            }
            catch (OperationCanceledException) when (ctx!.CancellationToken.IsCancellationRequested)
            {
                // Only a request whose cancel was asked for is confirmed as canceled; any other
                // OperationCanceledException is reported as a remote exception below.
                var response = new CancelationConfirmation() { IsSuccess = true };
                // Unlike the exception path below, this loop has no special catch for disposal. It
                // relies on the IsDisposed check before each attempt.
                for (var i = 0; i < 100 && !IsDisposed; i++)
                {
                    try
                    {
                        // The operation was canceled, so we attempt to send the cancelation response up to 100 times.
                        await __txMessage(response, false, true, MessageID, MessagePriority.HighPriority, CancellationToken.None, Serializer: Welbelio.SPChannel.Serializers.MsgPack.Serializer);
                        break;
                    }
                    catch
                    {
                        await Task.Delay(2000).ConfigureAwait(false);
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the exception's portable type name, message and stack trace are sent. These
                // are what _handleIncomingResponse turns into a RemoteException on the other side.
                var response = new RemoteExceptionMessage
                            {
                                ExceptionType = exception.GetType()?.AssemblyQualifiedName_Portable(),
                                Message       = exception.Message,
                                StackTrace    = exception.StackTrace
                            };
                for (var i = 0; i < 100 && !IsDisposed; i++)
                {
                    try
                    {
                        // If our callback code crashed, we will attempt to inform the other end about it
                        await __txMessage(response, false, true, MessageID, MessagePriority.HighPriority, CancellationToken.None, Serializer: Welbelio.SPChannel.Serializers.MsgPack.Serializer);
                        break;
                    }
                    catch (ObjectDisposedException)
                    {
                        break; // We were disposed, no neeed to send this exception
                    }
                    catch (OperationCanceledException)
                    {
                        break; // We were disposed, no neeed to send this exception
                    }
                    catch
                    {
                        await Task.Delay(2000).ConfigureAwait(false);
                    }
                }
            }
            finally
            {
                // After removal, a status query for this id reports "not running", which feeds the
                // peer's LostMonitors count.
                this._InProcessRequests.Remove(MessageID);
                ctx?.CancellationSource?.Dispose();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override bool __CancelRequest(uint RequestId)
        {
            var reqInfo = this._InProcessRequests.TryGetOrDefault(RequestId);
            if (reqInfo == null)
                return false;

            lock (reqInfo)
            {
                var src = reqInfo.CancellationSource;
                if (src != null)
                {
                    TaskEx.RunSafe(src.Cancel, "TaskEx.RunSafe exception caught", true);
                }
                return true;
            }
            
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override bool __StatusRequest(uint RequestId, out bool isRunning, out float Progress, out string? Status, out string? Data)
        {
            isRunning = false;
            Progress = 0f;
            Status = Data = null;
            var reqInfo = this._InProcessRequests.TryGetOrDefault(RequestId);
            if (reqInfo == null)
                return false;

            isRunning   = true;
            Progress    = reqInfo.Progress;
            Status      = reqInfo.Status;
            Data        = reqInfo.Data;
            return true;
        }
        
        /// <summary>
        /// The entry is removed before it is locked, so the monitor no longer sees it. A reply for
        /// an unknown id is dropped. Delivery goes to tcs, so during a cancel the reply lands in
        /// _doCancelRequestAsync's source.
        /// </summary>
        protected void _handleIncomingResponse(object Message, uint CorrelationID)
        {
            var req = _InFlightRequests.TryGetOrDefault(CorrelationID);
            if (req != null)
            {
                _InFlightRequests.Remove(CorrelationID);
                lock (req)
                {
                    if (Message is RemoteExceptionMessage re)
                    {
                        if (req.ThrowRemoteExceptions)
                        {
                            try
                            {
                                // During a cancel this exception faults the swapped source.
                                // _doCancelRequestAsync turns that into null and cancels the
                                // caller.
                                req.tcs?.TrySetException(new RemoteException(re.ExceptionType, re.Message, re.StackTrace));
                            }
                            catch { /* ignored */ }
                        }
                        else
                        {
                            try
                            {
                                req.tcs?.TrySetResult(null);
                            }
                            catch { /* ignored */ }
                        }

                        return;
                    }
                    else
                    {
                        try
                        {
                            req.tcs?.TrySetResult(Message);
                        }
                        catch { /* ignored */ }
                    }
                }
            }
        }

        /// <summary>
        /// After base disposal runs, the table is copied and cleared, and every entry's current tcs
        /// completes with null. Callers get null, and a cancel that is waiting turns this into a
        /// canceled caller task. The monitor worker is disposed last.
        /// </summary>
        protected override async ValueTask _OnDisposed(string Message)
        {
            await base._OnDisposed(Message).ConfigureAwait(false);
            try
            {
                // Drain all in-flight requests and wake up any waiters so that
                // code awaiting them unblocks and sees the broken channel.
                var entries = _InFlightRequests.ToArray();
                _InFlightRequests.Clear();
                foreach (var kvp in entries)
                {
                    var req = kvp.Value;
                    bool lockTaken = false;
                    try
                    {
                        // Each completion is made under the entry's lock, the same lock the
                        // monitor and cancel paths use.
                        System.Threading.Monitor.Enter(req, ref lockTaken);
                        try { kvp.Value.tcs?.TrySetResult(null); }
                        catch { /* ignored */ }
                    }
                    finally { if (lockTaken) System.Threading.Monitor.Exit(req); }
                }
            }
            catch { /* ignored */ }
            timeoutMonitor?.DisposeSafe();
        }
    }
}
