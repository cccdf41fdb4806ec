using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

/// <summary>
/// What the console knows about its current Lighthouse connection and signed-in user. Filled by
/// ConnectionManager after sign-in and cleared with Reset when the connection goes.
/// </summary>
public sealed class ConnectionInfo
{
    public int ConnectionID { get; set; }
    public string ConnectionName { get; set; }
    public string Hostname { get; set; }
    public string Username { get; set; }
    public string UserRole { get; set; }
    public long? UserId { get; set; }
    public UserPrivileges Privileges { get; set; }
    public string LighthouseVersionStr { get; set; }
    public Version LighthouseVersion { get; set; }
    public int AdminIncidents { get; set; }
    public int UserIncidents { get; set; }
    public bool IsLighthouseRunningInReactor { get; set; }

    /// <summary>
    /// Same test as the Lighthouse's own: the role's privileges hold every administrator bit.
    /// </summary>
    public bool IsAdmin => Privileges.HasFlag(UserPrivileges.Administator);

    public void Reset()
    {
        ConnectionID = 0;
        ConnectionName = null;
        Hostname = null;
        Username = null;
        UserRole = null;
        UserId = null;
        Privileges = UserPrivileges.None;
        LighthouseVersionStr = null;
        LighthouseVersion = null;
        AdminIncidents = 0;
        UserIncidents = 0;
        IsLighthouseRunningInReactor = false;
    }
}
