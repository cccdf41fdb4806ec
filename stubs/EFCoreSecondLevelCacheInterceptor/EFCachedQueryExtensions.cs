// Stand-in for the EFCoreSecondLevelCacheInterceptor package (not served by NuGet here). Only the
// members the tree calls. No second-level cache is kept: Cacheable hands the query back unchanged,
// so every query reads the database (results are always current; the cache settings are ignored).
using Microsoft.Extensions.DependencyInjection;

namespace EFCoreSecondLevelCacheInterceptor;

/// <summary>How a cached entry would expire.</summary>
public enum CacheExpirationMode
{
    Absolute,
    Sliding,
    NeverRemove,
}

public static class EFCachedQueryExtensions
{
    /// <summary>Marks the query as cacheable; this stand-in passes it through.</summary>
    public static IQueryable<TType> Cacheable<TType>(this IQueryable<TType> query)
        => query;

    /// <summary>Marks the query as cacheable for <paramref name="timeout"/>; this stand-in passes it through.</summary>
    public static IQueryable<TType> Cacheable<TType>(this IQueryable<TType> query, CacheExpirationMode expirationMode, TimeSpan timeout, params string[]? tags)
        => query;
}

/// <summary>Options given to AddEFSecondLevelCache.</summary>
public class EFCoreSecondLevelCacheOptions
{
    public CacheExpirationMode ExpirationMode { get; private set; } = CacheExpirationMode.Absolute;
    public TimeSpan Timeout { get; private set; } = TimeSpan.FromMinutes(30);
    public bool EnableLogging { get; private set; }

    public EFCoreSecondLevelCacheOptions UseMemoryCacheProvider(CacheExpirationMode expirationMode, TimeSpan timeout)
    {
        ExpirationMode = expirationMode;
        Timeout = timeout;
        return this;
    }

    public EFCoreSecondLevelCacheOptions ConfigureLogging(bool enable)
    {
        EnableLogging = enable;
        return this;
    }
}

public static class EFServiceCollectionExtensions
{
    /// <summary>Registers the (pass-through) cache options as a singleton.</summary>
    public static IServiceCollection AddEFSecondLevelCache(this IServiceCollection services, Action<EFCoreSecondLevelCacheOptions> options)
    {
        var o = new EFCoreSecondLevelCacheOptions();
        options?.Invoke(o);
        services.AddSingleton(o);
        return services;
    }
}
