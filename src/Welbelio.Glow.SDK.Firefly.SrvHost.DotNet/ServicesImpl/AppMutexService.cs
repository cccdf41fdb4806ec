/*
 * Provides named mutexes that hold both a local per-name async lock and a remote lock, requested
 * over the fiber message bus from the primary lighthouse routing key. LockAsync first takes the
 * local AsyncLocker for the (scope, name) key, so only one caller in this process proceeds per
 * name. It then requests the remote lock under the process-wide owner code and returns a
 * MutexHandler registered in a weak table. Every 15 seconds a periodic worker sends one batched
 * refresh for all registered handlers, updating their validity and raising lock-lost events.
 * Disposing a handler sends a release, unregisters it, and frees the local lock in a finally
 * block.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

sealed class AppMutexService : IAppMutexService
{
    internal static AppMutexService g_Instance;


    /// <summary>
    /// Generated once per type load and shared by all instances; every lock request sends it as the
    /// owner code, and acquired handlers store it as their lock code.
    /// </summary>
    static readonly int privCode = MathTools.GetRandomNumber();


    const int LockerCount = 512;
    /// <summary>
    /// The mask works because the count is a power of two: hash &amp; 511 always lands in 0..511,
    /// even for negative hashes, e.g. -3 &amp; 511 = 509.
    /// </summary>
    const int LockerIndexMask = 511; // LockerCount - 1
    /// <summary>
    /// Striped lock objects used only to serialize creation of MutexInfo entries in getMutexInfo.
    /// </summary>
    readonly object[] Lockers = new object[LockerCount];


    /// <summary>
    /// One entry per (scope, name) key; nothing here removes entries, so the same AsyncLocker is
    /// reused by later locks on that name.
    /// </summary>
    readonly ConcurrentDictionary<LocalMutexKey, MutexInfo> Mutexes = new();
    /// <summary>
    /// Handlers are held weakly, so an undisposed handler can still be collected and release itself
    /// from its finalizer; values are always null.
    /// </summary>
    readonly ConditionalWeakTable<MutexHandler, object> LockedMutexes = new();
    /// <summary>
    /// Maintained with Interlocked alongside the weak table; the refresh worker uses it to skip
    /// work and to size its lists.
    /// </summary>
    int LockedMutexesCount = 0;

    Glow.Fiber.Kaleidoscope.Fiber? FiberMQ = null;

    readonly PeriodicWorker periodicWorker_LockRefresh = null;

    bool isShuttingDown = false;

    public AppMutexService()
    {
        FiberMQ = Registry.SystemFiberMQ;

        for (int i = 0; i < Lockers.Length; i++)
        {
            Lockers[i] = new();
        }

        // The refresh interval; the remote side presumably needs refreshes more often than its
        // lock timeout, which is not visible here.
        periodicWorker_LockRefresh = new PeriodicWorker(periodicWorker_LockRefresh_Handler, 15.Seconds());

        // Exposes the most recently constructed instance statically.
        g_Instance = this;
    }

    public ValueTask<IAppMutexService.IAppMutexHandler> LockAsync(string mutexName, GlowAppScope scope = GlowAppScope.Solution)
        => LockAsync(mutexName, CancellationToken.None, scope);

    /// <summary>
    /// The cancellation token only affects waiting for the local lock; the remote calls below
    /// always run with CancellationToken.None.
    /// </summary>
    public async ValueTask<IAppMutexService.IAppMutexHandler> LockAsync(string mutexName, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Solution)
    {
        var key = new LocalMutexKey(scope, mutexName);
        var mutexInfo = getMutexInfo(mutexName, ref key);

        var mutexLocker = mutexInfo.Locker;
        await mutexLocker.GetLockAsync(cancellationToken);

        try
        {
            var fiber = FiberMQ;
            if (fiber == null) throw new NullReferenceException("null fiber");

            string exchange = Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName;
            string routingKey = fiber.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true);

            var req = new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Request
            {
                Name = key.MutexName,
                Scope = key.Scope,
                OwnerCode = privCode
            };

            // retry loop
            Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Response? rsp = null;
            Exception? last_ex = null;
            // Up to 10 attempts with a random 20–150 ms pause between them; an
            // OperationCanceledException, including the one for a disposed fiber, skips retries
            // and reaches the outer catch.
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    if (fiber.IsDisposed) throw new OperationCanceledException("Fiber closed");
                    rsp = await fiber.CallAsync(exchange, routingKey, req, CancellationToken.None) as Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Response;
                    if (rsp != null) break; // success

                    throw new Exception("no response");
                }
                catch (Exception e) when (e is not OperationCanceledException)
                {
                    last_ex = e;
                    await Task.Delay(MathTools.GetRandomNumber(20, 150));
                }
            }

            // rsp is null here only if all 10 attempts failed; the last caught error becomes the
            // inner exception.
            if (rsp == null || !rsp.IsSuccess)
            {
                throw new AppMutexLockFailedException("Locking mutex failed" + ((rsp == null) ? " (no response)" : (" (" + rsp.Message + ")")), last_ex);
            }

            // When the lock is acquired it is held under this process's owner code.
            int lockcode = rsp.LockAcquired ? privCode : throw new AppMutexLockFailedException("Locking mutex failed (not acquired)");

            // Registering the handler puts it in the next periodic refresh batch.
            var handler = new MutexHandler(this, key, mutexInfo, lockcode);
            LockedMutexes.Add(handler, null);
            Interlocked.Increment(ref LockedMutexesCount);

            return handler;
        }
        catch
        {
            // Frees the local lock for the next waiter on this name before rethrowing, since no
            // handler exists to release it later.
            mutexLocker.ReleaseLock();
            throw;
        }

    }

    /// <summary>
    /// Double-checked lookup: a lock-free read first, then a re-check under the striped lock, so
    /// two racing callers never create two MutexInfo objects, each with its own AsyncLocker, for
    /// one key. With createIfMissing false, a missing key yields null.
    /// </summary>
    MutexInfo getMutexInfo(string mutexName, ref LocalMutexKey key, bool createIfMissing = true)
    {
        if (Mutexes.TryGetValue(key, out var res)) return res;

        var pos = key.GetHashCode() & LockerIndexMask;
        var locker = Lockers[pos];
        lock (locker)
        {
            if (Mutexes.TryGetValue(key, out res)) return res;

            if (!createIfMissing) return null;

            Mutexes[key] = res = new MutexInfo(key);
            return res;
        }
    }

    async ValueTask periodicWorker_LockRefresh_Handler(CancellationToken cancellationToken)
    {
        if (LockedMutexesCount <= 0) return;

        var fiber = FiberMQ;
        if (fiber == null) return;

        // The two lists are parallel: refreshRequests[i] describes mutexHandlers[i], and the i-th
        // response is applied to the i-th handler below.
        List<MutexHandler> mutexHandlers = new(LockedMutexesCount);
        List<Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Request.RefreshRequest> refreshRequests = new(LockedMutexesCount);
        foreach (var (key, _) in LockedMutexes)
        {
            MutexHandler mutexHandler = key;

            refreshRequests.Add(new()
            {
                Name = mutexHandler.LocalMutexKey.MutexName,
                Scope = mutexHandler.LocalMutexKey.Scope,
                OwnerCode = mutexHandler.LockCode
            });
            mutexHandlers.Add(mutexHandler);
        }

        string exchange = Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName;
        string routingKey = fiber.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true);

        var req = new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Request
        {
            RefreshRequests = refreshRequests
        };

        // retry loop
        Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response? rsp = null;
        // Up to 50 attempts; if all fail, rsp stays null and every handler keeps its current
        // IsValid value.
        for (int i = 0; i < 50; i++)
        {
            try
            {
                rsp = await fiber.CallAsync(exchange, routingKey, req, CancellationToken.None) as Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response;
                if (rsp != null) break; // success

                throw new Exception("no response");
            }
            catch (Exception e) when (e is not OperationCanceledException)
            {
                await Task.Delay(MathTools.GetRandomNumber(20, 150));
            }
        }

        if (rsp?.RefreshResponses != null && rsp.RefreshResponses.Count > 0)
        {
            for (int i = 0; i < rsp.RefreshResponses.Count; i++)
            {
                var refreshResponse = rsp.RefreshResponses[i];
                if (refreshResponse == null) continue;

                var mutexHandler = mutexHandlers[i];

                bool oldValid = mutexHandler.IsValid;
                mutexHandler.IsValid = refreshResponse.IsValid;

                // The event fires only on a valid-to-invalid transition. It runs on the thread
                // pool so subscriber code does not delay this loop, and RaiseLockLostEvent
                // swallows subscriber exceptions.
                if (oldValid && !refreshResponse.IsValid)
                {
                    Task.Run(mutexHandler.RaiseLockLostEvent).IgnoreWarning();
                }
            }
        }

    }

    internal async Task Stop()
    {
        isShuttingDown = true;
    }



    /// <summary>
    /// Keys compare by scope and by ordinal string equality of the name; the hash combines both, so
    /// the same name in two scopes gives distinct mutexes.
    /// </summary>
    private readonly struct LocalMutexKey : IEquatable<LocalMutexKey>
    {
        public readonly GlowAppScope Scope;
        public readonly string MutexName;

        public LocalMutexKey(GlowAppScope scope, string mutexName)
        {
            this.Scope = scope;
            this.MutexName = mutexName;
        }

        public override bool Equals(object obj)
        {
            if (obj is LocalMutexKey other)
            {
                return this.Equals(ref other);
            }
            else return false;
        }
        public bool Equals(LocalMutexKey other) => this.Equals(ref other);
        public bool Equals(ref LocalMutexKey other)
        {
            return this.Scope == other.Scope
                && this.MutexName == other.MutexName;
        }

        public override int GetHashCode() => HashCode.Combine(Scope, MutexName);

    }

    /// <summary>
    /// Shared by every handler for one key; its AsyncLocker is what serializes local holders of
    /// that name.
    /// </summary>
    private sealed class MutexInfo
    {

        public readonly LocalMutexKey Key;

        public readonly AsyncLocker Locker = new AsyncLocker();

        public bool IsLocked = false;

        public MutexInfo(LocalMutexKey key)
        {
            this.Key = key;
        }
    }

    sealed class MutexHandler : IAppMutexService.IAppMutexHandler
    {
        public readonly LocalMutexKey LocalMutexKey;
        public readonly AppMutexService Owner;
        public readonly MutexInfo MutexInfo;

        public readonly int LockCode;

        public bool IsValid { get; internal set; } = true;
        public bool SuppressExceptions { get; set; } = false;

        public GlowAppScope Scope => MutexInfo.Key.Scope;
        public string MutexName => MutexInfo?.Key.MutexName ?? string.Empty;

        public event IAppMutexService.IAppMutexHandler.OnLockLostDelegate? OnLockLost;

        public MutexHandler(AppMutexService Owner, LocalMutexKey LocalMutexKey, MutexInfo MutexInfo, int LockCode)
        {
            this.Owner = Owner;
            this.LocalMutexKey = LocalMutexKey;
            this.MutexInfo = MutexInfo;
            this.LockCode = LockCode;
        }

        internal void RaiseLockLostEvent()
        {
            try
            {
                OnLockLost?.Invoke();
            }
            catch { }
        }

        /// <summary>
        /// Blocks the caller until the asynchronous release finishes, running it on the thread
        /// pool.
        /// </summary>
        public void Dispose() => Task.Run(() => DisposeAsync().AsTask()).Wait();

        int disposed = 0;

        public async ValueTask DisposeAsync()
        {
            // Only the first Dispose, DisposeAsync or finalizer call proceeds; later calls return
            // at once.
            if (Interlocked.Exchange(ref disposed, 1) != 0) return;

            try
            {
                GC.SuppressFinalize(this);

                var fiber = Owner.FiberMQ;
                if (fiber == null) throw new NullReferenceException("null fiber");


                string exchange = Glow.API.Internal.Fiber.AppBus.Constants.ExchangeName;
                string routingKey = fiber.BuildRoutingKey(Glow.API.Internal.Fiber.Common.Constants.LighthousePrimary, true);

                var req = new Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Request
                {
                    Name = this.LocalMutexKey.MutexName,
                    Scope = this.LocalMutexKey.Scope,
                    OwnerCode = this.LockCode
                };

                // retry loop
                Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Response? rsp = null;
                Exception? last_ex = null;
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        if (fiber.IsDisposed) throw new OperationCanceledException("Fiber closed");
                        rsp = await fiber.CallAsync(exchange, routingKey, req, CancellationToken.None) as Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Response;
                        if (rsp != null) break; // success

                        throw new Exception("no response");
                    }
                    catch (Exception e) when (e is not OperationCanceledException)
                    {
                        last_ex = e;
                        await Task.Delay(MathTools.GetRandomNumber(20, 150));
                    }
                }

                // With SuppressExceptions set, a failed release is not reported and the handler is
                // still unregistered; otherwise a throw skips unregistering, while the finally
                // block below still runs.
                if (!this.SuppressExceptions)
                {
                    if (rsp == null)
                    {
                        throw new AppMutexLockFailedException("Releasing mutex failed (no response)", last_ex);
                    }
                    else if (!rsp.IsSuccess)
                    {
                        throw new AppMutexLockFailedException(rsp.Message ?? "Releasing mutex failed.", last_ex);
                    }
                }
                Owner.LockedMutexes.Remove(this);
                Interlocked.Decrement(ref Owner.LockedMutexesCount);
            }
            finally
            {
                // Runs whether or not the remote release succeeded, so the local lock is always
                // handed to the next waiter once disposal starts.
                IsValid = false;
                MutexInfo.Locker.ReleaseLock();
            }
        }

        ~MutexHandler()
        {
            try
            {
                // If the handler was never disposed, the finalizer waits up to 1000 ms for the
                // release and discards any error.
                if (disposed == 0) DisposeAsync().AsTask().Wait(1000);
            }
            catch { }
        }
    }
}
