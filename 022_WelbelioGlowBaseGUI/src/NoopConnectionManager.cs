using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.SPChannel;
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

/// <summary>
/// Placeholder manager: its members here have no effect, Transport is null and the space id and
/// name stay unset.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class NoopConnectionManager : IConnectionManager
{
    public long? QuantumSpaceId { get; }

    public string QuantumSpaceName { get; }

    public void AddListener(IChannelEventListener listener)
    {
    }

    public ITransport Transport => null;

    /// <summary>
    /// Completes immediately without connecting; callers get no error and no progress callbacks.
    /// </summary>
    public Task ConnectAsync(int connectionId, string connectionName, Connection newClient, string host, string username, CancellationToken cancellationToken, Action<string> progressCB = null)
    {
        return Task.CompletedTask;
    }

    public Task DisconnectAsync()
    {
        return Task.CompletedTask;
    }

    public void RemoveListener(IChannelEventListener listener)
    {
    }
}
