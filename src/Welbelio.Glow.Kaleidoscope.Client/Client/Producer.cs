/*
 * Sends fire-and-forget messages and request/response calls to one named exchange. When the
 * connection has a P2P mesh and targets for a routing key are cached, it sends straight to mesh
 * peers; otherwise it sends through the client connection's exchange path. Each request is
 * registered in the pending table under a correlation id; HandleDeliveryCb completes it when a
 * reply arrives, HandleRequestStatusUpdate extends its sliding deadline and reports progress, and
 * a monitor running every 3 seconds expires overdue entries and sends cancellations. A second
 * periodic worker, created only with a mesh, fetches routing targets for routing keys seen in
 * sends and ranks each shared queue's peers by round-trip time, load and recent request count.
 */
using Welbelio.Glow.Kaleidoscope.Client.P2P;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.Glow.Kaleidoscope.Messages.Exchanges;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.VFSharp.Common.Types.Collections;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

#pragma warning disable CS8714
#pragma warning disable CS8602
#pragma warning disable CS8604

namespace Welbelio.Glow.Kaleidoscope.Client
{
    /// <summary>
    /// Component that is responsible for sending messages to exchanges
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Producer : ClientComponent
    {
        /// <summary>
        /// Sent as Response for RPC calls to instruct the callee to not retry to process the request
        /// </summary>
        public static readonly byte[] RejectRequest = Encoding.UTF8.GetBytes("$$$RejectRequest$$$");
        /// <summary>
        /// Sent as Response for RPC calls to instruct the callee to requeue the request and retry to process it later
        /// </summary>
        public static readonly byte[] RejectAndRequeueRequest = Encoding.UTF8.GetBytes("$$$RejectAndRequeueRequest$$$");

        /// <summary>
        /// The exchange name
        /// </summary>
        public readonly string ExchangeName;

        /// <summary>
        /// Default timeout for requests
        /// </summary>
        public TimespanEx DefaultTimeout = TimespanEx.FromSeconds(120);

        /// <summary>
        /// Default timeout for cancellable requests
        /// </summary>
        public TimespanEx DefaultCancellableRequestUpdateTimeout = TimespanEx.FromSeconds(30);

        /// <summary>
        /// Runs checkForTimeoutAndCancellations every 3 seconds, as set up in the constructor. It
        /// is disposed first in _OnDisposeAsync, before the pending calls are cancelled.
        /// </summary>
        private readonly PeriodicWorker timeoutMonitor;
        /// <summary>
        /// In-flight calls keyed by correlation id. CallAsync and BroadcastCallAsync add entries
        /// before sending and remove them in their finally blocks, and the timeout scan removes
        /// expired ones. A reply or status update whose correlation id is not found here is
        /// ignored.
        /// </summary>
        private readonly DictionaryTS<ulong, rcp_call_info> pending = new DictionaryTS<ulong, rcp_call_info>();
        /// <summary>
        /// Starts at a random 64-bit value, and each call increments it atomically before casting
        /// the result to ulong. Zero is skipped, so a live call never uses the value that Reset
        /// writes into CorrelationId. Because of the random start, two instances rarely begin from
        /// the same id.
        /// </summary>
        private long correlationId_cnt = MathTools.GetRandomNumberInt64();
        /// <summary>
        /// Counts updater ticks. When it passes 5, it resets to 0, and on that same tick idle
        /// routing keys are pruned and every cached hash code is cleared. With a tick of about 5
        /// seconds, this happens every sixth tick, roughly every 24 to 36 seconds.
        /// </summary>
        private int ____p2pTimeoutCnt;

        /// <summary>
        /// Pool of per-call state objects. Reset runs on every returned object. CallAsync and
        /// BroadcastCallAsync take one through a lifetime wrapper that returns it when the method
        /// exits, which is after their finally blocks have removed it from pending.
        /// </summary>
        private static readonly Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches.Constructor0_Disposable0_Resetter1<rcp_call_info> cached_rcp_call_info = new(_obj => _obj.Reset(), 24);
        /// <summary>
        /// Pool used only by CallAsync when TResp is RPCResponseInfo. Callers hand those objects
        /// back through RecycleRPCResponseInfo. BroadcastCallAsync allocates its own instances
        /// instead of using this pool.
        /// </summary>
        private static readonly Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches.Constructor0_Disposable0_Resetter1<RPCResponseInfo> cached_RPCResponseInfo = new(_obj => _obj.Reset(), 24);

        /// <summary>
        /// Pairs a received message with its payload type. A default value has a null Msg, so
        /// Payload is null. The timeout scan pushes that default value into waiting calls, and
        /// CallAsync and BroadcastCallAsync treat a null payload as "no response arrived".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), StructLayout(LayoutKind.Auto)]
        private readonly struct _responseInfo(QueueMsg Msg, Type ResponseType)
        {
            public readonly QueueMsg Msg = Msg;
            public readonly Type ResponseType = ResponseType;
            public byte[] Payload => Msg?.Payload;
            public byte Serializer => Msg?.Serializer ?? 0;
        }

        /// <summary>
        /// State of one call, shared by the calling method, the delivery callback, status updates
        /// and the timeout monitor. Deadline fields are written and read under lock on the object
        /// itself. A single call waits on SingleResponse and a broadcast call reads from
        /// MultiResponse, as chosen by isBroadcast.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class rcp_call_info
        {
            public bool isBroadcast;
            public ulong CorrelationId;

            /// <summary>
            /// The sliding deadline is set only for cancellable single calls, and each status
            /// update moves it to now plus DefaultCancellableRequestUpdateTimeout. The absolute
            /// deadline is set after delivery succeeds and stays null while the request is being
            /// sent, so the monitor cannot expire a call during delivery.
            /// </summary>
            public TimespanEx? SlidingTimeoutAt;
            public TimespanEx? AbsoluteTimeoutAt;
            /// <summary>
            /// Set by the monitor just before it completes the call with an empty response.
            /// CallAsync reads it after a P2P attempt to decide whether to resend through the
            /// exchange.
            /// </summary>
            public bool TimedOut;

            public bool IsCancellable;
            public CancellationToken CancellationToken;

            public TaskCompletionSource<_responseInfo> SingleResponse;
            /// <summary>
            /// For Broadcast calls
            /// </summary>
            public AsyncProducerConsumerCollectionTS<_responseInfo> MultiResponse;
            /// <summary>
            /// Filled from the first status update for this call. A cancellation message can only
            /// be addressed once the consumer's client id and component id are known.
            /// </summary>
            public bool ReceivedConsumerInfo;
            public (ClientUID, uint) ConsumerInfo;
            /// <summary>
            /// Set before each cancellation send, so at most one cancellation message goes out per
            /// call, whether it was triggered by a timeout or by the caller's token.
            /// </summary>
            public bool CancellationSend;

            /// <summary>
            /// The last reported progress, state and status. HandleRequestStatusUpdate compares
            /// incoming values with these and invokes the handler only when at least one of them
            /// changed.
            /// </summary>
            public OnProgressReportDelegate progressReport;
            public byte Progress;
            public byte State;
            public string Status;
            /// <summary>
            /// Clears the deadlines, flags, response targets, progress values and token before the
            /// pooled object is reused, so a recycled object starts without the previous call's
            /// deadlines or completion sources.
            /// </summary>
            public void Reset()
            {
                isBroadcast = false;
                CorrelationId = 0U;
                SlidingTimeoutAt = null;
                AbsoluteTimeoutAt = null;
                TimedOut = false;
                SingleResponse = null;
                MultiResponse = null;
                ReceivedConsumerInfo = false;
                progressReport = null;
                Progress = 0;
                State = 0;
                Status = null;
                IsCancellable = false;
                CancellationToken = default;
                CancellationSend = false;
            }
        }

        /// <summary>
        /// Class containing information about an RPC response
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class RPCResponseInfo
        {
            /// <summary>
            /// The response payload
            /// </summary>
            public byte[] Response;
            /// <summary>
            /// The payload type
            /// </summary>
            public Type ResponseType;
            /// <summary>
            /// Hint to how the response payload is serialized
            /// </summary>
            public byte Serializer;
            /// <summary>
            /// Internal
            /// </summary>
            public QueueMsg Msg;

            /// <summary>
            /// Resets the object
            /// </summary>
            public void Reset()
            {
                // Drops the payload and message references, so a pooled instance does not keep a
                // previous response alive.
                Response = null;
                ResponseType = null;
                Serializer = 0;
                Msg = null;
            }
        }

        /// <summary>
        /// Pooled lists used when SendMessageAsync fans out to more than one peer. A list is taken
        /// lazily through prepareUnusedPeerList, returned in the finally block of that method, and
        /// cleared when recycled.
        /// </summary>
        private static readonly StrongObjectRecycler<List<P2PRoutingPeerInfo>> cached_List_Peers = StrongObjectRecycler.Create<List<P2PRoutingPeerInfo>>(v => v.Clear(), 24);

        // to be used when message is cancelled and does not hold enough information
        private static readonly DeliveryInformation cached_Failed_Delivery = new()
        {
            IsSuccess = false
        };

        /// <inheritdoc/>
        protected internal override ValueTask periodicWork()
        {
            // Returns a completed task. This component's recurring work runs in its own two
            // periodic workers rather than here.
            return default;
        }

        /// <summary>
        /// Recycles an RPCResponseInfo object for later use
        /// </summary>
        /// <param name="info">The object</param>
        public void RecycleRPCResponseInfo(ref RPCResponseInfo info)
        {
            // Returns the object to the pool and nulls the caller's variable through the ref, so
            // the caller no longer holds a reference to an instance that may be handed to another
            // call.
            cached_RPCResponseInfo.Recycle(info);
            info = null;
        }

        /// <inheritdoc/>
        protected override async ValueTask _OnDisposeAsync()
        {
            // cancel all pending RPC calls
            try
            {
                // Each teardown step swallows its own exceptions, so a failure in one step does
                // not stop the remaining steps from running.
                timeoutMonitor.Dispose();
            }
            catch
            {
            }

            // The routing updater exists only when the connection had a P2P mesh at construction
            // time.
            if (p2pRoutingInfoUpdater != null)
            {
                try
                {
                    p2pRoutingInfoUpdater.Dispose();
                }
                catch
                {
                }
            }

            // Single-response callers see a cancelled task from their await, and broadcast
            // response collections are disposed. The table is cleared afterwards.
            foreach (var kv in pending)
            {
                try
                {
                    kv.Value.SingleResponse?.TrySetCanceled();
                    kv.Value.MultiResponse?.Dispose();
                }
                catch
                {
                }
            }
            pending.Clear();
        }

        /// <summary>
        /// Scans pending calls. A call whose absolute or sliding deadline has passed is removed,
        /// marked as timed out and completed with an empty response. Otherwise, a call whose token
        /// was cancelled only triggers a cancellation message and stays registered. Example: a
        /// cancellable call delivered at t=0 with a 120 s timeout gets deadlines 120 and 30; a
        /// status update at t=20 moves the sliding deadline to 50, and if no further update
        /// arrives, the first scan after 50 expires it.
        /// </summary>
        private async ValueTask checkForTimeoutAndCancellations(CancellationToken ct)
        {
            // One timestamp serves the whole scan, so entries visited after the pauses below are
            // compared with the time at which the scan started.
            var now = TimespanEx.GetTimeStamp();

            int cnt = 0;
            foreach (var (msgId, req) in pending)
            {
                // After every 100 entries the scan awaits a 1 ms delay, which gives up the thread
                // during long scans.
                cnt++;
                if (cnt > 100)
                {
                    cnt = 0;
                    await Task.Delay(1).ConfigureAwait(false);
                }

                // This lock matches the locks in CallAsync, BroadcastCallAsync and
                // HandleRequestStatusUpdate, so both deadlines are read together with the
                // completion state.
                lock (req)
                {
                    // already done, maybe cancelled?
                    var SingleResponse = req.SingleResponse;
                    var MultiResponse = req.MultiResponse;
                    if (SingleResponse != null && SingleResponse.Task.IsCompleted)
                        continue;
                    if (MultiResponse != null && MultiResponse.IsDisposed)
                        continue;
                    // A call with neither deadline set is never expired here. That covers calls
                    // still being delivered and cancellable calls whose sliding deadline has not
                    // been set yet.
                    if (req.AbsoluteTimeoutAt != null || req.SlidingTimeoutAt != null)
                    {
                        if ((req.AbsoluteTimeoutAt != null && now > req.AbsoluteTimeoutAt)
                            || (req.SlidingTimeoutAt != null && now > req.SlidingTimeoutAt))
                        {
                            // Removal comes before completion, so a late reply finds no entry. The
                            // empty value wakes a single caller, which then returns null or falls
                            // back, and it ends a broadcast caller's loop because its payload is
                            // null.
                            pending.Remove(msgId);
                            req.TimedOut = true;
                            SingleResponse?.TrySetResult(default);
                            MultiResponse?.Add(default);

                            // send cancel message
                            if (req.IsCancellable && req.ReceivedConsumerInfo && !req.CancellationSend)
                            {
                                req.CancellationSend = true;
                                // Fire-and-forget cancellation: the scan does not wait for the
                                // message to be sent.
                                _ = _SendRequestCancellation(req.CorrelationId, req.ConsumerInfo.Item1, req.ConsumerInfo.Item2);
                            }
                            continue;
                        }
                    }
                    // Caller cancellation without an expired deadline: the consumer is told to
                    // stop, but the entry stays registered, so a response or a deadline still
                    // completes the call.
                    if (req.IsCancellable && req.ReceivedConsumerInfo && !req.CancellationSend && req.CancellationToken.IsCancellationRequested)
                    {
                        req.CancellationSend = true;
                        _ = _SendRequestCancellation(req.CorrelationId, req.ConsumerInfo.Item1, req.ConsumerInfo.Item2);
                    }

                }
            }
        }

        /// <summary>
        /// Cached P2P targets for one routing key. LastHashCode is sent back in each routing
        /// request, so unchanged targets can be answered with NoModification, and setting it to 0
        /// asks for full targets. LastUsedAt is stamped on sends, and the updater prunes entries
        /// unused for 5 minutes. Broadcast queues receive a send at every open client; shared
        /// queues receive it at one chosen client each.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private class P2PRoutingInfo
        {
            public uint LastHashCode;
            public TimespanEx LastUsedAt;
            public readonly DictionaryTS<string, P2PRoutingQueueInfo> SharedQueues = new(true);
            public readonly DictionaryTS<string, P2PRoutingQueueInfo> BroadcastQueues = new(true);
        }

        /// <summary>
        /// Wraps a mesh peer together with the routing key code that peer expects in P2P queue
        /// messages. Senders increment RequestCountInWindow atomically after each successful send,
        /// and UpdateActiveClient reads it and resets it to zero.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private class P2PRoutingPeerInfo(P2PPeer Peer, uint P2PRoutingKeyCode)
        {
            public readonly ClientUID ClientId = Peer.ClientId;
            public readonly P2PPeer Peer = Peer;
            public readonly uint P2PRoutingKeyCode = P2PRoutingKeyCode;
            public int RequestCountInWindow;

            public bool IsOpen => Peer.IsOpen;
            public TimespanEx RTT => Peer.RTT;
            public byte Load => Peer.Load;
        }

        /// <summary>
        /// The clients of one shared queue, ranked into active, secondary and fallback tiers, plus
        /// a 128-slot table that maps a preferred consumer number to a peer. Each tier list and the
        /// table have a twin with a "2" suffix: UpdateActiveClient builds into the twins and swaps
        /// them in with Interlocked.Exchange, and the list it displaces becomes scratch space for
        /// the next build. GetActiveClient reads the published fields without locking.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private class P2PRoutingQueueInfo
        {
            public readonly DictionaryTS<ClientUID, P2PRoutingPeerInfo> Clients = new(true);
            private List<P2PRoutingPeerInfo> ActiveConsumers = new(0);
            private List<P2PRoutingPeerInfo> ActiveConsumers2 = new(0);

            private List<P2PRoutingPeerInfo> SecondaryConsumers = new(0);
            private List<P2PRoutingPeerInfo> SecondaryConsumers2 = new(0);

            private List<P2PRoutingPeerInfo> FallbackConsumers = new(0);
            private List<P2PRoutingPeerInfo> FallbackConsumers2 = new(0);

            /// <summary>
            /// Peers whose round-trip time is 500 ms or more are never returned by GetActiveClient,
            /// even when they are ranked into a tier or a bucket.
            /// </summary>
            public static readonly TimespanEx PeerRTTCutoff = TimespanEx.FromMilliseconds(500);

            /// <summary>
            /// One round-robin counter shared by all three tiers and incremented atomically, so
            /// concurrent senders spread across the peers of a tier.
            /// </summary>
            private uint ActiveClientRRIndex = 0;

            /// <summary>
            /// A power of two, so masking with 127 equals modulo 128. For example,
            /// PreferredConsumer 300 gives 300 &amp; 127 = 44, so bucket 44 is used.
            /// </summary>
            private const int BucketCount = 128; // must be power of 2
            private const int BucketMask = BucketCount - 1;
            private P2PRoutingPeerInfo[] Buckets = new P2PRoutingPeerInfo[BucketCount];
            private P2PRoutingPeerInfo[] Buckets2 = new P2PRoutingPeerInfo[BucketCount];
            /// <summary>
            /// Looks up a peer in three steps. First it tries the client whose id is built from
            /// PreferredConsumer, then the bucket that PreferredConsumer maps to, and then
            /// round-robin over the active, secondary and fallback tiers in that order. The tiers
            /// are tried only when the first two steps found no peer object at all. It returns null
            /// when nothing passes isValidPeer, and callers then use exchange routing.
            /// </summary>
            public P2PRoutingPeerInfo GetActiveClient(uint PreferredConsumer)
            {
                P2PRoutingPeerInfo peer = null;
                if (PreferredConsumer != 0 && Clients.TryGetValue(new(PreferredConsumer), out peer) && isValidPeer(peer))
                    return peer;

                if (PreferredConsumer != 0)
                {
                    var idx = ((int)PreferredConsumer & BucketMask).Clamp(0, BucketMask);
                    peer = Buckets[idx];
                    if (isValidPeer(peer))
                        return peer;
                }

                if (peer == null)
                {
                    peer = tryGetActiveClientFromSet(ActiveConsumers, ref ActiveClientRRIndex)
                        ?? tryGetActiveClientFromSet(SecondaryConsumers, ref ActiveClientRRIndex)
                        ?? tryGetActiveClientFromSet(FallbackConsumers, ref ActiveClientRRIndex);
                }


                if (isValidPeer(peer))
                    return peer;

                return null;
            }

            /// <summary>
            /// A usable peer is non-null, open, and has a round-trip time below 500 ms.
            /// </summary>
            private static bool isValidPeer(P2PRoutingPeerInfo peer)
                => peer != null && peer.IsOpen && peer.RTT < PeerRTTCutoff;

            /// <summary>
            /// With one consumer, that consumer is checked. With two, the lowest bit of the
            /// incremented counter alternates between them, and at most two tries are made. With
            /// three or more, up to Count tries are made, each using the next counter value modulo
            /// Count. Example: three consumers with the counter at 7 try indexes 8%3=2, 9%3=0 and
            /// 10%3=1. It returns null for a null or empty list or when no try finds a valid peer.
            /// </summary>
            private static P2PRoutingPeerInfo tryGetActiveClientFromSet(List<P2PRoutingPeerInfo> consumerSet, ref uint ActiveClientRRIndex)
            {
                var consumers = consumerSet;
                if (consumers != null && consumers.Count > 0)
                {
                    if (consumers.Count == 1)
                    {
                        if (!isValidPeer(consumers[0]))
                            return null;
                        return consumers[0];
                    }
                    else if (consumers.Count == 2)
                    {
                        // faster than natural modulo, 2 is power of two
                        uint rrindex = (Interlocked.Increment(ref ActiveClientRRIndex) & 0b1);
                        if (isValidPeer(consumers[(int)rrindex]))
                            return consumers[(int)rrindex];
                        else
                        {
                            rrindex = (Interlocked.Increment(ref ActiveClientRRIndex) & 0b1);
                            if (isValidPeer(consumers[(int)rrindex]))
                                return consumers[(int)rrindex];
                        }
                    }
                    else
                    {
                        for (int i = 0; i < consumers.Count; i++)
                        {
                            var rrindex = Interlocked.Increment(ref ActiveClientRRIndex) % consumers.Count;
                            if (isValidPeer(consumers[(int)rrindex]))
                                return consumers[(int)rrindex];
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Rebuilds the tiers and the bucket table from the current clients. Each peer's score
            /// is its round-trip band plus one point per 10,000 requests in the window plus a load
            /// penalty. The lowest score forms the active tier, the next distinct score forms the
            /// secondary tier, and higher scores go to fallback.
            /// </summary>
            public void UpdateActiveClient()
            {
                lock (ActiveConsumers2)
                {
                    ActiveConsumers2.Clear();
                    SecondaryConsumers2.Clear();
                    FallbackConsumers2.Clear();
                    Buckets2.Clear();
                    int minConsumerValue = int.MaxValue;
                    int secondaryMinConsumerValue = int.MaxValue;

                    //optimization
                    if (Clients.Count == 1)
                    {
                        var singleValue = Clients.Values.FirstOrDefault();
                        ActiveConsumers2.Add(singleValue);
                        Buckets2.Fill(singleValue);

                        ActiveConsumers2 = Interlocked.Exchange(ref ActiveConsumers, ActiveConsumers2);
                        SecondaryConsumers2 = Interlocked.Exchange(ref SecondaryConsumers, SecondaryConsumers2);
                        FallbackConsumers2 = Interlocked.Exchange(ref FallbackConsumers, FallbackConsumers2);
                        Buckets2 = Interlocked.Exchange(ref Buckets, Buckets2);
                        return;
                    }

                    // evaluate peer load and rtt
                    foreach (var peer in Clients.Values)
                    {
                        // Closed peers and peers with a round-trip time above 100 s are left out
                        // of every tier, and their request counter is zeroed.
                        int rttMs = peer.RTT.MillisecondsI;
                        if (!peer.IsOpen || rttMs > 100_000)
                        {
                            peer.RequestCountInWindow = 0;
                        }
                        else
                        {
                            // Round-trip bands in ms: below 75 gives 0, 75–149 gives 1, 150–299
                            // gives 2, 300–499 gives 3, 500–749 gives 4, 750–999 gives 5,
                            // 1000–2499 gives 6, 2500–4999 gives 7, 5000–9999 gives 8, 10000–14999
                            // gives 9, 15000–19999 gives 10, and 20000 or more gives 100. The
                            // floor at 0 applies only to the outer test, so a negative time falls
                            // through to the 0 band.
                            int rttValue = rttMs.ClampFloor(0) switch
                            {
                                < 5_000 => rttMs switch
                                {
                                    < 500 => rttMs switch
                                    {
                                        < 150 => rttMs switch
                                        {
                                            < 75 => 0,
                                            _ => 1
                                        },
                                        _ => rttMs switch
                                        {
                                            < 300 => 2,
                                            _ => 3
                                        }
                                    },
                                    _ => rttMs switch
                                    {
                                        < 1_000 => rttMs switch
                                        {
                                            < 750 => 4,
                                            _ => 5
                                        },
                                        _ => rttMs switch
                                        {
                                            < 2_500 => 6,
                                            _ => 7
                                        }
                                    }
                                },
                                _ => rttMs switch
                                {
                                    < 15_000 => rttMs switch
                                    {
                                        < 10_000 => 8,
                                        _ => 9
                                    },
                                    _ => rttMs switch
                                    {
                                        < 20_000 => 10,
                                        _ => 100
                                    }
                                },
                            };

                            // Integer division adds one point per full 10,000 requests since the
                            // last ranking. For example, 25,000 requests add 2 points and 9,999
                            // add none.
                            int reqCountScaling = peer.RequestCountInWindow / 10_000;

                            int loadAdjustedValue = 0; // based on peer load
                            // The load byte is scaled to the range 0..1. For example, 230 gives
                            // about 0.902, which adds 2 points, and 255 gives 1.0, which adds 5.
                            float load = peer.Load / 255f;
                            if (load >= 0.99) // quite overloaded, disregard unless necessary
                                loadAdjustedValue = 5;
                            else if (load >= 0.97)
                                loadAdjustedValue = 4;
                            else if (load >= 0.95)
                                loadAdjustedValue = 3;
                            else if (load >= 0.85)
                                loadAdjustedValue = 2;
                            else if (load >= 0.7)
                                loadAdjustedValue = 1;

                            // Example: a round-trip time of 120 ms scores 1, a few hundred
                            // requests score 0, and a load of 200 (about 0.78) scores 1, for a
                            // total of 2.
                            int consumerValue = rttValue + reqCountScaling + loadAdjustedValue;
                            // A new best score makes the previous actives the new secondary list,
                            // makes the old best score the secondary threshold, and empties the
                            // active list before this peer is added.
                            if (consumerValue < minConsumerValue)
                            {
                                // put all actives into secondary
                                SecondaryConsumers2.Clear();
                                SecondaryConsumers2.AddFromSource(ActiveConsumers2);

                                secondaryMinConsumerValue = minConsumerValue;

                                ActiveConsumers2.Clear();

                                minConsumerValue = consumerValue;
                            }
                            else if (consumerValue < secondaryMinConsumerValue && consumerValue > minConsumerValue)
                            {
                                // replace actives in secondary as this one is less loaded
                                SecondaryConsumers2.Clear();
                                secondaryMinConsumerValue = consumerValue;
                            }

                            // Example: scores 1, 3, 3, 5 in that order put the first peer in the
                            // active tier, the next two in the secondary tier, and the last one in
                            // fallback.
                            if (consumerValue == minConsumerValue)
                                ActiveConsumers2.Add(peer);
                            else if (consumerValue == secondaryMinConsumerValue)
                                SecondaryConsumers2.Add(peer);
                            else
                                FallbackConsumers2.Add(peer);

                            // The window restarts after every ranking, so the next ranking
                            // reflects only the requests made since this one.
                            peer.RequestCountInWindow = 0;
                        }
                    }

                    // When no peer qualified, the emptied scratch lists and cleared buckets are
                    // published, so the table holds no peer and GetActiveClient falls through to
                    // empty tiers.
                    if (ActiveConsumers2.Count == 0)
                    {
                        ActiveConsumers2 = Interlocked.Exchange(ref ActiveConsumers, ActiveConsumers2);
                        SecondaryConsumers2 = Interlocked.Exchange(ref SecondaryConsumers, SecondaryConsumers2);
                        FallbackConsumers2 = Interlocked.Exchange(ref FallbackConsumers, FallbackConsumers2);
                        Buckets2 = Interlocked.Exchange(ref Buckets, Buckets2);
                        return;
                    }

                    ActiveConsumers2.Shuffle(2);
                    SecondaryConsumers2.Shuffle(2);
                    FallbackConsumers2.Shuffle();

                    // A single active peer fills every bucket. With more peers, every bucket is
                    // first filled with the active peer that has the lowest EntityIdHashCode. Then
                    // each secondary peer and after it each active peer writes its own slots,
                    // chosen by a Random seeded with that peer's hash code. Because the seed stays
                    // the same, a given preferred consumer number keeps mapping to the same peer
                    // across rebuilds while the membership stays the same.
                    if (ActiveConsumers2.Count == 1)
                    {
                        Buckets2.Fill(ActiveConsumers2[0]); // no need for lottery
                    }
                    else
                    {
                        // lottery bucket pop
                        int minBucketsPerConsumer = (BucketCount / (ActiveConsumers2.Count + SecondaryConsumers2.Count)).ClampFloor(1);
                        // get minimum
                        Buckets2.Fill(ActiveConsumers2.MinItem(x => x.Peer.EntityIdHashCode));
                        // start with secondary, less often selected
                        foreach (var secondaryPeer in SecondaryConsumers2.OrderBy(x => x.Peer.EntityIdHashCode))
                        {
                            var rnd = new Random(secondaryPeer.Peer.EntityIdHashCode);
                            for (int i = 0; i < minBucketsPerConsumer; i++)
                            {
                                Buckets2[rnd.Next(0, BucketCount)] = secondaryPeer;
                            }
                        }
                        // actives last, for guaranteed active selection
                        foreach (var activePeer in ActiveConsumers2.OrderBy(x => x.Peer.EntityIdHashCode))
                        {
                            var rnd = new Random(activePeer.Peer.EntityIdHashCode);
                            for (int i = 0; i < minBucketsPerConsumer; i++)
                            {
                                // Actives are written after secondaries, so they win any slot
                                // collision. Example: 2 actives and 2 secondaries give 128/4 = 32
                                // draws each, but repeated draws can leave a peer holding fewer
                                // than 32 distinct slots. With more than 128 peers the floor keeps
                                // it at 1 draw each.
                                Buckets2[rnd.Next(0, BucketCount)] = activePeer;
                            }
                        }
                    }

                    // Publishes the new lists and table. The exchanged-out versions become the
                    // scratch space for the next rebuild.
                    ActiveConsumers2 = Interlocked.Exchange(ref ActiveConsumers, ActiveConsumers2);
                    SecondaryConsumers2 = Interlocked.Exchange(ref SecondaryConsumers, SecondaryConsumers2);
                    FallbackConsumers2 = Interlocked.Exchange(ref FallbackConsumers, FallbackConsumers2);
                    Buckets2 = Interlocked.Exchange(ref Buckets, Buckets2);
                }
            }
        }

        /// <summary>
        /// Maps each routing key to its cached P2P targets, with a concurrency level of at least 8
        /// and an initial capacity of 31.
        /// </summary>
        private readonly ConcurrentDictionary<string, P2PRoutingInfo> P2PRouting = new(Environment.ProcessorCount.Clamp(8, int.MaxValue), 31);
        /// <summary>
        /// A double-buffered set of routing keys to look up. Senders add to the current set under
        /// its lock; the updater swaps the two sets and drains the old one under the same lock, so
        /// a key added just before the swap is not lost.
        /// </summary>
        private HashSet<string> requestP2PRoutingInfo = new();
        private HashSet<string> requestP2PRoutingInfo2 = new();
        private HashSetTS<string> enableP2PForRoutingKeys = new();
        private readonly PeriodicWorker p2pRoutingInfoUpdater;

        /// <summary>
        /// The updater interval is 5 seconds plus a random offset between -1 and 1 second, which
        /// spreads the periodic routing requests of different producers. The restore task is waited
        /// on for at most 100 ms; after that the constructor returns while the exchange declaration
        /// may still be running.
        /// </summary>
        public Producer(ClientConnection ClientConnection, string ExchangeName) : base(ClientConnection)
        {
            this.ExchangeName = ExchangeName;
            timeoutMonitor = new(checkForTimeoutAndCancellations, TimespanEx.FromSeconds(3));
            if (ClientConnection.P2PMesh != null)
            {
                p2pRoutingInfoUpdater = new(p2pRoutingUpdaterHandler, TimespanEx.FromSeconds(5f + MathTools.GetRandomNumber(-1f, 1f)));
            }
            // block until we re-declare the exchange as Producer, or we get garbage
            Task.Run(RestoreComponent).Wait(100);
        }

        /// <inheritdoc/>
        protected override async Task<bool> __RestoreComponent(IConnection connection)
        {
            // Declares the exchange on the given connection's main channel. It returns false if
            // the component is closed, if the response is missing or unsuccessful, or if an
            // exception is thrown.
            try
            {
                if (!IsOpen)
                    return false;
                DeclareExchangeRequest req = new() { ExchangeName = ExchangeName };
                var resp = await connection.MainChannel.SendRequestAsync<DeclareExchangeResponse>(req).ConfigureAwait(false);
                if (resp == null || !resp.IsSuccess)
                    return false;
                return true;
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, "Producer RestoreComponent() unhandled exception");
                return false;
            }
        }

        /// <summary>
        /// Each tick may prune idle routing keys, then drops disposed peers, then asks the main
        /// channel for targets of every cached key and every newly requested key, and applies the
        /// answer. If the answer names a client that the mesh has not connected, the whole key
        /// leaves P2P and connections to its clients are requested. Ranking runs only on ticks that
        /// get as far as applying an answer.
        /// </summary>
        private async ValueTask p2pRoutingUpdaterHandler(CancellationToken ct)
        {
            // drop routing info that has not been used for a while
            ____p2pTimeoutCnt++;
            if (____p2pTimeoutCnt > 5)
            {
                ____p2pTimeoutCnt = 0;
                var cutoffAt = TimespanEx.GetTimeStamp() - TimespanEx.FromMinutes(5);
                // Removes routing keys not used for sending within the last 5 minutes, measured by
                // LastUsedAt.
                P2PRouting.RemoveWhere(kv => kv.Value.LastUsedAt < cutoffAt);
            }

            // force a full refresh every now and then
            if (____p2pTimeoutCnt == 0)
            {
                foreach (var (_, rkInfo) in P2PRouting)
                    rkInfo.LastHashCode = 0;
            }

            foreach (var rkInfo in P2PRouting.Values)
            {
                // make sure no dead p2p peers are there
                bool removedPeers = false;
                // Clients whose mesh peer is disposed are removed. Clearing the hash code makes
                // this same tick's request ask for the key's full targets.
                foreach (var queue in rkInfo.BroadcastQueues.Values)
                    removedPeers |= queue.Clients.RemoveWhere(c => c.Value.Peer.IsDisposed) > 0;
                foreach (var queue in rkInfo.SharedQueues.Values)
                    removedPeers |= queue.Clients.RemoveWhere(c => c.Value.Peer.IsDisposed) > 0;
                if (removedPeers)
                    rkInfo.LastHashCode = 0;
            }

            // ask for any p2p peers that we have active queues for
            {
                // After the swap, new sends add keys to the other set while this one is drained.
                MathTools.Swap(ref requestP2PRoutingInfo, ref requestP2PRoutingInfo2);
                var queuesToUpdate = requestP2PRoutingInfo2;
                // The request carries every cached key with its last hash code, plus each newly
                // requested key not yet cached with code 0.
                var routingKeys = P2PRouting.ToDictionaryEx(kv => kv.Key, kv => kv.Value.LastHashCode);

                lock (queuesToUpdate)
                {
                    foreach (var queueName in queuesToUpdate)
                    {
                        if (!P2PRouting.ContainsKey(queueName))
                            routingKeys.Add(queueName, 0);
                    }
                    queuesToUpdate.Clear();
                }

                // With nothing cached and nothing requested, no request is sent on this tick.
                if (routingKeys.Count == 0)
                    return;

                // ask for the queue we want, against the main channel
                var cc = ClientConnection.ActiveMainChannel;
                if (cc == null || !cc.IsOpen)
                    return;

                var req = new Messages.GetRoutingTargets.Request()
                {
                    ExchangeName = ExchangeName,
                    RoutingKeys = routingKeys,
                };
                var svcTasks = await cc.SendRequestAsync<Messages.GetRoutingTargets.Response>(req);
                if (svcTasks == null || !svcTasks.IsSuccess)
                    return;

                // An empty answer clears all P2P routing, and sends then go through the exchange
                // until new targets arrive.
                if (svcTasks.RoutingTargets == null || svcTasks.RoutingTargets.Count == 0)
                {
                    P2PRouting.Clear();
                    return;
                }

                //cleanup
                P2PRouting.RemoveWhere(e => !svcTasks.RoutingTargets.ContainsKey(e.Key));

                foreach (var (rkName, rkInfo) in svcTasks.RoutingTargets)
                {
                    if (rkInfo.NoModification)
                        continue;

                    // Every client of every broadcast and shared queue must already be connected
                    // in the mesh. If any is not, the key is removed and a peer connection is
                    // requested for each of its clients. Because the key is no longer cached, the
                    // next send with it queues it for lookup again.
                    if (!((rkInfo.BroadcastQueues?.Values?.All(q => q.Clients?.Keys?.All((cId) => ClientConnection.P2PMesh.HasConnectedClient(cId)) ?? true) ?? true)
                       && (rkInfo.SharedQueues?.Values?.All(q => q.Clients?.Keys?.All(cId => ClientConnection.P2PMesh.HasConnectedClient(cId)) ?? true) ?? true)))
                    {
                        // remove from P2P
                        P2PRouting.Remove(rkName);

                        // request new ones
                        if (rkInfo.SharedQueues != null)
                            foreach (var queueInfo in rkInfo.SharedQueues)
                            {
                                if (queueInfo.Value.Clients != null)
                                    foreach (var client in queueInfo.Value.Clients.Keys)
                                        ClientConnection?.P2PMesh?.RequestP2PPeer(client);
                            }
                        if (rkInfo.BroadcastQueues != null)
                            foreach (var group in rkInfo.BroadcastQueues)
                            {
                                if (group.Value.Clients != null)
                                    foreach (var client in group.Value.Clients.Keys)
                                        ClientConnection?.P2PMesh?.RequestP2PPeer(client);
                            }
                    }
                    else
                    {
                        // Double-checked creation under a lock, so two concurrent creators cannot
                        // both store a new entry for the same key.
                        var p2pRkInfo = P2PRouting.TryGetOrDefault(rkName);
                        if (p2pRkInfo == null)
                        {
                            lock (P2PRouting)
                            {
                                if (!P2PRouting.TryGetValue(rkName, out p2pRkInfo))
                                    P2PRouting[rkName] = p2pRkInfo = new P2PRoutingInfo();
                            }
                        }
                        // Stores the answer's hash code, which the next request sends back for
                        // comparison.
                        p2pRkInfo.LastHashCode = rkInfo.HashCode;

                        // update queues
                        if (rkInfo.BroadcastQueues == null || rkInfo.BroadcastQueues.Count == 0)
                        {
                            p2pRkInfo.BroadcastQueues.Clear();
                        }
                        else
                        {
                            // Queues missing from the answer are removed, and the listed ones are
                            // merged in one by one.
                            p2pRkInfo.BroadcastQueues.RemoveWhere(kv => !rkInfo.BroadcastQueues.ContainsKey(kv.Key));
                            foreach (var (queueName, queueInfo) in rkInfo.BroadcastQueues)
                                _processQueue(ClientConnection.P2PMesh, p2pRkInfo.BroadcastQueues, queueName, queueInfo);
                        }
                        if (rkInfo.SharedQueues == null || rkInfo.SharedQueues.Count == 0)
                        {
                            p2pRkInfo.SharedQueues.Clear();
                        }
                        else
                        {
                            p2pRkInfo.SharedQueues.RemoveWhere(kv => !rkInfo.SharedQueues.ContainsKey(kv.Key));
                            foreach (var (queueName, queueInfo) in rkInfo.SharedQueues)
                                _processQueue(ClientConnection.P2PMesh, p2pRkInfo.SharedQueues, queueName, queueInfo);
                        }


                        // Merges one queue's clients into the cache. It creates the queue entry if
                        // needed, drops clients not listed, and adds listed clients for which the
                        // mesh returns a peer; existing entries are left unchanged.
                        static void _processQueue(
                                P2PMesh p2pMesh,
                                DictionaryTS<string, P2PRoutingQueueInfo> p2pRkInfoQueue,
                                string queueName,
                                Messages.GetRoutingTargets.Response.RoutingKeyTargetQueueInfo queueInfo)
                        {
                            // Blank queue names are ignored.
                            if (string.IsNullOrWhiteSpace(queueName))
                                return;
                            var queueObj = p2pRkInfoQueue.TryGetOrDefault(queueName);
                            if (queueObj == null)
                            {
                                lock (p2pRkInfoQueue)
                                {
                                    if (!p2pRkInfoQueue.TryGetValue(queueName, out queueObj))
                                        p2pRkInfoQueue[queueName] = queueObj = new P2PRoutingQueueInfo();
                                }
                            }

                            // remove dead queues
                            queueObj.Clients.RemoveWhere(kv => !queueInfo.Clients.ContainsKey(kv.Key));

                            // update / add queues
                            foreach (var (clientId, clientInfo) in queueInfo.Clients)
                            {
                                // Clients for which the mesh has no peer object are skipped until
                                // a later tick.
                                var p2pPeer = p2pMesh.GetClient(clientId);
                                if (p2pPeer != null)
                                {
                                    var client = queueObj.Clients.TryGetOrDefault(clientId);
                                    if (client == null)
                                    {
                                        lock (queueObj.Clients)
                                        {
                                            if (!queueObj.Clients.TryGetValue(clientId, out client))
                                                queueObj.Clients[clientId] = client = new P2PRoutingPeerInfo(p2pPeer, clientInfo.P2PRoutingKeyCode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Only shared queues are ranked, because sends reach every open client of a
                // broadcast queue.
                updateActiveClients();
            }
        }

        /// <summary>
        /// Re-ranks every cached shared queue. A failure in one queue is reported and does not stop
        /// the others.
        /// </summary>
        private void updateActiveClients()
        {
            try
            {
                foreach (var p2p in P2PRouting)
                {
                    if (p2p.Value.SharedQueues != null)
                        foreach (var queue in p2p.Value.SharedQueues.Values)
                        {
                            try
                            {
                                queue.UpdateActiveClient();
                            }
                            catch (Exception e)
                            {
                                DebugEx.Assert(e, "Exception caught while updating active client for queue");
                            }
                        }
                }
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, "Exception caught while updating active clients");
            }
        }


        /// <summary>
        /// Sends a message to the exchanges where it will be routed to its configured delivery queues based on the Routing Key
        /// </summary>
        /// <param name="message">The payload</param>
        /// <param name="routingKey">The "key" used to route the message</param>
        /// <param name="timeout">If specified and is successful, the message is guaranteed to be routed over one queue (it it has any subscribed/bound queues)</param>
        /// <param name="PreferredConsumer">A preferred consumer ClientId to route the message to</param>
        /// <param name="priority">Priority of the request</param>
        /// <returns></returns>
        public ValueTask<DeliveryInformation> SendMessageAsync(object message, string routingKey, TimespanEx? timeout = null,
            uint PreferredConsumer = 0, bool enableP2PForRoutingKey = false, MessagePriority priority = MessagePriority.NormalPriority)
        {
            // A byte array is sent as is with serializer 0. Any other object is converted with
            // ToJSON2 and sent with its runtime type and serializer 255. Early exit is off in both
            // cases.
            if (message is byte[] bytes)
                return SendMessageAsync(bytes, typeof(byte[]), routingKey, timeout, 0, PreferredConsumer, false, enableP2PForRoutingKey, priority);
            return SendMessageAsync(message.ToJSON2(), message.GetType(), routingKey, timeout, 255, PreferredConsumer, false, enableP2PForRoutingKey, priority);
        }

        /// <summary>
        /// Sends a message to the exchanges where it will be routed to its configured delivery queues based on the Routing Key
        /// </summary>
        /// <param name="message">The payload</param>
        /// <param name="msgType">The type of the payload/message (e.g. typeof(string))</param>
        /// <param name="routingKey">The "key" used to route the message</param>
        /// <param name="timeout">If specified and is successful, the message is guaranteed to be routed over one queue (it it has any subscribed/bound queues)</param>
        /// <param name="priority">Priority of the request</param>
        /// <returns></returns>
        public async ValueTask<DeliveryInformation> SendMessageAsync(byte[] message, Type msgType, string routingKey,
            TimespanEx? timeout = null, byte Serializer = 0, uint PreferredConsumer = 0,
            bool EarlyExit = false, bool enableP2PForRoutingKey = false, MessagePriority priority = MessagePriority.NormalPriority)
        {
            // The checks throw for a disposed producer and a null message, and return the shared
            // failed result when the component is closed.
            var con = ClientConnection;
            if (IsDisposed)
                throw new ObjectDisposedException(nameof(Producer));
            if (message == null || con == null)
                throw new ArgumentNullException(nameof(message));
            if (!IsOpen)
                return cached_Failed_Delivery;


            // A timeout of zero or less becomes the default timeout with early exit turned on. For
            // example, a timeout of 0 becomes 120 s with early exit.
            timeout ??= DefaultTimeout;
            if (timeout.Value.MillisecondsI <= 0)
            {
                timeout = DefaultTimeout;
                EarlyExit = true;
            }


            // The P2P path needs both a mesh and a routing key.
            if (ClientConnection.P2PMesh != null && routingKey != null)
            {
                // An unknown key containing '>' is never queued for lookup, so it always goes
                // through the exchange. Any other unknown key is queued, and its first sends use
                // the exchange until the updater has fetched its targets.
                if (!P2PRouting.TryGetValue(routingKey, out var p2pRkInfo))
                {
                    // parse and ask for new one
                    if (!routingKey.Contains('>'))
                    {
                        // Lock on the set currently in use, which matches the updater's lock when
                        // it drains the swapped set.
                        var requested = requestP2PRoutingInfo;
                        lock (requested) // protect against exception
                            requested.Add(routingKey);
                        if (enableP2PForRoutingKey)
                            enableP2PForRoutingKeys.Add(routingKey);
                    }
                }
                else
                {
                    if (p2pRkInfo.SharedQueues != null || p2pRkInfo.BroadcastQueues != null)
                    {
                        // broadcast to all p2p broadcast queues and one (the best) of the shared queues
                        p2pRkInfo.LastUsedAt = TimespanEx.GetTimeStamp();

                        // Targets are collected into either one peer or a pooled list, so a send
                        // with a single target avoids taking a list from the pool.
                        List<P2PRoutingPeerInfo> peers = null;
                        try
                        {
                            int queueCount = 0;
                            P2PRoutingPeerInfo singlePeer = null;

                            var broadcastQueues = p2pRkInfo.BroadcastQueues;
                            var sharedQueues = p2pRkInfo.SharedQueues;
                            if (broadcastQueues != null)
                            {
                                // The first broadcast queue always goes into the list, with all of
                                // its open clients. Example: broadcast queues with 3, 1 and 1 open
                                // clients give a list of 3, then the second queue's client as the
                                // single peer, then that peer moved into the list and the third
                                // queue's client as the single peer. The merge step below moves
                                // that last one into the list as well, for 5 targets.
                                foreach (var queue in broadcastQueues.Values)
                                {
                                    // Once a list exists, a broadcast queue with at most one open
                                    // client becomes singlePeer, and any earlier one moves into the
                                    // list. Later code adds singlePeer to the list.
                                    if (peers != null && queue.Clients.Values.Where(p => p.IsOpen).Count() <= 1)
                                    {
                                        if (singlePeer != null)
                                            peers.Add(singlePeer);
                                        singlePeer = queue.Clients.Values.Where(p => p.IsOpen).FirstOrDefault();
                                    }
                                    else
                                    {
                                        // create list
                                        prepareUnusedPeerList(ref peers);
                                        peers.AddFromSource(queue.Clients.Values.Where(p => p.IsOpen));
                                    }
                                    queueCount++;
                                }
                            }
                            if (sharedQueues != null)
                            {
                                foreach (var queue in sharedQueues.Values)
                                {
                                    // Each shared queue contributes at most one peer, chosen with
                                    // the preferred consumer. The first one becomes the single
                                    // peer if none is set yet, and the rest go into the list. A
                                    // queue with no usable peer is not counted.
                                    var peer = queue.GetActiveClient(PreferredConsumer);
                                    if (peer != null)
                                    {
                                        if (singlePeer == null)
                                        {
                                            singlePeer = peer;
                                        }
                                        else
                                        {
                                            // create list
                                            prepareUnusedPeerList(ref peers);

                                            peers.Add(peer);
                                        }
                                        queueCount++;
                                    }
                                }
                            }
                            // When a list exists, the single peer joins it, so every target is
                            // sent through the same parallel path.
                            if (peers != null && peers.Count > 0 && singlePeer != null)
                            {
                                peers.Add(singlePeer);
                                singlePeer = null;
                            }

                            // sanity check
                            int success = 0;
                            if ((peers != null && peers.Count != 0) || singlePeer != null)
                            {
                                if (singlePeer != null)
                                {
                                    //direct send
                                    try
                                    {
                                        // A lone target is sent directly. A failed send is
                                        // swallowed, which leaves the success count at zero and
                                        // leads to exchange routing below.
                                        var p2p = singlePeer.Peer;
                                        var msg = p2p.CreateP2pQueueMessage(singlePeer.P2PRoutingKeyCode, message, msgType, 0, 0, Serializer, false);
                                        await p2p.SendQueueMessageAsync(msg, CancellationToken.None, priority);
                                        success++;
                                        Interlocked.Increment(ref singlePeer.RequestCountInWindow);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else if (peers != null)
                                    await ParallelEx.AsyncConsumptionList(peers, async (peer) =>
                                    {
                                        // Each target is sent concurrently. The success count and
                                        // the peer's request counter are incremented atomically,
                                        // and a failing peer only reduces the success count.
                                        if (peer != null)
                                        {
                                            try
                                            {
                                                var p2p = peer.Peer;
                                                var msg = p2p.CreateP2pQueueMessage(peer.P2PRoutingKeyCode, message, msgType, 0, 0, Serializer, false);
                                                await p2p.SendQueueMessageAsync(msg, CancellationToken.None, priority);
                                                Interlocked.Increment(ref success);
                                                Interlocked.Increment(ref peer.RequestCountInWindow);
                                            }
                                            catch
                                            {

                                            }
                                        }
                                    });

                            }

                            // One successful peer is enough to report success.
                            // DeliveredToQueuesCount counts every broadcast queue, even one with
                            // no open clients, but only shared queues that yielded a peer. If no
                            // peer succeeded, the message is resent through the exchange.
                            if (success > 0)
                            {
                                return new DeliveryInformation()
                                {
                                    IsSuccess = true,
                                    DeliveredToConsumerEstimationCount = success,
                                    DeliveredToQueuesCount = queueCount,
                                };
                            }
                        }
                        finally
                        {
                            // The pooled list is returned on every path out of the P2P block,
                            // including exceptions.
                            if (peers != null)
                                cached_List_Peers.Recycle(peers);
                        }
                    }
                }
            }

            // fallback routing
            return await con.SendMessageExAsync(ExchangeName, routingKey, message, msgType, replyTo: default,
                Serializer: Serializer, PreferredConsumer: PreferredConsumer, EarlyExit: EarlyExit, timeout: timeout, priority: priority).ConfigureAwait(false);

            // Takes a list from the pool only the first time one is needed during a send.
            static void prepareUnusedPeerList(ref List<P2PRoutingPeerInfo> peers)
            {
                if (peers != null)
                    return;
                peers = cached_List_Peers.GetRawObject();
            }
        }

        /// <summary>
        /// Sends a request message to the exchanges where it is expected to be routed to a single delivery queue based on the Routing Key and that it will be processed by an Consumer
        /// </summary>
        /// <typeparam name="TResp">The type of the expected response used for type casting and deserialization</typeparam>
        /// <param name="message">The payload</param>
        /// <param name="routingKey">The "key" used to route the message</param>
        /// <param name="timeout">If the consumer does not respond within this interval, an exception is thrown. If the Consumer works longer, instead of sending the response it needs to inform the producer with ProgressReport() messages</param>
        /// <param name="cancellationToken">Token used to cancel the request</param>
        /// <param name="preferredConsumer">A preferred consumer ClientId to route the message to</param>
        /// <param name="earlyExit"></param>
        /// <param name="progressReport"></param>
        /// <param name="priority">Priority of the request</param>
        /// <returns></returns>
        public ValueTask<TResp> CallAsync<TResp>(object message, string routingKey, CancellationToken cancellationToken, TimespanEx? timeout = null,
            uint preferredConsumer = 0, bool earlyExit = false, OnProgressReportDelegate progressReport = null, bool enableP2PForRoutingKey = false, bool doNotUseP2P = false, MessagePriority priority = MessagePriority.NormalPriority)
                where TResp : class
        {
            // Same conversion as SendMessageAsync: raw byte arrays use serializer 0, and other
            // objects use ToJSON2 with their runtime type and serializer 255. Delivery retries
            // stay at 0.
            if (message is byte[] bytes)
                return CallAsync<TResp>(bytes, typeof(byte[]), routingKey, cancellationToken, timeout, 0, preferredConsumer: preferredConsumer, earlyExit: earlyExit, progressReport: progressReport, enableP2PForRoutingKey: enableP2PForRoutingKey, doNotUseP2P: doNotUseP2P, priority: priority);
            return CallAsync<TResp>(message.ToJSON2(), message.GetType(), routingKey, cancellationToken, timeout, 255, preferredConsumer: preferredConsumer, earlyExit: earlyExit, progressReport: progressReport, enableP2PForRoutingKey: enableP2PForRoutingKey, doNotUseP2P: doNotUseP2P, priority: priority);
        }

        /// <summary>
        /// Sends a request message to the exchanges where it is expected to be routed to a single delivery queue based on the Routing Key and that it will be processed by an Consumer
        /// </summary>
        /// <typeparam name="TResp">The type of the expected response used for type casting and deserialization</typeparam>
        /// <param name="message">The payload</param>
        /// <param name="msgType">The type of the payload/message (e.g. typeof(string))</param>
        /// <param name="routingKey">The "key" used to route the message</param>
        /// <param name="timeout">If the consumer does not respond within this interval, an exception is thrown. If the Consumer works longer, instead of sending the response it needs to inform the producer with ProgressReport() messages</param>
        /// <param name="cancellationToken">Token used to cancel the request</param>
        /// <param name="deliveryRetries">how many times the delivery should be repeated in case of NAK</param>
        /// <param name="deliveryRetryTimeout">the timeout between each retry</param>
        /// <param name="preferredConsumer">A preferred consumer ClientId to route the message to</param>
        /// <param name="earlyExit"></param>
        /// <param name="progressReport"></param>
        /// <param name="priority">Priority of the request</param>
        /// <returns></returns>
        public async ValueTask<TResp> CallAsync<TResp>(byte[] message, Type msgType, string routingKey, CancellationToken cancellationToken, TimespanEx? timeout = null, byte serializer = 0,
            int deliveryRetries = 0, TimespanEx? deliveryRetryTimeout = null, uint preferredConsumer = 0,
            bool earlyExit = false, OnProgressReportDelegate progressReport = null, bool enableP2PForRoutingKey = false, bool doNotUseP2P = false, MessagePriority priority = MessagePriority.NormalPriority)
                where TResp : class
        {
            // A call counts as cancellable when its token can be cancelled. That enables the
            // sliding deadline, lets a cancellable call run without an absolute timeout, and has
            // cancellations sent to the consumer.
            bool cancellable = cancellationToken.CanBeCanceled;

            if (message == null)
                throw new ArgumentException(nameof(message));

            // we cannot wait for response on exchanges that ignore the replyTo
            // because the consumer can not find out where to send a response
            if (IsDisposed)
                throw new ObjectDisposedException(nameof(Producer));
            if (!IsOpen)
                throw new DeliveryFailedException("not open");
            // Only a non-cancellable call without a timeout gets the default. A cancellable call
            // without one relies on the sliding deadline that status updates keep moving forward.
            if (timeout == null && !cancellable)
                timeout = DefaultTimeout;
            // A timeout below -1 ms is used as its positive value, so -5000 becomes 5000 ms. A
            // timeout of 0 or -1 means no absolute deadline for a cancellable call and the default
            // timeout otherwise. Every non-positive timeout also turns on early exit.
            if (timeout != null && timeout.Value.MillisecondsI <= 0)
            {
                timeout = timeout.Value.MillisecondsI < -1
                    ? TimespanEx.FromMilliseconds(-timeout.Value.MillisecondsI) // negate! it's negative...
                    : cancellable
                        ? null
                        : DefaultTimeout;
                earlyExit = true;
            }

            // get a new correlationId
            ulong correlationId = (ulong)Interlocked.Increment(ref correlationId_cnt);
            if (correlationId == 0)
                correlationId = (ulong)Interlocked.Increment(ref correlationId_cnt);

            // The pooled state returns to the pool when the method exits, which is after the
            // finally block below has removed it from pending.
            using var lifetime = cached_rcp_call_info.GetObject();

            var req = lifetime.Object;
            req.isBroadcast = false;
            req.CorrelationId = correlationId;
            req.IsCancellable = cancellable;
            req.CancellationToken = cancellationToken;
            req.progressReport = progressReport;


            _responseInfo r = default;
            bool useFallbackRouting = true;

            try
            {
                // P2P is tried only when the routing key is known to have no broadcast queues and
                // exactly one shared queue, and that queue yields a usable peer. Every other case
                // goes straight to exchange routing.
                if (routingKey != null && ClientConnection.P2PMesh != null && !doNotUseP2P)
                {
                    if (!P2PRouting.TryGetValue(routingKey, out var p2pRkInfo))
                    {
                        if (!routingKey.Contains('>'))
                        {
                            var requested = requestP2PRoutingInfo;
                            lock (requested) // protect against exception
                                requested.Add(routingKey);
                            if (enableP2PForRoutingKey)
                                enableP2PForRoutingKeys.Add(routingKey);
                        }
                    }
                    else if ((p2pRkInfo.BroadcastQueues == null || p2pRkInfo.BroadcastQueues.Count == 0) && (p2pRkInfo.SharedQueues != null && p2pRkInfo.SharedQueues.Count == 1))
                    {
                        p2pRkInfo.LastUsedAt = TimespanEx.GetTimeStamp();

                        var queue = p2pRkInfo.SharedQueues?.FirstOrDefault().Value;
                        if (queue != null)
                        {
                            var peer = queue.GetActiveClient(preferredConsumer);
                            if (peer != null)
                            {
                                // Continuations run asynchronously, so completing the result from
                                // the delivery callback or from inside the monitor's lock does not
                                // run this method's continuation inline on that thread.
                                var cbCompletionSource = new TaskCompletionSource<_responseInfo>(TaskCreationOptions.RunContinuationsAsynchronously);
                                var cbTask = cbCompletionSource.Task;

                                req.TimedOut = false;
                                req.SingleResponse = cbCompletionSource;
                                // The call is registered before the send, so a reply that arrives
                                // quickly still finds its entry.
                                pending[correlationId] = req;

                                bool p2pSuccess = false;

                                try
                                {
                                    var p2p = peer.Peer;
                                    // The component id and correlation id let the consumer's reply
                                    // be routed back to HandleDeliveryCb, and the cancellable flag
                                    // is passed along with them.
                                    var msg = p2p.CreateP2pQueueMessage(peer.P2PRoutingKeyCode, message, msgType, ComponentId, correlationId, serializer, cancellable);
                                    await p2p.SendQueueMessageAsync(msg, cancellationToken, priority);
                                    p2pSuccess = true;
                                    Interlocked.Increment(ref peer.RequestCountInWindow);
                                } catch
                                {
                                }

                                if (p2pSuccess)
                                {
                                    // Deadlines are set only after the send succeeded. Until then
                                    // the monitor sees both deadlines as null and leaves the call
                                    // alone. A null timeout leaves the absolute deadline null.
                                    lock (req)
                                    {
                                        var now = TimespanEx.GetTimeStamp();
                                        req.AbsoluteTimeoutAt = now + timeout;
                                        if (cancellable)
                                            req.SlidingTimeoutAt = now + DefaultCancellableRequestUpdateTimeout;
                                    }


                                    // if we have already received it since we added the entry, no need to wait
                                    if (cbTask.IsCompleted)
                                        r = cbTask.Result;
                                    else
                                        r = await cbTask.ConfigureAwait(false);

                                    // The exchange is used only if the P2P wait timed out without
                                    // any status update. Example: a silent peer lets the monitor
                                    // time the call out, and the request is then resent through
                                    // the exchange with fresh deadlines. If a status update had
                                    // arrived, the timeout returns null instead.
                                    useFallbackRouting = req.TimedOut && !req.ReceivedConsumerInfo;
                                }
                                else // reset consumer
                                {
                                    // The abandoned completion source is detached and cancelled,
                                    // and the exchange path installs a fresh one.
                                    req.SingleResponse = null;
                                    cbCompletionSource.TrySetCanceled();
                                }
                            }

                            // if false, we should fallback to normal routing
                        }

                    }
                }

                if (useFallbackRouting)
                {
                    // A fresh completion source, and the consumer info is cleared, so only status
                    // updates for the resent request can address a cancellation.
                    var cbCompletionSource = new TaskCompletionSource<_responseInfo>(TaskCreationOptions.RunContinuationsAsynchronously);
                    var cbTask = cbCompletionSource.Task;
                    req.TimedOut = false;
                    req.SingleResponse = cbCompletionSource;
                    req.ReceivedConsumerInfo = false;
                    req.ConsumerInfo = default;
                    pending[correlationId] = req;

                    bool delivered = false;
                    // Up to deliveryRetries + 1 attempts are made, each with the default timeout
                    // rather than the caller's. A failed attempt waits for deliveryRetryTimeout,
                    // or 2 s when it is not given, including after the last attempt. Example:
                    // deliveryRetries 2 allows 3 sends.
                    for (int deliveryReqTries = 0; deliveryReqTries <= deliveryRetries; deliveryReqTries++)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        var delivery = await ClientConnection.SendMessageExAsync(ExchangeName, routingKey, message, msgType,
                    cancellationToken, timeout: DefaultTimeout, replyTo: new ReplyInfo() { ClientId = ClientConnection.ClientId, ComponentId = this.ComponentId, CorrelationId = correlationId },
                    Serializer: serializer, PreferredConsumer: preferredConsumer, EarlyExit: earlyExit, CancellableMessage: cancellable, priority: priority).ConfigureAwait(false);

                        // A missing exchange, binding or queue fails the call immediately with a
                        // specific exception instead of retrying.
                        if (delivery.ErrorCode == ExchangeMsgAck.ErrorCodes.ExchangeNotFound)
                            throw new ExchangeNotFoundException(ExchangeName);
                        if (delivery.ErrorCode == ExchangeMsgAck.ErrorCodes.BindingNotFound)
                            throw new BindingNotFoundException(routingKey);
                        if (delivery.ErrorCode == ExchangeMsgAck.ErrorCodes.QueueNotFound)
                            throw new QueueNotFoundException(routingKey);

                        // When no queue received the message, the method returns null at once
                        // without waiting for a reply.
                        if (delivery.DeliveredToQueuesCount == 0) // if zero, then hander() was not registered for this message. Don't wait for response...
                            return null; // zero deliveries         
                        else if (delivery.IsSuccess)
                        {
                            delivered = true;
                            break;
                        }
                        else
                            await Task.Delay((deliveryRetryTimeout ?? TimespanEx.Seconds_2).MillisecondsI).ConfigureAwait(false);
                    }

                    if (!delivered)
                        throw new DeliveryFailedException();

                    // The deadlines are measured from the moment delivery was confirmed, so the
                    // time spent on delivery retries does not count against them.
                    lock (req)
                    {
                        var now = TimespanEx.GetTimeStamp();
                        req.AbsoluteTimeoutAt = now + timeout;
                        if (cancellable)
                            req.SlidingTimeoutAt = now + DefaultCancellableRequestUpdateTimeout;
                    }

                    // if we have already received it since we added the entry, no need to wait
                    if (cbTask.IsCompleted)
                        r = cbTask.Result;
                    else
                        r = await cbTask.ConfigureAwait(false);

                }
            }
            finally
            {
                // Runs on every path, including throws and early returns, so no entry outlives its
                // call.
                pending.Remove(correlationId);
            }

            // A null payload means the monitor expired the call.
            if (r.Payload == null) // no response arrived in time
                return null;


            // A byte array is returned without conversion. RPCResponseInfo comes from the pool,
            // and the caller should hand it back through RecycleRPCResponseInfo.
            if (typeof(TResp) == typeof(byte[]))
                return r.Payload as TResp;

            if (typeof(TResp) == typeof(RPCResponseInfo))
            {
                var resp = cached_RPCResponseInfo.GetRawObject();
                resp.Response = r.Payload;
                resp.ResponseType = r.ResponseType;
                resp.Serializer = r.Serializer;
                resp.Msg = r.Msg;
                return resp as TResp;
            }

            // JSON is read as TResp when the response type is unknown or matches exactly. It is
            // read as the sent type and cast when that type derives from TResp, and the result is
            // null for any other type.
            if (r.ResponseType == null || typeof(TResp) == r.ResponseType)
                return r.Payload.FromJSON<TResp>();

            if (typeof(TResp).IsAssignableFrom(r.ResponseType))
                return r.Payload.FromJSON(r.ResponseType) as TResp;

            return default; // failed to convert to the given response type
        }

        /// <summary>
        /// Sends the cancellation over the best transmit channel to the consumer. Nothing is sent
        /// when the consumer id is invalid or no channel exists. The monitor starts this without
        /// awaiting it.
        /// </summary>
        private async Task _SendRequestCancellation(ulong correlationId, ClientUID consumerId, uint consumerComponentId)
        {
            var consumer = ClientConnection.GetBestTxChannel(consumerId);
            if (consumerId.IsValid() && consumer != null)
                await consumer.SendMessageAsync(new RequestCancelationMsg()
                {
                    ConsumerClientId = consumerId,
                    ConsumerComponentId = consumerComponentId,
                    ReplyTo = new ReplyInfo()
                    {
                        ClientId = this.ClientConnection.ClientId,
                        ComponentId = this.ComponentId,
                        CorrelationId = correlationId,
                    }
                });
        }

        /// <summary>
        /// Sends a request message to the exchanges where it is expected to be routed to all delivery queue's bound based on the Routing Key
        /// </summary>
        /// <typeparam name="TResp">The type of the expected responses used for type casting and deserialization</typeparam>
        /// <param name="message">The payload</param>
        /// <param name="routingKey">The "key" used to route the message</param>
        /// <param name="timeout">How long to wait for responses before returning all these received</param>
        /// <param name="earlyExit"></param>
        /// <param name="cancellationToken">Token used to cancel the request</param>
        /// <param name="responseLimit">The maximum amount of responses to return</param>
        /// <returns></returns>
        public ValueTask<IEnumerable<TResp>> BroadcastCallAsync<TResp>(object message, string routingKey, CancellationToken cancellationToken, TimespanEx? timeout = null, bool earlyExit = false,
            int responseLimit = 1024, bool enableP2PForRoutingKey = false)
                where TResp : class
        {
            // Uses the same conversion as the other overloads: raw bytes with serializer 0,
            // otherwise ToJSON2 with serializer 255.
            if (message is byte[] bytes)
                return BroadcastCallAsync<TResp>(bytes, typeof(byte[]), routingKey, cancellationToken, timeout, 0, earlyExit, responseLimit, enableP2PForRoutingKey: enableP2PForRoutingKey);
            return BroadcastCallAsync<TResp>(message.ToJSON2(), message.GetType(), routingKey, cancellationToken, timeout, 255, earlyExit, responseLimit, enableP2PForRoutingKey: enableP2PForRoutingKey);
        }

        /// <summary>
        /// Sends a request message to the exchanges where it is expected to be routed to all delivery queue's bound based on the Routing Key
        /// </summary>
        /// <typeparam name="TResp">The type of the expected responses used for type casting and deserialization</typeparam>
        /// <param name="message">The payload</param>
        /// <param name="msgType">The type of the payload/message (e.g. typeof(string))</param>
        /// <param name="routingKey">The "key" used to route the message</param>
        /// <param name="cancellationToken">Token used to cancel the request</param>
        /// <param name="timeout">How long to wait for responses before returning all these received</param>
        /// <param name="responseLimit">The maximum amount of responses to return</param>
        /// <returns></returns>
        public async ValueTask<IEnumerable<TResp>> BroadcastCallAsync<TResp>(byte[] message, Type msgType, string routingKey, CancellationToken cancellationToken, TimespanEx? timeout = null,
            byte serializer = 0, bool earlyExit = false, int responseLimit = 1024, bool enableP2PForRoutingKey = false)
                where TResp : class
        {
            // we cannot wait for response on exchanges that ignore the replyTo
            // because the consumer can not find out where to send a response
            if (!IsOpen || message == null || IsDisposed)
                return null;

            // The timeout is handled as in CallAsync without the cancellable branch: values below
            // -1 ms are negated, 0 and -1 become the default timeout, and early exit is turned on
            // for all of them.
            timeout ??= DefaultTimeout;
            if (timeout.Value.MillisecondsI <= 0)
            {
                timeout = timeout.Value.MillisecondsI < -1
                    ? TimespanEx.FromMilliseconds(-timeout.Value.MillisecondsI) // negate! it's negative...
                    : DefaultTimeout;
                earlyExit = true;
            }

            var correlationId = (ulong)Interlocked.Increment(ref correlationId_cnt);
            if (correlationId == 0)
                correlationId = (ulong)Interlocked.Increment(ref correlationId_cnt);

            // The call state is pooled and registered before the send, with a fresh collection
            // that receives each reply in order.
            using var reqWrap = cached_rcp_call_info.GetObject();

            var req = reqWrap.Object;
            req.isBroadcast = true;
            req.CorrelationId = correlationId;
            req.MultiResponse = new();
            req.CancellationToken = cancellationToken;
            pending[correlationId] = req;

            List<_responseInfo> rsp = new();
            try
            {
                var delivery = await ClientConnection.SendMessageExAsync(ExchangeName, routingKey, message, msgType,
            cancellationToken, timeout: DefaultTimeout, replyTo: new ReplyInfo() { ClientId = ClientConnection.ClientId, ComponentId = this.ComponentId, CorrelationId = correlationId },
            Serializer: serializer, EarlyExit: earlyExit).ConfigureAwait(false);


                // A failed delivery returns null rather than throwing.
                if (!delivery.IsSuccess)
                    return null;

                // The number of replies to wait for is the estimated consumer count clamped to the
                // range from 0 to responseLimit. For example, 5 consumers with a limit of 3 waits
                // for 3 replies, and zero returns null at once.
                var count = delivery.DeliveredToConsumerEstimationCount.Clamp(0, responseLimit);
                if (count == 0)
                    return null;

                // The deadline starts after delivery. When it passes, the monitor adds an empty
                // entry, which ends the loop below early with the replies received so far.
                if (timeout != null)
                    lock (req)
                        req.AbsoluteTimeoutAt = TimespanEx.GetTimeStamp() + timeout.Value;

                // Each Take waits for the next reply, and an empty payload stops collection.
                for (int i = 0; i < count; i++)
                {
                    var r = await req.MultiResponse.Take();
                    if (r.Payload != null)
                        rsp.Add(r);
                    else
                        break;
                }
            }
            finally
            {
                pending.Remove(correlationId);
            }

            if (rsp == null || rsp.Count == 0)  // no response arrived in time
                return null;

            // Replies are converted as in CallAsync, but RPCResponseInfo objects here are new
            // allocations rather than pooled ones. Replies whose type does not fit TResp become
            // null items in the list.
            if (typeof(TResp) == typeof(byte[]))
                return rsp.Select(r => r.Payload as TResp).ToList();
            if (typeof(TResp) == typeof(RPCResponseInfo))
                return rsp.Select(r => new RPCResponseInfo()
                {
                    Response = r.Payload,
                    ResponseType = r.ResponseType,
                    Serializer = r.Serializer,
                    Msg = r.Msg,
                } as TResp).ToList();


            return rsp.Select(r =>
            {
                if (r.ResponseType == null || typeof(TResp) == r.ResponseType)
                    return r.Payload.FromJSON<TResp>();
                else if (typeof(TResp).IsAssignableFrom(r.ResponseType))
                    return r.Payload.FromJSON(r.ResponseType) as TResp;
                return default;
            }).ToList();
        }

        /// <summary>
        /// Updates a pending call from a consumer's status report. Reports for unknown correlation
        /// ids are ignored.
        /// </summary>
        internal void HandleRequestStatusUpdate(ClientUID consumerId, uint consumerComponentId, ulong correlationId, byte segNo, byte progress, byte state, string status)
        {
            // find pending request
            if (!pending.TryGetValue(correlationId, out var req))
                return;

            // Only calls that have a sliding deadline get it extended. For example, with the 30 s
            // window, a report at t=40 moves the deadline to 70.
            if (req.SlidingTimeoutAt != null)
            {
                var newSlidingTimeout = TimespanEx.GetTimeStamp() + DefaultCancellableRequestUpdateTimeout;
                lock (req)
                {
                    req.SlidingTimeoutAt = newSlidingTimeout;
                }
            }

            // save consumer info
            if (!req.ReceivedConsumerInfo)
            {
                // The first report fixes the consumer that a later cancellation is addressed to.
                req.ConsumerInfo = (consumerId, consumerComponentId);
                req.ReceivedConsumerInfo = true;
            }

            // check report info
            if (req.Progress != progress || req.State != state || req.Status != status)
            {
                // new report info, inform handler if we have one
                req.Progress = progress;
                // The handler runs on the thread pool with the new values and is not awaited, so a
                // slow handler does not hold up message handling.
                req.State = state;
                req.Status = status;

                var cb = req?.progressReport;
                if (cb != null)
                {
                    _ = Task.Run(() => cb(progress, state, status));
                }
            }
        }

        /// <summary>
        /// Internal
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="payloadType"></param>
        internal RxHandlerResult HandleDeliveryCb(QueueMsg msg, Type payloadType)
        {
            // to tag as response
            try
            {
                // The reply must be addressed to this client and component, or it is dropped.
                if (msg.ReplyTo.ClientId != ClientConnection.ClientId
                    || msg.ReplyTo.ComponentId != ComponentId
                    || msg.ReplyTo.ClientId != ClientConnection.ClientId)
                    return RxHandlerResult.Drop;

                // Replies arriving after their call finished or expired find no entry and are
                // dropped.
                rcp_call_info req = null;
                if ((!pending.TryGetValue(msg.ReplyTo.CorrelationId, out req) || req == null))
                    return RxHandlerResult.Drop;

                // For a single call the first reply wins and later ones are ignored; for a
                // broadcast call every reply is queued. The method returns Drop in every case,
                // including after a reply has been handed over.
                _responseInfo r = new(msg, payloadType);
                if (!req.isBroadcast)
                    req.SingleResponse?.TrySetResult(r);
                else
                    req.MultiResponse?.Add(r);
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, "RPC HandleDeliveryCallerCb failed");
            }

            return RxHandlerResult.Drop;
        }

        /// <summary>
        /// Creating a Stream
        /// </summary>
        /// <param name="RoutingKey">The routing key to find a responding consumer</param>
        /// <param name="Message">The message that indicates the request to opening a stream and what data with it.</param>
        /// <param name="Direction">The direction the producer is willing to play.</param>
        /// <param name="cancellationToken">Token used to cancel the request</param>
        /// <param name="Timeout">The timeout of the request of opening the stream</param>
        public async Task<Stream> CreateStream(string RoutingKey, object Message, StreamingDirection Direction, CancellationToken cancellationToken, TimespanEx? Timeout = null)
        {
            // Asks a consumer to open a stream through CallAsync, then opens it over the client
            // connection using the answer. It returns null when the component is closed or
            // disposed, when the answer is missing or rejected, when the client id is invalid, or
            // when the stream token is blank.
            if (!IsOpen || IsDisposed)
                return null;

            // inform the other end that we are creating a streaming channel
            var resp = await CallAsync<OpenStreamChannelAnswer>(Message, RoutingKey, cancellationToken, Timeout).ConfigureAwait(false);
            if (resp == null || !resp.IsAccepted || !resp.ClientId.IsValid() || string.IsNullOrWhiteSpace(resp.StreamToken))
                return null;

            // open stream
            return await ClientConnection.OpenStream(resp, Direction, cancellationToken, Timeout).ConfigureAwait(false);
        }

        /// <summary>
        /// Creating a tunnel
        /// </summary>
        /// <param name="RoutingKey">The routing key to find a responding consumer</param>
        /// <param name="Message">The message that indicates the request to opening a stream and what data with it.</param>
        /// <param name="cancellationToken">Token used to cancel the request</param>
        /// <param name="Timeout">The timeout of the request of opening the tunnel</param>
        public async Task<TunnelChannel> CreateTunnel(string RoutingKey, object Message, CancellationToken cancellationToken, TimespanEx? Timeout = null)
        {
            // Same sequence as CreateStream, but it opens a tunnel and checks the tunnel token. It
            // returns null on any failed check.
            if (!IsOpen || IsDisposed)
                return null;

            // inform the other end that we are creating a tunnel channel
            var resp = await CallAsync<OpenTunnelAnswer>(Message, RoutingKey, cancellationToken, Timeout).ConfigureAwait(false);
            if (resp == null || !resp.IsAccepted || !resp.ClientId.IsValid() || string.IsNullOrWhiteSpace(resp.TunnelToken))
                return null;

            // open tunnel
            return await ClientConnection.OpenTunnel(resp, cancellationToken, Timeout).ConfigureAwait(false);
        }
    }
}
