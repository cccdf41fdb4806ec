/*
 * Holds one saved connection's settings: host and port, credentials and auth flags, notification
 * mode, its place in a directory tree and cloud sync state. The computed path properties combine
 * Directory and Name, and ToString returns FullPath.
 */
using System;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze;

[EditorBrowsable(EditorBrowsableState.Never)]
public class ConnectionDescriptor
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum NotificationModes
    {
        Enabled,
        Muted,
        Disabled
    }

    public int Id { get; set; }


    public string Name { get; set; }
    public string Description { get; set; }

    public string Username { get; set; }

    public bool UseCloudAuth { get; set; }
    public bool UseAuthAgent { get; set; }
        
    public string PasswordHash { get; set; }
    public string qSpace { get; set; }
        
        
    public string ServerPublicKey { get; set; }
    public bool UseSSL { get; set; }

    public Guid NotificationChannelToken { get; set; }
    public NotificationModes NotificationMode { get; set; }

    public int OrderIndex { get; set; } = 100;

    public bool IsDirectory { get; set; }
    public string Directory { get; set; }

    public long CloudId { get; set; } = 0;
    public bool IsCloudSynced { get; set; } = false;
    public DateTime LastSynced { get; set; }
    public DateTime LastUpdated { get; set; }


    /// <summary>
    /// Directory entries join Directory, minus trailing slashes, with "/" (Directory "a/b/", Name
    /// "c" gives "a/b/c"). Other entries join with ":" untrimmed, giving "a/b/:c".
    /// </summary>
    public string FullPath => IsDirectory ? $"{Directory?.TrimEnd('/')}/{Name}" : $"{Directory}:{Name}";
    public string HostnameTruncated => Hostname?.Clamp(32, "...");
    /// <summary>
    /// Collapses "/:" first so a trailing slash isn't doubled: "a/b/:c" becomes "a/b/c", and "a:c"
    /// becomes "a/c".
    /// </summary>
    public string FullPathHuman => FullPath?.Replace("/:", "/")?.Replace(":", "/");

    public override string ToString()
    {
        return FullPath;
    }

    public string Hostname { get; set; } = "127.0.0.1";
    public int Port { get; set; } = 15000;
}
