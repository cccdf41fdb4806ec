/*
 * Extends IChannel with a connection lifecycle: connect to a host for a user, optionally reporting
 * progress text, open a quantum space by id, then disconnect. It also exposes the open space's id,
 * name and transport.
 */
using Welbelio.Glow.Base.Blaze.ViewModels;
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IConnectionManager : IChannel
{
    long? QuantumSpaceId { get; }
    string QuantumSpaceName { get; }
    ITransport Transport { get; }
    Task<bool> OpenQuantumSpace(long id, CancellationToken cancellationToken);
    Task ConnectAsync(int connectionId, string connectionName, Welbelio.SPChannel.Connection newClient, string host, string username, CancellationToken cancellationToken, Action<string> progressCB = null);
    Task DisconnectAsync();
}
