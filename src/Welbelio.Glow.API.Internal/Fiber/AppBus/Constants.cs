/*
 * Names the AppBus exchanges and the reserved app cache and mutex names. The exchange names are
 * computed once at type initialization and lowercased, so ExchangeName is fiber.appbus and the
 * cache announcements exchange is fiber.appbus.distributedcache.announcements.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Fiber.Common;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
{
    public static readonly string ExchangeName = $"{Common.Constants.BaseName}.AppBus".ToLowerInvariant();
    
    public static readonly string ExchangeName_DistributedCache_Announcements = $"{ExchangeName}.DistributedCache.Announcements".ToLowerInvariant();
    public static readonly string ExchangeName_DistributedMutex_Announcements = $"{ExchangeName}.DistributedMutex.Announcements".ToLowerInvariant();

    /// <summary>
    /// Because these are consts, the strings are compiled into the calling assemblies, so changing
    /// one means rebuilding those callers.
    /// </summary>
    public const string OperationAppCache = "$sys$-eph_ops";
    public const string PushHubAppCache = "$sys$-pushhub";
    public const string IdempotencyAppCache = "$sys$-idempotency";

    public const string AppJobSingletonMutex = "$sys$-jobs-single";
    public const string AppFSMingletonMutex = "$sys$-fsm-single";
}
