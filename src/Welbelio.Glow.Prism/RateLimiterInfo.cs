/*
 * Keeps the rate limiters built from one policy descriptor. Calls without a sub-key share a single
 * limiter, created lazily under a lock. Each sub-key gets its own limiter, held in a size-bounded
 * memory cache that disposes limiters it evicts. GetLimiter creates limiters on demand using
 * double-checked locking. createRateLimiter turns the descriptor's policy type into a
 * fixed-window, sliding-window or concurrency limiter. Once DisposeAsync has set IsDisposed,
 * GetLimiter returns null and creates nothing new.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using System.Threading.RateLimiting;
using static Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor;
using static Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor.RateLimit_Descriptor;

namespace Welbelio.Glow.Prism;



public sealed class RateLimiterInfo : IAsyncDisposable
{
    public readonly RateLimit_Descriptor PolicyDescriptor;
    RateLimiter? RateLimiter = null;
    public bool IsDisposed { get; private set; }
    /// <summary>
    /// Every entry is stored with Size 1, so the 10,000 size limit caps the number of sub-key
    /// limiters held at once.
    /// </summary>
    readonly MemoryCache SubKeyRateLimiters = new(Options.Create(new MemoryCacheOptions
    {
        SizeLimit = 10_000,
    }));


    public RateLimiterInfo(RateLimit_Descriptor PolicyDescriptor)
    {
        this.PolicyDescriptor = PolicyDescriptor;
    }

    /// <summary>
    /// A null subKey selects the shared limiter, and any other key selects that key's own limiter.
    /// The result is null after disposal, or when createRateLimiter could not build a limiter for
    /// the descriptor.
    /// </summary>
    public RateLimiter? GetLimiter(object? subKey)
    {
        if (IsDisposed) return null;
        if (subKey == null)
        {
            var limiter = this.RateLimiter;
            if (limiter == null)
            {
                lock (this)
                {
                    // Re-reading under the lock stops two racing callers from both building a
                    // limiter. The IsDisposed check stops a limiter being created after
                    // DisposeAsync has begun.
                    if ((limiter = this.RateLimiter) == null && !IsDisposed)
                    {
                        this.RateLimiter = limiter = createRateLimiter(PolicyDescriptor);
                    }
                }
            }
            return limiter;
        }
        else
        {
            // This is a lock-free fast path for keys already cached. A miss falls through to a
            // second lookup under the lock.
            if (SubKeyRateLimiters.TryGetValue(subKey, out RateLimiter? limiter)) return limiter!;
            lock (this)
            {
                // When disposed and the key is missing, limiter is still null from the failed
                // lookup, so null is returned.
                if (SubKeyRateLimiters.TryGetValue(subKey, out limiter) || IsDisposed)
                    return limiter;
                limiter = this.createRateLimiter(PolicyDescriptor);
                // The eviction callback disposes the limiter when the cache drops this entry.
                SubKeyRateLimiters.Set<RateLimiter>(subKey, limiter, new MemoryCacheEntryOptions
                {
                    Size = 1
                }.RegisterPostEvictionCallback(PostEvictionCB));
            }
            return limiter;
        }
    }

    static void PostEvictionCB(object key, object? value, EvictionReason reason, object? state)
    {
        // Evicted values that are not IDisposable are ignored.
        if (value is not IDisposable disposable) return;
        disposable.DisposeSafe();
    }

    /// <summary>
    /// Window is taken in seconds, so a descriptor Window of 10 gives a 10-second window. Windowed
    /// limiters replenish automatically, and all queues serve the oldest waiter first. A policy
    /// type not matched below leaves limiter null.
    /// </summary>
    RateLimiter? createRateLimiter(RateLimit_Descriptor desc)
    {
        RateLimiter? limiter = null;
        try
        {
            if (desc.PolicyType == RateLimitPolicyTypes.FixedWindow)
            {
                var opts = new FixedWindowRateLimiterOptions
                {
                    Window = TimeSpan.FromSeconds(desc.Window),
                    QueueLimit = desc.QueueLimit,
                    PermitLimit = desc.PermitLimit,
                    AutoReplenishment = true,
                    QueueProcessingOrder = QueueProcessingOrder.OldestFirst,
                };
                limiter = new FixedWindowRateLimiter(opts);
            }
            else if (desc.PolicyType == RateLimitPolicyTypes.SlidingWindow)
            {
                var opts = new SlidingWindowRateLimiterOptions
                {
                    Window = TimeSpan.FromSeconds(desc.Window),
                    SegmentsPerWindow = desc.SegmentsPerWindow,
                    QueueLimit = desc.QueueLimit,
                    PermitLimit = desc.PermitLimit,
                    AutoReplenishment = true,
                    QueueProcessingOrder = QueueProcessingOrder.OldestFirst,
                };
                limiter = new SlidingWindowRateLimiter(opts);
            }
            else if (desc.PolicyType == RateLimitPolicyTypes.Concurrency)
            {
                var opts = new ConcurrencyLimiterOptions
                {
                    QueueLimit = desc.QueueLimit,
                    PermitLimit = desc.PermitLimit,
                    QueueProcessingOrder = QueueProcessingOrder.OldestFirst,
                };
                limiter = new ConcurrencyLimiter(opts);
            }
        }
        catch (Exception e)
        {
            // A construction failure is reported and null is returned instead of throwing.
            DebugEx.Assert(e, "Failed to setup rate limiter");
        }


        return limiter;
    }

    /// <summary>
    /// IsDisposed is set first so GetLimiter stops handing out limiters. Interlocked.Exchange takes
    /// the shared limiter and clears the field in one step, so a later call finds null there.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        this.IsDisposed = true;
        await Interlocked.Exchange(ref this.RateLimiter, null).DisposeAsyncSafe();
        lock (this.SubKeyRateLimiters)
        {
            try
            {
                this.SubKeyRateLimiters.Dispose();
            }
            catch { }
        }
    }
}
