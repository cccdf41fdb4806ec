/*
 * Implements ICloudAccountService with no account behind it: every operation completes at once and
 * does nothing, CheckSession reports false, and the identity properties return null.
 */
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze;

public class NoopCloudAccountService : ICloudAccountService
{
    /// <summary>
    /// A single shared instance; the type holds no state, so one object serves every caller.
    /// </summary>
    public static readonly NoopCloudAccountService Instance = new NoopCloudAccountService();
    public string Token => null;

    public string Username => null;
    public Guid? UserId => null;

    /// <summary>
    /// new DateTime() is DateTime.MinValue, so the default IsLoggedIn check fails on the expiry
    /// test as well as on the null Token.
    /// </summary>
    public DateTime Expires => new DateTime();

    public Task<bool> CheckSession()
    {
        return Task.FromResult(false);
    }

    public Task DeleteConnection(long cloudId)
    {
        return Task.CompletedTask;
    }

    public Task DeleteConnections(List<long> cloudIds)
    {
        return Task.CompletedTask;
    }

    public Task Login(System.Threading.CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    public Task Logout()
    {
        return Task.CompletedTask;
    }

    public Task SyncConnections(System.Threading.CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }
}
