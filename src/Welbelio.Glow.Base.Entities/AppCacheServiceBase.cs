/*
 * Keeps a per-process layer of MemoryCache instances, one per scope and cache name, in front of a
 * remote cache service that it reaches by request/response calls over the fiber message bus, and
 * also exposes this through IDistributedCache. Reads try the local layer first and fetch misses
 * from the server one caller at a time per cache name and key. Writes are built by a fluent
 * builder, sent to the server, then stored locally with the server's id and timestamp. Local
 * copies are dropped when a broadcast invalidation or the periodic timestamp check reports a
 * different timestamp, and sliding-expiration touches are batched through queue consumers.
 */
#nullable enable

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Welbelio.Glow.API.Internal.Fiber.AppBus;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using GetTimestamp = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamp;
using GetTimestamps = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamps;
using Increment = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Increment;
using InvalidationEvent = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.InvalidationEvent;
using ListKeys = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.ListKeys;
using Read = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Read;
using Remove = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Remove;
using Touch = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Touch;
using Write = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Write;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Fiber;
using CommonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;

namespace Welbelio.Glow.Base.Entities
{
    /// <summary>
    /// Base for the cache service. The entity type only decides whether trace events are recorded,
    /// and the fiber carries every remote call. Remote calls go to the exchange in
    /// Constants.ExchangeName with a routing key built from the shared-topic token and
    /// "Lighthouse". Most of them use the same pattern: up to ten attempts, with a random 10–250 ms
    /// pause after each failure.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class AppCacheServiceBase : IAppCacheService, IDistributedCache
    {
        #region Nested Types

        /// <summary>
        /// Identifies one local MemoryCache, so the same cache name in two scopes gives two
        /// separate caches. Equality compares both fields and the hash combines them, which lets
        /// the struct serve as the ConcurrentDictionary key and as the GroupBy key in the
        /// touch-by-key worker.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private readonly struct LocalCacheKey : IEquatable<LocalCacheKey>
        {
            public readonly GlowAppScope Scope;
            public readonly string CacheName;

            public LocalCacheKey(GlowAppScope scope, string cacheName)
            {
                Scope = scope;
                CacheName = cacheName;
            }

            public override bool Equals(object? obj)
            {
                if (obj is LocalCacheKey other)
                    return Equals(ref other);
                return false;
            }

            public bool Equals(LocalCacheKey other)
            {
                return Equals(ref other);
            }

            /// <summary>
            /// Takes the other key by reference so the struct is not copied; the string comparison
            /// is ordinal and case-sensitive.
            /// </summary>
            public bool Equals(ref LocalCacheKey other)
            {
                return Scope == other.Scope && CacheName == other.CacheName;
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(Scope, CacheName);
            }

        }

        /// <summary>
        /// Value attached to each live CacheEntry in AliveEntries; the periodic timestamp check
        /// reads cacheName from it to find the local cache that holds the entry.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed record weakRefData(GlowAppScope scope, string cacheName);

        /// <summary>
        /// Collects the options of one write and sends it only when ApplyAsync is called or the
        /// builder is awaited; nothing reaches the server or the local cache before that. Every
        /// With/Set method changes this same instance and returns it, so calls chain and the last
        /// call for an option wins.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class GlowDistributedCacheWriteBuilder : IAppCacheService.IAppCacheWriteBuilder
        {

            private readonly AppCacheServiceBase Owner;
            private readonly string CacheName;
            private readonly string Key;
            private readonly object Value;
            /// <summary>
            /// Defaults when the caller sets nothing. A failed write is still stored locally, the
            /// entry is persisted and waits for full propagation, values are serialized as JSON,
            /// and no expiration or tags are sent. Scope is always replaced by the constructor
            /// argument.
            /// </summary>
            private AppCacheOnWriteFailPolicy WriteFailPolicy = AppCacheOnWriteFailPolicy.AllowSilentSkipIfLargeSize;
            private GlowAppScope Scope = GlowAppScope.ServiceScope;
            private AppDataSerializer Serializer = AppDataSerializer.Json;
            private CancellationToken CancellationToken = CancellationToken.None;
            private bool Persist = true;
            private bool DoWaitForFullPropagation = true;
            private TimeSpan? AbsoluteExpiration = null;
            private TimeSpan? SlidingExpiration = null;
            private object? SerializerOptions = null;
            private List<string>? tags = null;

            public GlowDistributedCacheWriteBuilder(AppCacheServiceBase owner, string cacheName, string key, object value, CancellationToken cancellationToken, GlowAppScope scope)
            {
                Owner = owner;
                CacheName = cacheName;
                Key = key;
                Value = value;
                CancellationToken = cancellationToken;
                Scope = scope;
            }
            /// <summary>
            /// Turns Value into a CacheEntry whose flags record which field holds the payload;
            /// getValueFromCacheEntry reads those flags to convert back. Only objects that are not
            /// strings, byte arrays or the listed number types go through the JSON or MessagePack
            /// serializer.
            /// </summary>
            private CacheEntry buildEntry()
            {

                CacheEntry.eFlags flags = CacheEntry.eFlags.None;
                // The provisional timestamp is BackOffTicks (30 seconds) behind now. A successful
                // write replaces it with the server's timestamp. A failed write stores it locally
                // after a second back-off, so such an entry loses against any newer server copy in
                // WriteToLocalCache.
                var ret = new CacheEntry
                {
                    Key = Key,
                    Scope = Scope,
                    Serializer = Serializer,
                    AbsoluteExpiration = AbsoluteExpiration,
                    SlidingExpiration = SlidingExpiration,
                    Tags = tags,
                    Timestamp = (TimespanEx.Get_UTC_Timestamp().Ticks - BackOffTicks)
                };

                if (Persist) flags |= CacheEntry.eFlags.Persist;
                if (DoWaitForFullPropagation) flags |= CacheEntry.eFlags.WaitForFullPropagation;

                // Order matters: the value is matched against these types before the serializer is
                // consulted, so a string written with MessagePack selected is still kept as
                // Value_String.
                if (Value is null)
                {
                    flags |= CacheEntry.eFlags.ValueType_Null;
                }
                else if (Value is string str)
                {
                    flags |= CacheEntry.eFlags.ValueType_String;
                    ret.Value_String = str;
                }
                else if (Value is byte[] buff)
                {
                    flags |= CacheEntry.eFlags.ValueType_Buffer;
                    ret.Value_Buffer = buff;
                }
                else if (Value is int int32)
                {
                    flags |= CacheEntry.eFlags.ValueType_Number_Integer;
                    ret.Value_Number = int32;
                }
                else if (Value is uint uint32)
                {
                    flags |= CacheEntry.eFlags.ValueType_Number_Integer;
                    ret.Value_Number = uint32;
                }
                else if (Value is long int64)
                {
                    flags |= CacheEntry.eFlags.ValueType_Number_Integer;
                    ret.Value_Number = int64;
                }
                else if (Value is ulong uint64)
                {
                    // ulong is stored through a cast to long; reading it as ulong in
                    // getValueFromCacheEntry casts it back the other way.
                    flags |= CacheEntry.eFlags.ValueType_Number_Integer;
                    ret.Value_Number = (long)uint64;
                }
                else if (Value is float valFloat)
                {
                    flags |= CacheEntry.eFlags.ValueType_Number_Decimal;
                    BitcastNumber tmp = new BitcastNumber();
                    tmp.DoubleValue = valFloat;
                    ret.Value_Number = tmp.Int64Value;
                }
                else if (Value is double valDouble)
                {
                    flags |= CacheEntry.eFlags.ValueType_Number_Decimal;
                    BitcastNumber tmp = new BitcastNumber();
                    tmp.DoubleValue = valDouble;
                    ret.Value_Number = tmp.Int64Value;
                }
                else if (Serializer == AppDataSerializer.Json)
                {
                    flags |= CacheEntry.eFlags.ValueType_Object;
                    var options = SerializerOptions as JsonSerializerOptions;
                    var deser = Owner.serializer_json;
                    if (deser is not null)
                        ret.Value_String = deser.SerializeToString(Value, options);
                    else
                        ret.Value_String = Value.ToJSONUnsafe();
                }
                else if (Serializer == AppDataSerializer.MessagePack)
                {
                    flags |= CacheEntry.eFlags.ValueType_Object;
                    var options = SerializerOptions as MessagePackSerializerOptions;
                    var deser = Owner.serializer_msgPack;
                    if (deser is not null)
                        ret.Value_Buffer = deser.Serialize(Value, Value.GetType(), options);
                    else
                        ret.Value_Buffer = Value.ToMsgPackUnsafe();
                }
                else
                {
                    // Reached only when Serializer is neither Json nor MessagePack and the value
                    // is not one of the directly stored types.
                    throw new NotSupportedException("Value type cannot be used for caching");
                }

                ret.Flags = flags;


                return ret;
            }

            /// <summary>
            /// Lets callers await the builder directly. It calls ApplyAsync with
            /// CancellationToken.None, which then falls back to the token given to AddOrUpdate or
            /// WithCancellationToken.
            /// </summary>
            public TaskAwaiter GetAwaiter()
            {
                return ApplyAsync(CancellationToken.None).GetAwaiter();
            }

            public Task ApplyAsync()
            {
                return ApplyAsync(CancellationToken.None);
            }

            /// <summary>
            /// Sends the write and, on success, stores the entry locally. The token argument wins
            /// only when it can be canceled; otherwise the builder's own token is used. The retry
            /// filter does not catch cancellation, so an OperationCanceledException ends the write
            /// at once, without the local fallback.
            /// </summary>
            public async Task ApplyAsync(CancellationToken cancellationToken)
            {
                if (!cancellationToken.CanBeCanceled && CancellationToken.CanBeCanceled) cancellationToken = CancellationToken;
                var fiber = Owner.FiberMQ;
                // Without a fiber the server cannot be reached, so the write fails before any
                // entry is built.
                if (fiber is null) throw new NullReferenceException("null fiber");

                ArgumentNullException.ThrowIfNull(CacheName);
                ArgumentNullException.ThrowIfNull(Key);

                var entry = buildEntry();

                // The size check runs before any network call. An entry over 16 * 1024 * 1024 =
                // 16,777,216 (in ComputeEntrySize's units) throws AppCacheWriteTooLargeException
                // under every write-fail policy.
                long sz = entry.ComputeEntrySize();

                const long maxCacheEntrySize = 16 * 1024 * 1024;
                if (sz > maxCacheEntrySize)
                {
                    throw new AppCacheWriteTooLargeException($"Size of cache entry is too large. (size: {sz} , limit:{maxCacheEntrySize})");
                }

                Write.Response? rsp = null;
                var req = new Write.Request
                {
                    QuantumSpaceId = Owner.QuantumSpaceId,
                    CacheName = CacheName,
                    Entry = entry
                };

                string exchange = Constants.ExchangeName;
                // Writes carry no preferred-consumer hint, unlike reads, increments and removals
                // by key.
                string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");

                // Up to ten attempts. An exception, a null reply or a reply of another message
                // type counts as a failure and is followed by a random 10–250 ms pause. After ten
                // failures rsp stays null and last_ex holds the last error.
                Exception? last_ex = null;
                int retry = 0;
                while (retry < 10)
                {
                    try
                    {
                        var rspMsg = await fiber.CallAsync(exchange, rk, req, cancellationToken);
                        rsp = rspMsg as Write.Response;
                        if (rsp != null) break;
                        else throw new Exception("no response");
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        last_ex = ex;
                        await Task.Delay(MathTools.GetRandomNumber(10, 250));
                    }
                    retry++;
                }

                // Under AllowSilentSkipIfLargeSize the entry is kept locally with isFromServer
                // false, which pushes its timestamp a further 30 seconds back. The method still
                // throws, so the caller sees the failure under either policy.
                if (rsp is null)
                {
                    if (WriteFailPolicy == AppCacheOnWriteFailPolicy.AllowSilentSkipIfLargeSize)
                    {
                        // can still insert in local cache
                        Owner.WriteToLocalCache(CacheName, Key, entry, Scope, false);
                    }
                    throw new AppCacheWriteFailedException("Writing to distributed cache failed (no response)", last_ex);
                }
                // A reply that reports failure throws without any local write, even under the
                // fallback policy.
                if (!rsp.IsSuccess)
                {
                    throw new AppCacheWriteFailedException("Writing to distributed cache failed. " + rsp.Message);
                }
                // When the server asks for invalidation, the write ends without error but no local
                // copy is kept, so the next read fetches the value from the server.
                if (rsp.MustInvalidate)
                {
                    return;
                }


                // The server's id and timestamp replace the provisional ones. The id is what
                // touch-by-id and the periodic timestamp check send. The timestamp is what
                // invalidation and the staleness checks compare against.
                entry.Id = rsp.Id;
                entry.Timestamp = rsp.Timestamp;
                Owner.WriteToLocalCache(CacheName, Key, entry, Scope, true);
            }

            public IAppCacheService.IAppCacheWriteBuilder WithCancellationToken(CancellationToken cancellationToken)
            {
                CancellationToken = cancellationToken;
                return this;
            }
            public IAppCacheService.IAppCacheWriteBuilder WithAbsoluteExpiration(TimeSpan? timeoutFromNow)
            {
                AbsoluteExpiration = timeoutFromNow;
                return this;
            }
            public IAppCacheService.IAppCacheWriteBuilder WithSlidingExpiration(TimeSpan? timeout)
            {
                SlidingExpiration = timeout;
                return this;
            }

            public IAppCacheService.IAppCacheWriteBuilder WithScope(GlowAppScope scope)
            {
                Scope = scope;
                return this;
            }
            public IAppCacheService.IAppCacheWriteBuilder OnWriteFail(AppCacheOnWriteFailPolicy policy)
            {
                WriteFailPolicy = policy;
                return this;
            }
            public IAppCacheService.IAppCacheWriteBuilder SetPersistance(bool persist)
            {
                Persist = persist;
                return this;
            }
            public IAppCacheService.IAppCacheWriteBuilder WaitForFullPropagation(bool wait)
            {
                DoWaitForFullPropagation = wait;
                return this;
            }
            /// <summary>
            /// Options are kept as object and cast to JsonSerializerOptions or
            /// MessagePackSerializerOptions at serialization time; an options object of the wrong
            /// kind is treated as null.
            /// </summary>
            public IAppCacheService.IAppCacheWriteBuilder WithSerializer(AppDataSerializer serializer, object? options = null)
            {
                Serializer = serializer;
                SerializerOptions = options;
                return this;
            }
            /// <summary>
            /// Blank tags are ignored and others are trimmed; the list does not check for
            /// duplicates, so a repeated tag is added again.
            /// </summary>
            public IAppCacheService.IAppCacheWriteBuilder WithTag(string tag)
            {
                if (string.IsNullOrWhiteSpace(tag)) return this;
                tags ??= new List<string>();
                tags.Add(tag.Trim());
                return this;
            }

            /// <summary>
            /// A null array is ignored; otherwise each element gets the same blank-skipping and
            /// trimming as WithTag.
            /// </summary>
            public IAppCacheService.IAppCacheWriteBuilder WithTags(params string[] tags)
            {
                if (tags is null) return this;
                this.tags ??= new List<string>();
                foreach (var tag in tags)
                {
                    if (!string.IsNullOrWhiteSpace(tag))
                        this.tags.Add(tag.Trim());
                }
                return this;
            }

        }


        #endregion

        /// <summary>
        /// Copied into every request this class sends to the server.
        /// </summary>
        public readonly long QuantumSpaceId;

        /// <summary>
        /// Fills the 512 lock objects before anything can use them, then attaches the fiber and
        /// registers its invalidation consumer once per fiber. After that it creates the two touch
        /// queue consumers (LockerCount, 256 * 1024 = 262,144 and the DropRequest
        /// flooding-protection method) and the timestamp checker with its 30- and 60-second
        /// arguments.
        /// </summary>
        public AppCacheServiceBase(SDK.EntityTypes EntityType, long QuantumSpaceId, IJsonSerializer serializer_json, IMsgPackSerializer serializer_msgPack, Fiber.Kaleidoscope.Fiber fiber)
        {
            this.EntityType = EntityType;
            this.QuantumSpaceId = QuantumSpaceId;
            this.serializer_json = serializer_json;
            this.serializer_msgPack = serializer_msgPack;
            for (int i = 0; i < Lockers.Length; i++)
            {
                Lockers[i] = new object();
            }
            SetupFiber(fiber);
            rqc_Touch = new ParallelRequestQueueConsumer<long>(rqcworker_Touch, LockerCount, 256 * 1024, RequestQueueConsumer.FloodingProtectionMethods.DropRequest);
            rqc_TouchByKey = new ParallelRequestQueueConsumer<(LocalCacheKey, string)>(rqcworker_TouchByKey, LockerCount, 256 * 1024, RequestQueueConsumer.FloodingProtectionMethods.DropRequest);
            periodicWorker_CheckTimestamps = new PeriodicWorker(periodicWorker_CheckTimestamps_Handler, TimespanEx.FromSeconds(30), true, TimespanEx.FromSeconds(60));
        }

        /// <summary>
        /// Static and shared by all instances. The first instance that sees a given fiber registers
        /// the broadcast consumer with its own OnFiberRx; later instances using that fiber skip
        /// registration.
        /// </summary>
        private static HashSet<Fiber.Kaleidoscope.Fiber> registeredFibers = new HashSet<Fiber.Kaleidoscope.Fiber>();

        private readonly SDK.EntityTypes EntityType;
        private readonly IJsonSerializer? serializer_json;
        private readonly IMsgPackSerializer? serializer_msgPack;

        /// <summary>
        /// The stripe count must stay a power of two, because a stripe is picked by masking the
        /// key's hash with LockerIndexMask (511). For example, hash 1029 gives 1029 &amp; 511 = 5,
        /// and a negative hash also lands in 0..511. Writes, invalidation, refresh and the
        /// timestamp checker lock the stripe of the same key string, so they exclude each other per
        /// key.
        /// </summary>
        private const int LockerCount = 512;
        private const int LockerIndexMask = LockerCount - 1;
        private readonly object[] Lockers = new object[LockerCount];

        private Fiber.Kaleidoscope.Fiber? FiberMQ;
        private readonly ParallelRequestQueueConsumer<long> rqc_Touch;
        private readonly ParallelRequestQueueConsumer<(LocalCacheKey cacheKey, string key)> rqc_TouchByKey;
        private readonly PeriodicWorker periodicWorker_CheckTimestamps;

        /// <summary>
        /// Created lazily by getOrCreateLocalCache. Creation, clear, remove and the refresh lookup
        /// take lock(LocalCaches), while plain lookups read the concurrent dictionary without it.
        /// </summary>
        private readonly ConcurrentDictionary<LocalCacheKey, MemoryCache> LocalCaches
            = new ConcurrentDictionary<LocalCacheKey, MemoryCache>();

        /// <summary>
        /// Holds every non-null entry stored locally, weakly keyed. Once an entry has been dropped
        /// by MemoryCache and collected, it leaves this table by itself and the periodic check
        /// stops asking about it.
        /// </summary>
        private readonly ConditionalWeakTable<CacheEntry, weakRefData> AliveEntries
            = new ConditionalWeakTable<CacheEntry, weakRefData>();

        /// <summary>
        /// One async lock per cache name and key, without the scope, taken on a local miss.
        /// Concurrent readers of the same key then wait for one server fetch instead of each
        /// sending their own.
        /// </summary>
        private readonly DictionaryTS<(string CacheName, string Key), AsyncLocker> stampedeProtection
            = new DictionaryTS<(string CacheName, string Key), AsyncLocker>();

        /// <summary>
        /// MissingItemExpiration is how long a server miss, cached as null, stays in the local
        /// cache. The default absolute expiration applies to local copies whose entry has none of
        /// its own, and the default sliding expiration applies to every local copy. BackOffTicks is
        /// 30 seconds' worth of ticks, subtracted from timestamps of entries that did not come from
        /// the server.
        /// </summary>
        private static readonly TimeSpan MissingItemExpiration = TimeSpan.FromSeconds(5);
        private static readonly TimeSpan DefaultAbsoluteExpiration = TimeSpan.FromMinutes(30);
        private static readonly TimeSpan DefaultSlidingExpiration = TimeSpan.FromMinutes(5);
        private static readonly long BackOffTicks = TimespanEx.FromSeconds(30).Ticks;

        /// <summary>
        /// Always stores the fiber for outgoing calls, but registers the consumer only for a fiber
        /// not seen before. The consumer is a shared ordered queue on the cache announcement
        /// exchange, bound to the general broadcast key and to the broadcast key for the fiber's
        /// entity type. A null result from registration is only logged.
        /// </summary>
        private void SetupFiber(Fiber.Kaleidoscope.Fiber fiber)
        {
            FiberMQ = fiber;

            if (registeredFibers.Contains(fiber)) return;
            registeredFibers.Add(fiber);

            // Consumers
            // ***************************************************
            if (fiber.RegisterConsumer(
                    ExchangeName: Constants.ExchangeName_DistributedCache_Announcements,
                    QueueName: Constants.ExchangeName_DistributedCache_Announcements + " => " + fiber.EntityType + " [Shared]",
                    RoutingKeys: [
                        fiber.BuildRoutingKey(CommonConstants.TopicBroadcastToken),
                        fiber.BuildRoutingKey(CommonConstants.TopicBroadcastToken, fiber.EntityType)
                        ],
                    IsShared: true, QueueType: QueueTypes.OrderedQueue, Callback: OnFiberRx
                ) == null)
                DebugEx.TraceLog("[Fiber.MQ] Could not register personal consumer (AppBus.DistributedCache)");

        }

        /// <summary>
        /// Hashes the string with seed 0 into the PreferredConsumer hint, so requests for the same
        /// key, or for clear, listing and touch-by-key the same cache name, always carry the same
        /// hint.
        /// </summary>
        private UInt32 computeConsumer(string key)
        {
            return key.ComputeSimpleUHash(0);
        }

        /// <summary>
        /// Handles broadcasts from the cache server; messages from any other entity type are
        /// ignored with no reply. An invalidation with neither Key nor Keys clears the whole local
        /// cache for that scope and name. Otherwise each named key is dropped only if its timestamp
        /// differs from the announced one. Any other message trips a debug assertion and gets no
        /// reply.
        /// </summary>
        private async Task<FiberMsg?> OnFiberRx(IFiber fiber, FiberMsg msg, CancellationToken cancellationToken, IHandlerContext ctx)
        {
            if (msg.GetEntityType() != "Lighthouse") return null;

            if (msg is InvalidationEvent.Request req)
            {
                var scope = req.Scope;
                if (req.Key is null && req.Keys is null)
                {
                    var cacheKey2 = new LocalCacheKey(scope, req.CacheName);
                    lock (LocalCaches)
                    {
                        if (LocalCaches.TryGetValue(cacheKey2, out var cache) && cache is not null)
                        {
                            // Errors from Clear are swallowed, so the broadcast is still answered
                            // with success.
                            try
                            {
                                cache.Clear();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else
                {
                    if (req.Key is not null) invalidateEntry(req.Scope, req.CacheName, req.Key, req.NewTimestamp);
                    if (req.Keys is not null)
                    {
                        foreach (var kvp in req.Keys)
                        {
                            invalidateEntry(req.Scope, req.CacheName, kvp.Key, kvp.NewTimestamp);
                        }
                    }
                }

                return new InvalidationEvent.Response { IsSuccess = true };
            }

            DebugEx.Assert("Unknown message received");

            return null;
        }

        private void AddTraceEvent(string name)
        {
            if (EntityType == SDK.EntityTypes.MicroPlugin)
            {
                var act = Activity.Current;
                if (act != null)
                    act.AddEvent(new ActivityEvent(name));
            }
        }

        /// <summary>
        /// Never creates a cache just to invalidate it. The timestamp test keeps a copy that
        /// already matches the announcement: if this process stored server timestamp 500 for the
        /// key, an announcement with NewTimestamp 500 leaves it, while 501 removes it from both the
        /// cache and AliveEntries.
        /// </summary>
        private void invalidateEntry(GlowAppScope scope, string cacheName, string key, long newTimestamp)
        {
            var cache = getOrCreateLocalCache(scope, cacheName, false);
            if (cache is not null)
            {
                lock (Lockers[key.GetHashCode() & LockerIndexMask])
                {
                    cache.TryGetValue(key, out var _entry);
                    var entry = _entry as CacheEntry;
                    if (entry is not null && entry.Timestamp != newTimestamp)
                    {
                        cache.Remove(key);
                        AliveEntries.Remove(entry);
                    }
                }
            }
        }

        /// <summary>
        /// Stores entry, or null for a server miss, and returns whatever ends up cached: the
        /// existing entry when that one is newer, otherwise the given one. Callers pass
        /// isFromServer false for entries that never received a server timestamp.
        /// </summary>
        private CacheEntry? WriteToLocalCache(string cacheName, string key, CacheEntry? entry, GlowAppScope scope, bool isFromServer)
        {
            // Size 1 only matters with a SizeLimit, and the caches here are built with default
            // MemoryCacheOptions. A real entry gets the 5-minute sliding expiry plus its own
            // absolute expiry or 30 minutes; a null entry simply expires 5 seconds from now.
            var cacheEntryOptions = new MemoryCacheEntryOptions()
            {
                Size = 1,
                SlidingExpiration = entry is not null ? DefaultSlidingExpiration : null,
                AbsoluteExpirationRelativeToNow = entry is not null ? (entry.AbsoluteExpiration ?? DefaultAbsoluteExpiration) : MissingItemExpiration,
            };

            var localCache = getOrCreateLocalCache(scope, cacheName, true)!;

            // The deadlines are set only once per entry object, so storing the same entry again
            // does not push them later.
            if (entry != null)
            {
                if (entry.AbsoluteExpiration.HasValue && entry.AbsoluteExpirationAt == null)
                    entry.AbsoluteExpirationAt = DateTime.UtcNow.Add(entry.AbsoluteExpiration!.Value);
                if (entry.SlidingExpiration.HasValue && entry.SlidingExpirationAt == null)
                    entry.SlidingExpirationAt = DateTime.UtcNow.Add(entry.SlidingExpiration!.Value);
            }

            lock (Lockers[key.GetHashCode() & LockerIndexMask])
            {
                // The back-off is applied inside the stripe lock, so it is ordered with the
                // comparison below. A failed write built at T arrives here carrying T minus two
                // BackOffTicks.
                if (!isFromServer && entry is not null)
                {
                    entry.Timestamp -= BackOffTicks;
                }

                localCache.TryGetValue(key, out var _entry);
                var currentCacheEntry = _entry as CacheEntry;
                // The incoming entry is discarded only if the cached one is newer by more than 100
                // ticks. Cached 1,000 against incoming 800 keeps the cached entry (900 > 800);
                // cached 1,000 against incoming 950 overwrites it (900 is not > 950). A null
                // incoming entry always overwrites.
                if (currentCacheEntry is not null && entry is not null)
                {
                    if (currentCacheEntry.Timestamp - 100 > entry.Timestamp)
                    {
                        // if cached timestamp is newer, skip writing to cache and use the cached value
                        return currentCacheEntry;
                    }
                }
                // The Set and the AliveEntries registration happen under the stripe that
                // invalidateEntry, RefreshAsync and the timestamp checker also take, so those see
                // the cache and the table updated together.
                localCache.Set(key, entry, cacheEntryOptions);
                if (entry is not null)
                    AliveEntries.AddOrUpdate(entry, new weakRefData(scope, cacheName));
            }

            AddTraceEvent("set cache '" + cacheName + "' value");
            return entry;
        }

        /// <summary>
        /// Returns true only for a CacheEntry whose own IsTimeoutValid check passes; a missing key,
        /// a cached null from a server miss, or an expired entry all count as not found. Creates
        /// the local cache if absent. On a hit with sliding expiration and touch set, the entry id
        /// is queued for a batched server touch without waiting.
        /// </summary>
        private bool tryReadFromLocalCache(string cacheName, string key, GlowAppScope scope, bool touch, out CacheEntry? ret)
        {
            ret = null;
            var localCache = getOrCreateLocalCache(scope, cacheName);
            if (!localCache.TryGetValue(key, out var data)) return false;
            if (data is null) return false;

            if (data is CacheEntry entry)
            {
                if (entry.IsTimeoutValid())
                {
                    if (entry.SlidingExpiration.HasValue && touch)
                    {
                        rqc_Touch.EnqueueAsync(entry.Id).IgnoreWarning();
                    }
                    AddTraceEvent("cache '" + cacheName + "' hit");
                    ret = entry;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a valid local entry if there is one. Otherwise, unless localCacheOnly is set, it
        /// fetches from the server while holding the stampede lock. Returns null when the server
        /// has no entry, and throws AppCacheReadFailedException after ten failed attempts or on a
        /// failure reply.
        /// </summary>
        private async ValueTask<CacheEntry?> tryGetCacheEntry(string cacheName, string key, GlowAppScope scope, CancellationToken cancellationToken, bool localCacheOnly = false, bool touch = true)
        {
            if (tryReadFromLocalCache(cacheName, key, scope, touch, out var ret)
            && ret is not null) return ret;
            if (localCacheOnly) return null;

            AddTraceEvent("cache '" + cacheName + "' miss");

            var stampedeLocker = stampedeProtection.TryGetOrAdd((cacheName, key), _ => new AsyncLocker());
            // The lock is awaited without the caller's token.
            await stampedeLocker.GetLockAsync();
            try
            {
                //another wild stampede may have happened, we recheck.
                if (tryReadFromLocalCache(cacheName, key, scope, touch, out var ret2)
                && ret2 is not null) return ret2;

                // ****************************************************
                // this was a true cache miss. We have to talk to server
                // ****************************************************
                var fiber = FiberMQ;
                if (fiber is null) throw new NullReferenceException("null fiber");

                Read.Request req = new Read.Request
                {
                    QuantumSpaceId = QuantumSpaceId,
                    CacheName = cacheName,
                    Key = key,
                    Flags = Read.Request.eFlags.None,
                    Scope = scope
                };
                if (touch) req.Flags |= Read.Request.eFlags.Touch;

                string exchange = Constants.ExchangeName;
                string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");
                uint preferredConsumer = computeConsumer(key);

                Read.Response? rsp = null;
                Exception? last_ex = null;
                int retry = 0;
                while (retry < 10)
                {
                    try
                    {
                        // The caller's token is passed on, and the retry filter does not catch
                        // OperationCanceledException, so cancellation ends the read at once and
                        // the finally block still releases the stampede lock.
                        var rspMsg = await fiber.CallAsync(exchange, rk, req, cancellationToken, PreferredConsumer: preferredConsumer);
                        rsp = rspMsg as Read.Response;
                        if (rsp != null) break;
                        else throw new Exception("no response");
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        last_ex = ex;
                        await Task.Delay(MathTools.GetRandomNumber(10, 250));
                    }
                    retry++;
                }

                if (rsp is null)
                {
                    throw new AppCacheReadFailedException("Reading from distributed cache failed (no response)", last_ex);
                }

                if (!rsp.IsSuccess)
                {
                    throw new AppCacheReadFailedException(rsp.Message ?? "Reading from distributed cache failed.", last_ex);
                }

                AddTraceEvent("cache '" + cacheName + "' fetch from server");
                // A null rsp.Entry is cached as null for 5 seconds and null is returned. Otherwise
                // the result may be a newer entry already in the local cache rather than the one
                // just fetched.
                return WriteToLocalCache(cacheName, key, rsp.Entry, scope, true);
            }
            finally
            {
                // Released in finally so a failed or canceled fetch does not block later readers
                // of the same key.
                stampedeLocker.ReleaseLock();
            }
        }

        /// <summary>
        /// A full read: a local miss goes to the server, a hit with sliding expiration queues a
        /// touch, and read errors propagate.
        /// </summary>
        public async Task<bool> ContainsAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            ArgumentNullException.ThrowIfNull(cacheName);
            ArgumentNullException.ThrowIfNull(key);

            var ret = await tryGetCacheEntry(cacheName, key, scope, cancellationToken);
            return (ret != null);
        }

        /// <summary>
        /// Returns Default only on a miss. When suppressExceptions is set and anything fails,
        /// including the conversion in getValueFromCacheEntry, the result is default(TValue), not
        /// Default.
        /// </summary>
        public async Task<TValue?> TryReadOrDefaultAsync<TValue>(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope, TValue? Default = default, object? serializerOptions = null, bool suppressExceptions = false, bool touch = true)
        {
            ArgumentNullException.ThrowIfNull(cacheName);
            ArgumentNullException.ThrowIfNull(key);

            TValue? ret = default;
            try
            {
                var entry = await tryGetCacheEntry(cacheName, key, scope, cancellationToken);
                if (entry != null)
                {
                    ret = getValueFromCacheEntry<TValue>(serializerOptions, entry);
                    return ret;
                }
                else return Default;
            }
            catch (Exception) when (suppressExceptions)
            {
                return default;
            }
        }

        /// <summary>
        /// A miss throws AppCacheKeyNotFoundException unless suppressExceptions is set. In that
        /// case a miss, a failed read and a failed conversion all return default(TValue), as a
        /// cached null does.
        /// </summary>
        public async Task<TValue?> ReadAsync<TValue>(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope, object? serializerOptions = null, bool suppressExceptions = false, bool touch = true)
        {
            ArgumentNullException.ThrowIfNull(cacheName);
            ArgumentNullException.ThrowIfNull(key);

            try
            {
                var entry = await tryGetCacheEntry(cacheName, key, scope, cancellationToken);
                if (entry != null)
                {
                    return getValueFromCacheEntry<TValue>(serializerOptions, entry);
                }
                else
                {
                    if (suppressExceptions) return default;
                    throw new AppCacheKeyNotFoundException("Key not found in");
                }
            }
            catch (Exception) when (suppressExceptions)
            {
                return default;
            }
        }

        /// <summary>
        /// A valid local entry needs nothing more, because the local lookup already queued a touch
        /// by id when the entry has sliding expiration. Otherwise the key is queued for a touch by
        /// name, which needs no entry id. Lookup errors are swallowed, and the token is not used
        /// for the enqueue.
        /// </summary>
        public async Task TouchAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            ArgumentNullException.ThrowIfNull(cacheName);
            ArgumentNullException.ThrowIfNull(key);

            try
            {
                var entry = await tryGetCacheEntry(cacheName, key, scope, cancellationToken, localCacheOnly: true);
                if (entry is not null) return;
            }
            catch
            {
            }

            var cacheKey = new LocalCacheKey(scope, cacheName);

            await rqc_TouchByKey.EnqueueAsync((cacheKey, key));

        }

        /// <summary>
        /// Removes duplicate keys first, then drops each key with a valid local entry, since those
        /// were touched by id during the lookup. If a lookup throws, the loop stops and every key
        /// still in the set is queued by name.
        /// </summary>
        public async Task TouchAsync(string cacheName, IEnumerable<string> keys, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            ArgumentNullException.ThrowIfNull(cacheName);
            ArgumentNullException.ThrowIfNull(keys);

            var keysToTouch = Extensions.ToHashSet(keys);

            try
            {
                foreach (var key in keysToTouch)
                {
                    var entry = await tryGetCacheEntry(cacheName, key, scope, cancellationToken, localCacheOnly: true);
                    if (entry is not null)
                        keysToTouch.Remove(key);
                }
            }
            catch
            {
            }

            var cacheKey = new LocalCacheKey(scope, cacheName);
            foreach (var key in keysToTouch)
                await rqc_TouchByKey.EnqueueAsync((cacheKey, key));
        }

        /// <summary>
        /// Same as the overload below with byValue 1.
        /// </summary>
        public Task IncrementAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            return IncrementAsync(cacheName, key, 1, cancellationToken, scope);
        }

        /// <summary>
        /// Adds byValue to a valid local integer entry first, then sends the increment to the
        /// server. A missing or expired local entry leaves the local layer as it is. A cached
        /// non-number or decimal throws before the server is contacted. Ten failed attempts or a
        /// failure reply throw AppCacheIncrementFailedException.
        /// </summary>
        public async Task IncrementAsync(string cacheName, string key, long byValue, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            ArgumentNullException.ThrowIfNull(cacheName);
            ArgumentNullException.ThrowIfNull(key);

            // update local cache if entry found already
            var localCache = getOrCreateLocalCache(scope, cacheName)!;
            if (localCache.TryGetValue(key, out var _obj))
            {
                if (_obj is CacheEntry entry)
                {
                    if (entry.IsTimeoutValid())
                    {
                        if (entry.Value_Number == null)
                            throw new InvalidOperationException("Cache value is not a number");

                        // this is unforgiving, but accurate
                        if (!entry.Flags.HasFlag(CacheEntry.eFlags.ValueType_Number_Integer))
                            throw new InvalidOperationException("Cache value is not an integer number");

                        // Locking the entry keeps two concurrent local increments from losing one
                        // of the additions; readers do not take this lock.
                        lock (entry)
                        {
                            entry.Value_Number = entry.Value_Number.Value + byValue;
                        }
                    }
                }
            }

            var fiber = FiberMQ;
            if (fiber is null) throw new NullReferenceException("null fiber");

            Increment.Request req = new Increment.Request
            {
                QuantumSpaceId = QuantumSpaceId,
                CacheName = cacheName,
                Key = key,
                Scope = scope,
                ByValue = byValue
            };

            string exchange = Constants.ExchangeName;
            string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");
            uint preferredConsumer = computeConsumer(key);

            Increment.Response? rsp = null;
            Exception? last_ex = null;
            int retry = 0;
            while (retry < 10)
            {
                try
                {
                    var rspMsg = await fiber.CallAsync(exchange, rk, req, cancellationToken, PreferredConsumer: preferredConsumer);
                    rsp = rspMsg as Increment.Response;
                    if (rsp != null) break;
                    else throw new Exception("no response");
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    last_ex = ex;
                    await Task.Delay(MathTools.GetRandomNumber(10, 250));
                }
                retry++;
            }

            if (rsp is null)
            {
                throw new AppCacheIncrementFailedException("Incrementing cached value failed (no response)", last_ex);
            }
            if (!rsp.IsSuccess)
            {
                throw new AppCacheIncrementFailedException(rsp.Message ?? "Incrementing cached value failed.", last_ex);
            }

        }


        /// <summary>
        /// Chooses by requested type first and by stored flags second. A string or byte[] request
        /// is served from any stored kind: an object stored as JSON {"a":1} read as string returns
        /// that JSON text, and read as byte[] returns default because JSON objects have no
        /// Value_Buffer. Other requests must match the stored number kind or serializer, else
        /// NotSupportedException is thrown.
        /// </summary>
        private TValue? getValueFromCacheEntry<TValue>(object? serializerOptions, CacheEntry entry)
        {
            var flags = entry.Flags;

            if (flags.HasFlag(CacheEntry.eFlags.ValueType_Null)) return default;

            if (typeof(TValue) == typeof(string))
            {
                // Integers become invariant-culture text, so a stored 42 reads as "42".
                if (flags.HasFlag(CacheEntry.eFlags.ValueType_Number_Integer))
                {
                    return (TValue)(object)entry.Value_Number.ToStringInvariant();
                }
                else if (flags.HasFlag(CacheEntry.eFlags.ValueType_Number_Decimal))
                {
                    // Int64Value is put back into BitcastNumber to recover the double, which is
                    // then formatted invariantly.
                    BitcastNumber tmp = new BitcastNumber();
                    tmp.Int64Value = entry.Value_Number!.Value;
                    return (TValue)(object)tmp.DoubleValue.ToStringInvariant();
                }
                else if (flags.HasFlag(CacheEntry.eFlags.ValueType_Buffer))
                {
                    // Buffers are decoded as UTF-8; a JSON object falls to the last branch and
                    // returns its raw JSON text.
                    if (entry.Value_Buffer != null)
                        return (TValue)(object)Encoding.UTF8.GetString(entry.Value_Buffer);
                    else return default;
                }
                else
                {
                    if (entry.Value_String != null)
                        return (TValue)(object)entry.Value_String;
                    else return default;
                }
            }
            else if (typeof(TValue) == typeof(byte[]))
            {
                // A stored string is encoded as UTF-8; any other kind returns Value_Buffer through
                // CloneStrong, or default when there is none, as with numbers and JSON objects.
                if (flags.HasFlag(CacheEntry.eFlags.ValueType_String))
                {
                    if (entry.Value_String != null)
                        return (TValue)(object)Encoding.UTF8.GetBytes(entry.Value_String);
                    else return default;
                }
                else
                {
                    if (entry.Value_Buffer != null)
                        return (TValue)(object)entry.Value_Buffer.CloneStrong();
                    else return default;
                }
            }
            else if (flags.HasFlag(CacheEntry.eFlags.ValueType_Number_Integer))
            {
                // With no stored number, nullable targets get null; a non-nullable target falls
                // through to .Value, which throws InvalidOperationException.
                if (!entry.Value_Number.HasValue)
                {
                    if (typeof(TValue) == typeof(int?) || typeof(TValue) == typeof(uint?) || typeof(TValue) == typeof(long?) || typeof(TValue) == typeof(ulong?))
                        return (TValue)(object?)null;
                }

                // Casts narrow the stored long to the requested type, so a stored 7 read as int
                // gives 7.
                if (typeof(TValue) == typeof(int))
                    return (TValue)(object)(int)entry.Value_Number.Value;
                else if (typeof(TValue) == typeof(int?))
                    return (TValue)(object?)(int?)entry.Value_Number;
                else if (typeof(TValue) == typeof(uint))
                    return (TValue)(object)(uint)entry.Value_Number.Value;
                else if (typeof(TValue) == typeof(uint?))
                    return (TValue)(object?)(uint?)entry.Value_Number;
                else if (typeof(TValue) == typeof(long))
                    return (TValue)(object)entry.Value_Number.Value;
                else if (typeof(TValue) == typeof(long?))
                    return (TValue)(object?)entry.Value_Number;
                else if (typeof(TValue) == typeof(ulong))
                    return (TValue)(object)(ulong)entry.Value_Number.Value;
                else if (typeof(TValue) == typeof(ulong?))
                    return (TValue)(object?)(ulong?)entry.Value_Number;
                else
                    throw new NotSupportedException("Only (u)int/(u)int64/float/double are numbers are allowed");
            }
            else if (flags.HasFlag(CacheEntry.eFlags.ValueType_Number_Decimal))
            {
                if (!entry.Value_Number.HasValue)
                {
                    if (typeof(TValue) == typeof(float?) || typeof(TValue) == typeof(double?))
                        return (TValue)(object?)null;
                }

                // Reverses the encoding from buildEntry; a float target narrows the recovered
                // double, and since float widened to double narrows back exactly, a float written
                // and read back keeps its value.
                BitcastNumber tmp = new BitcastNumber();
                tmp.Int64Value = entry.Value_Number!.Value;
                if (typeof(TValue) == typeof(float))
                    return (TValue)(object)(float)tmp.DoubleValue;
                else if (typeof(TValue) == typeof(float?))
                    return (TValue)(object)(float?)tmp.DoubleValue;
                else if (typeof(TValue) == typeof(double))
                    return (TValue)(object)(double)tmp.DoubleValue;
                else if (typeof(TValue) == typeof(double?))
                    return (TValue)(object?)(double)tmp.DoubleValue;
                else
                    throw new NotSupportedException("Only (u)int/(u)int64/float/double are numbers are allowed");
            }
            else if (flags.HasFlag(CacheEntry.eFlags.ValueType_Object))
            {
                // Uses the injected serializer with the caller's options, cast by kind as in the
                // write builder, or the fallback extension when none was injected; a missing
                // payload gives default.
                if (entry.Serializer == AppDataSerializer.Json)
                {
                    if (entry.Value_String == null) return default;
                    var options = serializerOptions as JsonSerializerOptions;
                    var ser = serializer_json;
                    if (ser is not null)
                        return ser.Deserialize<TValue>(entry.Value_String, options);
                    else
                        return entry.Value_String.FromJSON<TValue>();
                }
                else if (entry.Serializer == AppDataSerializer.MessagePack)
                {
                    if (entry.Value_Buffer == null) return default;
                    var options = serializerOptions as MessagePackSerializerOptions;
                    var ser = serializer_msgPack;
                    if (ser is not null)
                        return ser.Deserialize<TValue>(entry.Value_Buffer, options);
                    else
                        return entry.Value_Buffer.FromMsgPack<TValue>();
                }
                else throw new NotSupportedException("Unknown serializer used in cache");
            }
            else
            {
                throw new NotSupportedException("Unknown Value type used in cache");
            }

        }

        /// <summary>
        /// Clears the local copy first, then asks the server to invalidate the whole cache name in
        /// this scope and returns the server's Deleted count. The local clear stays done even if
        /// the server call then fails.
        /// </summary>
        public async Task<long> ClearAsync(string cacheName, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            var cacheKey = new LocalCacheKey(scope, cacheName);
            ArgumentNullException.ThrowIfNull(cacheName);
            AddTraceEvent("cache '" + cacheName + "' clear");
            lock (LocalCaches)
            {
                if (LocalCaches.TryGetValue(cacheKey, out var cache) && cache is not null)
                {
                    try
                    {
                        cache.Clear();
                    }
                    catch
                    {

                    }
                }
            }

            var req = new InvalidationEvent.Request
            {
                QuantumSpaceId = QuantumSpaceId,
                CacheName = cacheName,
                Scope = scope
            };

            var fiber = FiberMQ!;
            string exchange = Constants.ExchangeName;
            string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");
            uint preferredConsumer = computeConsumer(cacheName);

            InvalidationEvent.Response? rsp = null;
            Exception? last_ex = null;
            int retry = 0;
            while (retry < 10)
            {
                try
                {
                    var rspMsg = await fiber.CallAsync(exchange, rk, req, cancellationToken, PreferredConsumer: preferredConsumer);
                    rsp = rspMsg as InvalidationEvent.Response;
                    if (rsp != null) break;
                    else throw new Exception("no response");
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    last_ex = ex;
                    await Task.Delay(MathTools.GetRandomNumber(10, 250));
                }
                retry++;
            }
            // After ten failures the last exception itself is rethrown; a generic
            // AppCacheException is thrown only when no exception was recorded.
            if (rsp is null && last_ex is not null) throw last_ex;

            if (rsp is null)
            {
                throw new AppCacheException("Failed to clear cache on Lighthouse. (no response)");
            }
            if (!rsp.IsSuccess)
            {
                throw new AppCacheException("Failed to clear cache on Lighthouse. " + rsp.Message);
            }

            return rsp.Deleted;
        }

        /// <summary>
        /// Drops the local copy, then removes the key on the server and returns its Removed flag.
        /// The local step takes the LocalCaches lock rather than the key stripe and never creates a
        /// cache. Errors are handled as in ClearAsync.
        /// </summary>
        public async Task<bool> RemoveAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            var cacheKey = new LocalCacheKey(scope, cacheName);
            ArgumentNullException.ThrowIfNull(cacheName);
            ArgumentNullException.ThrowIfNull(key);

            lock (LocalCaches)
            {
                if (LocalCaches.TryGetValue(cacheKey, out var cache) && cache is not null)
                {
                    cache.Remove(key);
                }
            }

            var req = new Remove.Request
            {
                QuantumSpaceId = QuantumSpaceId,
                CacheName = cacheName,
                Key = key,
                Scope = scope
            };

            var fiber = FiberMQ!;
            string exchange = Constants.ExchangeName;
            string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");
            uint preferredConsumer = computeConsumer(key);

            Remove.Response? rsp = null;
            Exception? last_ex = null;
            int retry = 0;
            while (retry < 10)
            {
                try
                {
                    var rspMsg = await fiber.CallAsync(exchange, rk, req, cancellationToken, PreferredConsumer: preferredConsumer);
                    rsp = rspMsg as Remove.Response;
                    if (rsp != null) break;
                    else throw new Exception("no response");
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    last_ex = ex;
                    await Task.Delay(MathTools.GetRandomNumber(10, 250));
                }
                retry++;
            }
            if (rsp is null && last_ex is not null) throw last_ex;

            if (rsp is null)
            {
                throw new AppCacheException("Failed to remove key. (no response)");
            }
            if (!rsp.IsSuccess)
            {
                throw new AppCacheException("Failed to remove key. " + rsp.Message);
            }

            return rsp.Removed;
        }

        /// <summary>
        /// Does nothing when the local cache or entry is missing, or when checkRefreshtimeElapsed
        /// returns false. Otherwise it asks the server for the entry's timestamp by id. A match
        /// queues a touch by key; a mismatch, a failure reply or no reply after ten attempts drops
        /// the local copy, so the next read fetches it again.
        /// </summary>
        public async Task RefreshAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            var cacheKey = new LocalCacheKey(scope, cacheName);
            ArgumentNullException.ThrowIfNull(cacheName);
            ArgumentNullException.ThrowIfNull(key);

            MemoryCache? localCache = null;
            lock (LocalCaches)
            {
                // A plain lookup, because a refresh must not create a cache.
                if (!LocalCaches.TryGetValue(cacheKey, out localCache))
                    return; // cache does not exist
            }

            if (localCache == null) return;

            // A cached null from a server miss counts as no entry.
            if (!localCache.TryGetValue(key, out var entryObj) || entryObj is null) return;
            CacheEntry? entry = (CacheEntry)entryObj;
            if (!entry.checkRefreshtimeElapsed()) return;

            var req = new GetTimestamp.Request
            {
                QuantumSpaceId = QuantumSpaceId,
                EntryId = entry.Id
            };

            var fiber = FiberMQ!;
            string exchange = Constants.ExchangeName;
            string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");
            uint preferredConsumer = computeConsumer(key);

            GetTimestamp.Response? rsp = null;
            int retry = 0;
            while (retry < 10)
            {
                try
                {
                    var rspMsg = await fiber.CallAsync(exchange, rk, req, cancellationToken, PreferredConsumer: preferredConsumer);
                    rsp = rspMsg as GetTimestamp.Response;
                    if (rsp != null) break;
                    else throw new Exception("no response");
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    await Task.Delay(MathTools.GetRandomNumber(10, 250));
                }
                retry++;
            }

            if ((rsp != null) && rsp.IsSuccess && rsp.Timestamp == entry.Timestamp)
            {
                await rqc_TouchByKey.EnqueueAsync((cacheKey, key));
            }
            else
            {
                // The entry is removed only if the cache still holds this same object, so a newer
                // entry stored during the server call stays in place.
                lock (Lockers[key.GetHashCode() & LockerIndexMask])
                {
                    if (localCache.TryGetValue(key, out var tmp) && tmp == entryObj)
                    {
                        localCache.Remove(key);
                        AliveEntries.Remove(entry);
                    }
                }
            }

        }

        /// <summary>
        /// Lists keys from the server only; the local layer is not consulted. The same request
        /// object is reused across pages, with only StartId changing. Cancellation propagates as
        /// OperationCanceledException, because the retry filter does not catch it.
        /// </summary>
        public async IAsyncEnumerable<string> ListKeysAsync(
                string cacheName,
                [EnumeratorCancellation] CancellationToken cancellationToken,
                GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            var req = new ListKeys.Request
            {
                QuantumSpaceId = QuantumSpaceId,
                CacheName = cacheName,
                Scope = scope,
                Count = 500
            };

            var fiber = FiberMQ!;
            string exchange = Constants.ExchangeName;
            string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");
            uint preferredConsumer = computeConsumer(cacheName);

            // One page of up to Count keys a request; the next page starts at the NextId of the
            // previous response, until a page comes back empty.
            while (true)
            {
                ListKeys.Response? rsp = null;
                Exception? last_ex = null;
                int retry = 0;
                while (retry < 10)
                {
                    try
                    {
                        var rspMsg = await fiber.CallAsync(exchange, rk, req, cancellationToken, PreferredConsumer: preferredConsumer);
                        rsp = rspMsg as ListKeys.Response;
                        if (rsp != null) break;
                        else throw new Exception("no response");
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        last_ex = ex;
                        await Task.Delay(MathTools.GetRandomNumber(10, 250));
                    }
                    retry++;
                }

                // When no answer comes or it reports failure, the sequence simply ends, with no
                // exception.
                if (rsp is null || !rsp.IsSuccess || rsp.Keys is null || rsp.Keys.Count == 0)
                    yield break;

                foreach (var key in rsp.Keys) yield return key;
                req.StartId = rsp.NextId;
            }
        }

        /// <summary>
        /// Double-checked creation: the lock-free lookup serves the usual case, and the second
        /// lookup under lock(LocalCaches) ensures only one MemoryCache is made per scope and name
        /// when two threads miss together. Returns null only when createIfNotFound is false and no
        /// cache exists.
        /// </summary>
        private MemoryCache? getOrCreateLocalCache(GlowAppScope scope, string cacheName, bool createIfNotFound = true)
        {
            var cacheKey = new LocalCacheKey(scope, cacheName);
            if (LocalCaches.TryGetValue(cacheKey, out var cache) && cache is not null)
            {
                return cache;
            }
            if (!createIfNotFound) return null;

            lock (LocalCaches)
            {
                if (LocalCaches.TryGetValue(cacheKey, out cache) && cache is not null)
                {
                    return cache;
                }
                else
                {
                    cache = new MemoryCache(Microsoft.Extensions.Options.Options.Create(new MemoryCacheOptions()));
                    LocalCaches[cacheKey] = cache;
                    return cache;
                }
            }
        }

        /// <summary>
        /// Sends one batch of entry ids, with duplicates removed, as a single touch request. Errors
        /// and null replies are retried up to ten times and then dropped silently, and the reply
        /// content is never checked. Without a fiber the batch is discarded.
        /// </summary>
        private async ValueTask rqcworker_Touch(ArraySegment<long> items)
        {
            var fiber = FiberMQ;
            if (fiber is null) return;

            var req = new Touch.Request
            {
                QuantumSpaceId = QuantumSpaceId,
                EntryIdsToTouch = Extensions.ToHashSet(items)
            };

            string exchange = Constants.ExchangeName;
            string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");

            for (int retry = 0; retry < 10; retry++)
            {
                try
                {
                    var rspMsg = await fiber.CallAsync(exchange, rk, req, CancellationToken.None);
                    if (rspMsg is not null) break;
                    else throw new Exception("no response");
                }
                catch
                {
                    await Task.Delay(MathTools.GetRandomNumber(10, 250));
                }
            }
        }

        /// <summary>
        /// Splits a batch into one touch request per scope and cache name. ServiceScope keys go
        /// into the service-scope field and keys of any other scope into the quantum-space field.
        /// For example, two keys of cache "a" in service scope plus one in quantum-space scope send
        /// two requests. Failures are retried and dropped as in rqcworker_Touch.
        /// </summary>
        private async ValueTask rqcworker_TouchByKey(ArraySegment<(LocalCacheKey, string)> items)
        {
            var fiber = FiberMQ;
            if (fiber is null) return;

            string exchange = Constants.ExchangeName;
            string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");

            // GroupBy relies on LocalCacheKey's equality, so items with the same scope and name
            // share a group.
            var groupByCacheKey = items.GroupBy(i => i.Item1);
            foreach (var cacheKeyGroup in groupByCacheKey)
            {
                var req = new Touch.Request
                {
                    QuantumSpaceId = QuantumSpaceId,
                    CacheName = cacheKeyGroup.Key.CacheName
                };


                if (cacheKeyGroup.Key.Scope == GlowAppScope.ServiceScope)
                    req.EntryKeysToTouch_ServiceScope = cacheKeyGroup.Select(i => i.Item2).ToHashSetOrNull();
                else
                    req.EntryKeysToTouch_QuantumSpaceScope = cacheKeyGroup.Select(i => i.Item2).ToHashSetOrNull();
                uint preferredConsumer = computeConsumer(cacheKeyGroup.Key.CacheName);
                for (int retry = 0; retry < 10; retry++)
                {
                    try
                    {
                        var rspMsg = await fiber.CallAsync(exchange, rk, req, CancellationToken.None, PreferredConsumer: preferredConsumer);
                        if (rspMsg is not null) break;
                        else throw new Exception("no response");
                    }
                    catch
                    {
                        await Task.Delay(MathTools.GetRandomNumber(10, 250));
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots AliveEntries and checks it in chunks of 1000 ids, one GetTimestamps request
        /// each. Every returned id whose timestamp differs from the local copy is removed from its
        /// local cache and from AliveEntries. A failed or empty reply skips that chunk after 250 ms
        /// without retry, and each checked chunk is followed by a 150 ms pause.
        /// </summary>
        private async ValueTask periodicWorker_CheckTimestamps_Handler(CancellationToken cancellationToken)
        {
            try
            {
                var lst = new List<KeyValuePair<CacheEntry, weakRefData>>();
                foreach (var entry_ in AliveEntries)
                {
                    lst.Add(entry_);
                }
                // With no live entries nothing is sent.
                if (lst.Count == 0) return;

                var fiber = FiberMQ;
                string exchange = Constants.ExchangeName;
                string rk = fiber.BuildRoutingKey(CommonConstants.TopicSharedToken, "Lighthouse");

                // idLookup maps an id to its index in the current chunk so replies can be matched
                // back; if two entries share an id, only the later one is checked.
                Dictionary<long, int> idLookup = new Dictionary<long, int>(1000);
                List<long> ids = new List<long>(1000);
                foreach (var chunk in lst.Chunk(1000))
                {
                    ids.Clear();
                    idLookup.Clear();
                    for (int i = 0; i < chunk.Length; i++)
                    {
                        var kvp = chunk[i];
                        ids.Add(kvp.Key.Id);
                        idLookup[kvp.Key.Id] = i;
                    }

                    var req = new GetTimestamps.Request
                    {
                        QuantumSpaceId = QuantumSpaceId,
                        EntryIds = ids
                    };

                    var rspMsg = await fiber.CallAsync(exchange, rk, req, cancellationToken);
                    var rsp = (rspMsg as GetTimestamps.Response);
                    if (rsp is null || !rsp.IsSuccess || rsp.Timestamps is null || rsp.Timestamps.Count <= 0)
                    {
                        await Task.Delay(250);
                        continue;
                    }

                    foreach (var kvp in rsp.Timestamps)
                    {
                        if (idLookup.TryGetValue(kvp.Item1, out var idx))
                        {
                            var checkingEntry = chunk[idx];
                            if (checkingEntry.Key.Timestamp != kvp.Item2)
                            {
                                // Timestamp has changed. should invalidate and remove from local cache
                                var entry = checkingEntry.Key;
                                var data = checkingEntry.Value;
                                var scope = entry.Scope;
                                var cache = getOrCreateLocalCache(scope, data.cacheName, false);
                                // Removal is by key, under the stripe the same key string uses in
                                // writes and invalidation.
                                lock (Lockers[entry.Key.GetHashCode() & LockerIndexMask])
                                {
                                    cache?.Remove(entry.Key);
                                    AliveEntries.Remove(entry);
                                }
                            }
                        }
                    }
                    await Task.Delay(150);
                }

            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Other errors end this run and are reported through a debug assertion;
                // cancellation ends it quietly.
                DebugEx.Assert(ex, "Failed to check cached entry timestamps");
            }
        }


        /// <summary>
        /// All IDistributedCache members work on the cache named "default" in QuantumSpaceScope.
        /// Get blocks on the async read, and because suppressExceptions is set, a miss, a server
        /// failure and a stored null all return null.
        /// </summary>
        byte[]? IDistributedCache.Get(string key)
        {
            var t = this.ReadAsync<byte[]?>("default", key, CancellationToken.None, GlowAppScope.QuantumSpaceScope, suppressExceptions: true);
            return t.Result;
        }

        Task<byte[]?> IDistributedCache.GetAsync(string key, CancellationToken token)
        {
            return this.ReadAsync<byte[]?>("default", key, token, GlowAppScope.QuantumSpaceScope, suppressExceptions: true);
        }

        /// <summary>
        /// Blocks until RefreshAsync ends; Task.Wait wraps any failure in an AggregateException, as
        /// do the other blocking members here.
        /// </summary>
        void IDistributedCache.Refresh(string key)
        {
            var t = RefreshAsync("default", key, CancellationToken.None, GlowAppScope.QuantumSpaceScope);
            t.Wait();
        }

        Task IDistributedCache.RefreshAsync(string key, CancellationToken token)
        {
            return RefreshAsync("default", key, token, GlowAppScope.QuantumSpaceScope);
        }

        void IDistributedCache.Remove(string key)
        {
            var t = RemoveAsync("default", key, CancellationToken.None, GlowAppScope.QuantumSpaceScope);
            t.Wait();
        }

        /// <summary>
        /// RemoveAsync's bool is returned as a plain Task, so whether a key was removed is not
        /// visible through this interface.
        /// </summary>
        Task IDistributedCache.RemoveAsync(string key, CancellationToken token)
        {
            return RemoveAsync("default", key, token, GlowAppScope.QuantumSpaceScope);
        }

        void IDistributedCache.Set(string key, byte[] value, DistributedCacheEntryOptions options)
        {
            var t = (this as IDistributedCache).SetAsync(key, value, options, CancellationToken.None);
            t.Wait();
        }

        /// <summary>
        /// A relative expiration wins; otherwise an absolute date becomes the time left, so an
        /// AbsoluteExpiration ten minutes ahead gives about ten minutes. With null options no
        /// expiration is set. ApplyAsync is called without a token, so the builder falls back to
        /// the token passed to AddOrUpdate.
        /// </summary>
        Task IDistributedCache.SetAsync(string key, byte[] value, DistributedCacheEntryOptions options, CancellationToken token)
        {
            return AddOrUpdate("default", key, value, token, GlowAppScope.QuantumSpaceScope)
                .WithAbsoluteExpiration(options?.AbsoluteExpirationRelativeToNow ?? (options?.AbsoluteExpiration - DateTimeOffset.UtcNow))
                .WithSlidingExpiration(options?.SlidingExpiration)
                .ApplyAsync();
        }

        /// <summary>
        /// Only creates the builder; the write happens when ApplyAsync is called or the builder is
        /// awaited. This overload leaves the token as CancellationToken.None unless
        /// WithCancellationToken or ApplyAsync supplies one.
        /// </summary>
        public IAppCacheService.IAppCacheWriteBuilder AddOrUpdate(string cacheName, string key, object value, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            return new GlowDistributedCacheWriteBuilder(this, cacheName, key, value, CancellationToken.None, scope);
        }

        public IAppCacheService.IAppCacheWriteBuilder AddOrUpdate(string cacheName, string key, object value, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.ServiceScope)
        {
            return new GlowDistributedCacheWriteBuilder(this, cacheName, key, value, cancellationToken, scope);
        }

    }
}
