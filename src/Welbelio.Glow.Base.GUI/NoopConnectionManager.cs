/*
 * Stands in for a connection manager when there is no server connection. Connect and disconnect
 * finish at once without doing anything, and OpenQuantumSpace reports false. Every request or
 * channel call returns a task already faulted with InvalidOperationException. Listener
 * registration is ignored, and the class keeps no state, so its calls may come in any order.
 */
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public class NoopConnectionManager : IConnectionManager
{
    /// <summary>
    /// Get-only with no initializer or constructor, so it is always null; the same holds for
    /// QuantumSpaceName.
    /// </summary>
    public long? QuantumSpaceId { get; }

    public string QuantumSpaceName { get; }

    /// <summary>
    /// Discards the listener; no channel events are ever raised here.
    /// </summary>
    public void AddListener(IChannelEventListener listener)
    {
    }

    /// <summary>
    /// Null here, not a NoopTransport, so callers that read Transport.IsConnected must check for
    /// null first.
    /// </summary>
    public ITransport Transport => null;

    /// <summary>
    /// Ignores every argument: the cancellation token is not observed and progressCB is never
    /// called.
    /// </summary>
    public Task ConnectAsync(int connectionId, string connectionName, Connection newClient, string host, string username, CancellationToken cancellationToken, Action<string> progressCB = null)
    {
        return Task.CompletedTask;
    }

    public Task DisconnectAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// There is no server, so no space opens.
    /// </summary>
    public Task<bool> OpenQuantumSpace(long id, CancellationToken cancellationToken)
    {
        return Task.FromResult(false);
    }

    /// <summary>
    /// Requests and channels fail: there is no connection to send them on.
    /// </summary>
    public ValueTask<TResp> SendRequestAsync<TResp>(object request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, CommonRPCChannel.OnRequestProgressReceivedDelegate? progressReportCB = null)
        where TResp : class
        => ValueTask.FromException<TResp>(notConnected());

    /// <summary>
    /// The exception sits inside the returned ValueTask and is not thrown by the call itself; it
    /// surfaces only when the result is awaited.
    /// </summary>
    public ValueTask<TResp> SendSystemRequestAsync<TResp>(object request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, CommonRPCChannel.OnRequestProgressReceivedDelegate? progressReportCB = null)
        where TResp : class
        => ValueTask.FromException<TResp>(notConnected());

    /// <summary>
    /// ErrorCode and ErrorMessage are left untouched, so callers get the failure only through the
    /// faulted task.
    /// </summary>
    public Task<TChannel> CreateNewChannelAsync<TChannel>(object Request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, ISerializer? NewChannelSerializer = null, AsyncRef<int> ErrorCode = null, AsyncRef<string> ErrorMessage = null)
        where TChannel : Channel, new()
        => Task.FromException<TChannel>(notConnected());

    public Task<TChannel> CreateNewSystemChannelAsync<TChannel>(object Request, TimespanEx? Timeout = null, CancellationToken cancellationToken = default, ISerializer? NewChannelSerializer = null, AsyncRef<int> ErrorCode = null, AsyncRef<string> ErrorMessage = null)
        where TChannel : Channel, new()
        => Task.FromException<TChannel>(notConnected());

    /// <summary>
    /// Builds a new exception for each call, so no exception instance is shared between failed
    /// tasks.
    /// </summary>
    private static Exception notConnected() => new InvalidOperationException("Not connected");

    /// <summary>
    /// No-op to match AddListener, which stores nothing.
    /// </summary>
    public void RemoveListener(IChannelEventListener listener)
    {
    }
}
