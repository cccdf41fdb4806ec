/*
 * Tracks one push-hub client connection: its identity, routing and header data, and its pending
 * requests keyed by correlation id. Concrete subclasses supply Push, Cancel and the transport
 * teardown. Registering adds the client to the quantum space's group for its registered service
 * and writes its client id into a local app cache area with a five-minute sliding expiration;
 * unregistering reverses both. Disposal unregisters, notifies the service module of the disconnect
 * in the background, tears down the transport and then cancels the requests still pending.
 */
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Client;
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Prism.PushHub
{
	abstract class PushClient : IAsyncDisposable
	{
        public QuantumSpaceInfo QuantumSpace;

        public ClientConnectionTypes ConnectionType;
        public IClientConnectionInfo? ConnectionInfo;
        public string ClientId;

        public string IP;
        public int Port;

        public string Domain;
        public DomainInfo DomainInfo;

        public string ContentType;

        public SDK.ClientId.Serializers Serializer;

        public string ConnectionTypeStr;

        public string Registered_Service;
        public string Registered_Module;
        public string ConnectionQueryString;

        public Dictionary<string, Microsoft.Extensions.Primitives.StringValues> BaseHeaders;

        public string TopicPushClientIdRoutingKey;

        public readonly AsyncRef<uint> PreferredProducerId = new AsyncRef<uint>();

        public bool RestrictToService = true;

        /// <summary>
        /// Correlation id counter, seeded at a random value from -100000 up to but not including
        /// 100000, and advanced only inside CreateRequest's lock.
        /// </summary>
        private int __cidCnt = new Random().Next(-100000, 100000);
        public readonly DictionaryTS<CorrelationUID, RequestInfo> Requests = new();

        public sealed class RequestInfo
        {
            public readonly CorrelationUID CorrelationId;
            /// <summary>
            /// RunContinuationsAsynchronously keeps awaiting code from running inline on the thread
            /// that completes or cancels the request.
            /// </summary>
            public readonly TaskCompletionSource<byte[]> tcs = new TaskCompletionSource<byte[]>(TaskCreationOptions.RunContinuationsAsynchronously);

            public RequestInfo(CorrelationUID CorrelationId)
            {
                this.CorrelationId = CorrelationId;
            }
        }

        /// <summary>
        /// The base test only reflects disposal; subclasses may override it with transport state.
        /// </summary>
        public virtual bool IsConnected => !IsDisposed;

        public bool IsRegistered { get; protected set; } = false;
        public bool IsDisposed { get; private set; } = false;

        public abstract Task<bool> Push(string? topic, byte[] message, Dictionary<SDK.ClientId.Serializers, byte[]> messages, CorrelationUID correlationId, CancellationToken cancellationToken);
        public abstract Task<bool> Cancel(CorrelationUID correlationId);

        public RequestInfo CreateRequest()
        {
            // Locking on the client keeps two callers from picking the same id between the
            // ContainsKey check and the insert.
            lock (this)
            {
                CorrelationUID id;
                // Skips ids that fail IsValid or are already in use; for example, with the counter
                // at 5 and id 5 pending, the loop moves on and takes 6.
                do
                {
                    id = new CorrelationUID(__cidCnt++);
                } while (!id.IsValid() || Requests.ContainsKey(id));

                var req = new RequestInfo(id);
                Requests[id] = req;

                return req;
            }
        }

        protected abstract ValueTask __DisposeAsync(bool isDisconnecting);

        public void RemoveRequest(RequestInfo? req)
        {
            // A null request is ignored, so the overload below can pass a failed lookup straight
            // through.
            if (req is null)
                return;

            Requests.Remove(req.CorrelationId);
            // Cancelling a still-pending completion source hands every awaiter a cancellation; a
            // request that already completed keeps its result.
            if (req.tcs is { } && !req.tcs.Task.IsCompleted)
            {
                try { req.tcs.TrySetCanceled(); } catch { }
            }
        }

        public void RemoveRequest(CorrelationUID cid)
        {
            RemoveRequest(Requests.TryGetOrDefault(cid));
        }

        public async ValueTask Register()
        {
            // This unlocked test is only a shortcut; OnRegister checks again under the lock.
            if (!IsRegistered)
                await OnRegister();
        }

        protected virtual async ValueTask OnRegister()
        {
            var QuantumSpace = this.QuantumSpace;

            lock (this)
            {
                // Re-checked under the lock so concurrent Register calls add the client to its
                // group once; the flag is set before the group insert.
                if (IsRegistered) return;

                IsRegistered = true;

                lock (QuantumSpace.PushClientGroups)
                {
                    // Groups are keyed by service name alone, with the group name left null.
                    PushClientGroupKey key = new(Registered_Service,null);

                    if (!QuantumSpace.PushClientGroups.TryGetValue(key, out var set))
                        QuantumSpace.PushClientGroups.Add(key, set = new HashSetTS<PushClient>());

                    set.Add(this);
                }
            }

            // The cache write runs outside the locks because it is awaited; the entry maps this
            // client id to Registry.EntityId.
            string CentralCacheAreaName = "$sys$-pushhub";
            await QuantumSpace.AppCacheService.AddOrUpdate(CentralCacheAreaName, ClientId, Registry.EntityId, CancellationToken.None, GlowAppScope.Local).WithSlidingExpiration(TimeSpan.FromMinutes(5)).WaitForFullPropagation(false);
        }

        public async ValueTask UnRegister()
        {
            if (IsRegistered)
                await OnUnRegister();
        }

        protected virtual async ValueTask OnUnRegister()
        {
            var QuantumSpace = this.QuantumSpace;

            // The flag is cleared first, without a lock, so a later Register can add the client
            // again.
            IsRegistered = false;

            QuantumSpace.RemovePushHubConnectedClient(this.ClientId);

            PushClientGroupKey key = new(Registered_Service,null);

            lock (QuantumSpace.PushClientGroups)
            {
                if (QuantumSpace.PushClientGroups.TryGetValue(key, out var set))
                {
                    set.Remove(this);

                    // Empty groups are dropped, so the dictionary keeps only services that still
                    // have a client.
                    if (set.Count == 0)
                        QuantumSpace.PushClientGroups.Remove(key);
                }
            }

            string CentralCacheAreaName = "$sys$-pushhub";
            // A failed cache removal is reported through DebugEx.Assert instead of being thrown,
            // so disposal carries on.
            try { await QuantumSpace.AppCacheService.RemoveAsync(CentralCacheAreaName, ClientId, CancellationToken.None, GlowAppScope.Local); }
            catch (Exception ex) { DebugEx.Assert(ex, "Error while remove pushhub client"); }
        }

        public ValueTask DisposeAsync() => DisposeAsync(false);

        public async ValueTask DisposeAsync(bool isDisconnecting)
        {
            if (IsDisposed)
                return;

            IsDisposed = true;

            // OnUnRegister is called directly rather than through UnRegister, so group and cache
            // cleanup run even when the client was never registered.
            await OnUnRegister();

            string reqpath = $"{Registered_Service}/{Registered_Module}/Disconnected";

            // Fire-and-forget: the Disconnected request to the service module is retried up to
            // 1000 times, waiting about 3 to 6 seconds between tries, and it stops once an error
            // message contains 404 NotFound; disposal does not wait for it.
            Task.Run(async () =>
            {
                for (int i = 0; i < 1000; i++)
                {
                    try
                    {
                        await HubManager.RESTHandler(this, null, false, false, true, reqpath, ConnectionQueryString, null, null, BaseHeaders, ContentType, CancellationToken.None, PreferredProducerId);
                        break;
                    }
                    catch (Exception ext)
                    {
                        if (ext.Message != null && ext.Message.Contains("404 NotFound"))
                            return;

                        await Task.Delay(3000 + MathTools.GetRandomNumber(0, 3000));
                    }
                }
            }).IgnoreWarning();

            await Task.Delay(250);

            // Teardown errors are swallowed so the pending requests below still get cancelled.
            try { await __DisposeAsync(isDisconnecting); } catch { }

            // GetAndClear empties the request table, and each awaiter that is still pending
            // receives a cancellation.
            foreach (var req in Requests.GetAndClear())
            {
                try { req.Value.tcs.TrySetCanceled(); } catch { }
            }
        }
    }

    /// <summary>
    /// The key for PushClientGroups: equality and hashing cover both fields using ordinal string
    /// comparison, so a null GroupName equals only another null.
    /// </summary>
    public readonly struct PushClientGroupKey : IEquatable<PushClientGroupKey>
    {
        public readonly string ServiceName;
        public readonly string? GroupName;

        public PushClientGroupKey(string ServiceName, string GroupName)
        {
            this.ServiceName = ServiceName;
            this.GroupName = GroupName;
        }

        public override bool Equals(object? obj)
        {
            if (obj is PushClientGroupKey other)
                return Equals(other);

            return false;
        }

        public bool Equals(PushClientGroupKey other)
        {
            return ServiceName == other.ServiceName && GroupName == other.GroupName;
        }

        public override int GetHashCode() => HashCode.Combine(ServiceName, GroupName);  
        public static bool operator ==(PushClientGroupKey left, PushClientGroupKey right) => left.Equals(right);
        public static bool operator !=(PushClientGroupKey left, PushClientGroupKey right) => !(left == right);
    }
}
