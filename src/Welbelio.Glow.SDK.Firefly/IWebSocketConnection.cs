using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;
/// <summary>
/// Represents a WebSocket connection used in the push service.
/// </summary>
public interface IWebSocketConnection : IAsyncDisposable
{
	/// <summary>
	/// Gets the Photon action context.
	/// </summary>
	IActionContext Context { get; }

	/// <summary>
	/// Gets the cancellation token that is used to indicate that the connection has been aborted.
	/// </summary>
	CancellationToken ConnectionAborted { get; }

	/// <summary>
	/// Gets the WebSocket server socket.
	/// </summary>
	/// <returns>A task that represents the asynchronous operation and contains the WebSocket server socket.</returns>
	Task<WebSocket> GetServerSocket();

	/// <summary>
	/// Gets a value indicating whether the WebSocket connection is disposed.
	/// </summary>
	public bool IsDisposed { get; }
}
