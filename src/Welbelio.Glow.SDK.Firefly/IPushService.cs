using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Represents the public push service interface for managing push connections in the Glow SDK.
/// </summary>
public interface IPushService
{
	/// <summary>
	/// Pushes a message asynchronously.
	/// </summary>
	/// <typeparam name="TMsg">The type of the message.</typeparam>
	/// <param name="clientId">The client ID.</param>
	/// <param name="topic">The push topic.</param>
	/// <param name="message">The message to be pushed.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	ValueTask<bool> PushMessageAsync<TMsg>(string clientId, PushTopic<TMsg> topic, TMsg message, CancellationToken cancellationToken = default);

	/// <summary>
	/// Sends a synchronous-looking Push request to a client and waits for its response.
	/// </summary>
	/// <typeparam name="TRequest">The type of the request payload.</typeparam>
	/// <typeparam name="TResponse">The type of the expected response payload.</typeparam>
	/// <param name="clientId">The connected push client id.</param>
	/// <param name="topic">The push topic.</param>
	/// <param name="request">The request payload.</param>
	/// <param name="cancellationToken">The cancellation token. The await may be cancelled, but the request may still reach the client.</param>
	/// <returns>The response received from the client.</returns>
	ValueTask<TResponse> PushCallAsync<TRequest, TResponse>(string clientId, PushTopic<TRequest, TResponse> topic, TRequest request, CancellationToken cancellationToken = default);

	/// <summary>
	/// Disconnects a connected push client.
	/// </summary>
	/// <param name="clientId">The client ID to disconnect.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	ValueTask<DisconnectPushClientResult> DisconnectClientAsync(string clientId, CancellationToken cancellationToken = default);

	/// <summary>
	/// Lists all of the connected clients of the current module.
	/// </summary>
	/// <param name="cancellationToken">The cancellation token.</param>
	IAsyncEnumerable<string> ListClientsAsync([EnumeratorCancellation] CancellationToken cancellationToken = default);

	/// <summary>
	/// Checks if a client with the specified client ID is connected.
	/// </summary>
	/// <param name="clientId">The client ID to check.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	/// <returns>True if the client is connected, otherwise false.</returns>
	ValueTask<bool> IsConnectedAsync(string clientId, CancellationToken cancellationToken = default);
}
