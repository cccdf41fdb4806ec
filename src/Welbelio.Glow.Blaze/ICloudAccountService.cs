using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze;

/// <summary>
/// Handles the cloud account service.
/// </summary>
public interface ICloudAccountService
{
    /// <summary>
    /// Checks if the session is valid.
    /// </summary>
    Task<bool> CheckSession();

    /// <summary>
    /// Logs in to the cloud account.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token for the asynchronous operation.</param>
    Task Login(CancellationToken cancellationToken);

    /// <summary>
    /// Logs out of the cloud account.
    /// </summary>
    Task Logout();

    /// <summary>
    /// Synchronizes connections with the cloud account.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token for the asynchronous operation.</param>
    Task SyncConnections(CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a connection from the cloud account.
    /// </summary>
    /// <param name="cloudId">The ID of the connection to delete.</param>
    Task DeleteConnection(long cloudId);

    /// <summary>
    /// Deletes multiple connections from the cloud account.
    /// </summary>
    /// <param name="cloudIds">A list of connection IDs to delete.</param>
    Task DeleteConnections(List<long> cloudIds);

    /// <summary>
    /// Gets a value indicating whether the user is logged in.
    /// </summary>
    public bool IsLoggedIn => !string.IsNullOrWhiteSpace(Token) && DateTime.UtcNow < Expires;

    /// <summary>
    /// Gets the token required for lighthouse.
    /// </summary>
    string Token { get; }

    /// <summary>
    /// Gets the user identifier.
    /// </summary>
    Guid? UserId { get; }

    /// <summary>
    /// Gets the username.
    /// </summary>
    string Username { get; }

    /// <summary>
    /// Gets the time when the session expires.
    /// </summary>
    DateTime Expires { get; }
}
