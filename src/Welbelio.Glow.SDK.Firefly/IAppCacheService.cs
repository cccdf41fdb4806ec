using Welbelio.Glow.SDK.Serialization.Abstractions;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Interface for the CacheService of the Application Scope
/// </summary>
public interface IAppCacheService
{
    /// <summary>
    /// Checks whether the cache has an entry with the specified key
    /// </summary>
    Task<bool> ContainsAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Gets a value from the application-scoped cache
    /// </summary>
    Task<TValue?> ReadAsync<TValue>(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account, object? serializerOptions = default, bool suppressExceptions = false, bool touch = true);


    /// <summary>
    /// Gets a value from the application-scoped cache or a default value if it is not found
    /// </summary>
    Task<TValue?> TryReadOrDefaultAsync<TValue>(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account, TValue? Default = default!, object? serializerOptions = default, bool suppressExceptions = false, bool touch = true);


    /// <summary>
    /// Clears the cache
    /// </summary>
    Task<long> ClearAsync(string cacheName, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Removes the cache entry with the specified key
    /// </summary>
    Task<bool> RemoveAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Updates the expiration time of the cache entry with the specified key
    /// </summary>
    Task RefreshAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Updates the sliding expiration of the cache entry with the specified key
    /// </summary>
    Task TouchAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Updates the sliding expiration of the specified cache entries
    /// </summary>
    Task TouchAsync(string cacheName, IEnumerable<string> keys, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Increments the value of the cache entry with the specified key by 1
    /// </summary>
    Task IncrementAsync(string cacheName, string key, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Increments the value of the cache entry with the specified key by the specified value
    /// </summary>
    Task IncrementAsync(string cacheName, string key, long byValue, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Returns a list of all keys in the cache as an async enumerable
    /// </summary>
    IAsyncEnumerable<string> ListKeysAsync(string cacheName, [EnumeratorCancellation] CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);


    /// <summary>
    /// Adds or updates a cache entry with the specified key and value
    /// </summary>
    IAppCacheWriteBuilder AddOrUpdate(string cacheName, string key, object value, GlowAppScope scope = GlowAppScope.Account);

    /// <summary>
    /// Adds or updates a cache entry with the specified key and value
    /// </summary>
    IAppCacheWriteBuilder AddOrUpdate(string cacheName, string key, object value, CancellationToken cancellationToken, GlowAppScope scope = GlowAppScope.Account);

    #region Builders
    /// <summary>
    /// Fluent builder returned by AddOrUpdate. Each With call returns the builder so calls can be
    /// chained. Because the builder exposes GetAwaiter, awaiting it directly is the same as calling
    /// ApplyAsync with no token. Options set after the write has been applied have nothing left to
    /// affect.
    /// </summary>
    public interface IAppCacheWriteBuilder
    {
        /// <summary>
        /// Sets the <see cref="CancellationToken"/> to use for this operation
        /// </summary>
        IAppCacheWriteBuilder WithCancellationToken(CancellationToken cancellationToken);


        /// <summary>
        /// Sets a tag to attach to the cache entry for indexing purposes
        /// </summary>
        IAppCacheWriteBuilder WithTag(string tag);


        /// <summary>
        /// Sets tags to attach to the cache entry for indexing purposes
        /// </summary>
        IAppCacheWriteBuilder WithTags(params string[] tags);


        /// <summary>
        /// Sets the scope in which to build and read the cache from
        /// </summary>
        IAppCacheWriteBuilder WithScope(GlowAppScope scope);


        /// <summary>
        /// Sets the serializer and options to use for the cache value
        /// </summary>
        IAppCacheWriteBuilder WithSerializer(AppDataSerializer serializer, object? options = default);


        /// <summary>
        /// Sets an absolute expiration for the cache entry
        /// </summary>
        IAppCacheWriteBuilder WithAbsoluteExpiration(TimeSpan? timeoutFromNow);


        /// <summary>
        /// Sets a sliding expiration for the cache entry
        /// </summary>
        IAppCacheWriteBuilder WithSlidingExpiration(TimeSpan? timeout);


        /// <summary>
        /// what to do when the write fails
        /// </summary>
        IAppCacheWriteBuilder OnWriteFail(AppCacheOnWriteFailPolicy policy);


        /// <summary>
        /// Whether to wait for the cache to be fully propagated to all nodes
        /// </summary>
        IAppCacheWriteBuilder WaitForFullPropagation(bool wait);


        /// <summary>
        /// Applies the builder changes and writes the cache entry
        /// </summary>
        Task ApplyAsync(CancellationToken cancellationToken);


        /// <summary>
        /// Applies the builder changes and writes the cache entry
        /// </summary>
        Task ApplyAsync();


        /// <summary>
        /// Makes the builder awaitable
        /// </summary>
        TaskAwaiter GetAwaiter();
    }
    #endregion
}
