using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Welbelio.Glow.SDK.Client
{
    /// <summary>
    /// Fluent options for a remote call. Every option method returns the same call, so options can
    /// be chained and then awaited.
    /// </summary>
    public interface IActionCallBuilderBase<TResp>
    {
        /// <summary>
        /// Configures the call to throw exceptions received from the remote service.
        /// </summary>
        /// <returns>An awaitable call to the remote method.</returns>
        IActionCallBuilderBase<TResp> ThrowRemoteExceptions();

        /// <summary>
        /// Configures the call NOT to throw exceptions received from the remote service.
        /// </summary>
        /// <returns>An awaitable call to the remote method.</returns>
        IActionCallBuilderBase<TResp> IgnoreRemoteExceptions();

        /// <summary>
        /// Explicitly configures the call to throw or not to throw exceptions received from the remote service.
        /// </summary>
        /// <param name="throwExceptions">true to throw, false otherwise.</param>
        /// <returns>An awaitable call to the remote service.</returns>
        IActionCallBuilderBase<TResp> ThrowRemoteExceptions(bool throwExceptions);

        /// <summary>
        /// Configures the call to be cancelled if it takes more time than the defined timeout.
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns>An awaitable call to the remote method.</returns>
        IActionCallBuilderBase<TResp> WithTimeout(TimeSpan? timeout);

        /// <summary>
        /// Configures the call to use a cached response (if exists).
        /// <para>
        /// If no cached response exists (or the timeout has passed), the response is saved in the cache and subsequent calls to the server will not be issued within the provided timeout.
        /// </para>
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns>An awaitable call to the remote method.</returns>
        IActionCallBuilderBase<TResp> WithResponseCacheTimeout(TimeSpan? timeout);

        /// <summary>
        /// Configures the call to be cancelled if the provided cancellation token is cancelled.
        /// </summary>
        /// <param name="token"></param>
        /// <returns>An awaitable call to the remote method.</returns>
        IActionCallBuilderBase<TResp> WithCancellationToken(CancellationToken token);

        /// <summary>
        /// Configures the call to use the provided OperationId.
        /// </summary>
        /// <param name="operationId"></param>
        /// <returns>An awaitable call to the remote method.</returns>
        IActionCallBuilderBase<TResp> WithOperationId(OperationId operationId);

        /// <summary>
        /// Configures the call with the provided service tag.
        /// </summary>
        /// <typeparam name="TServiceTag"></typeparam>
        /// <param name="value"></param>
        /// <returns>An awaitable call to the remote method.</returns>
        IActionCallBuilderBase<TResp> WithServiceTag<TServiceTag>(string value) where TServiceTag : ServiceTagAttribute;

        /// <summary>
        /// Configures the call with the JSON configuration options provided.
        /// </summary>
        /// <param name="configure"></param>
        /// <returns>An awaitable call to the remote method.</returns>
        IActionCallBuilderBase<TResp> ConfigureJson(Action<JsonSerializerOptions> configure);

        /// <summary>
        /// Await to call the remote method.
        /// </summary>
        Task<TResp> InvokeAsync();

        /// <summary>
        /// Await to call the remote method.
        /// </summary>
        Task<TUserResp> InvokeAsync<TUserResp>() where TUserResp : TResp;

        /// <summary>
        /// Await to call the remote method.
        /// </summary>
        TaskAwaiter<TResp> GetAwaiter();
    }
}
