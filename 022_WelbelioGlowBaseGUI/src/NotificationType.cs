using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum NotificationType
{
    /// <summary>
    /// Only category currently passed to CreateNotification.
    /// </summary>
    Incident,
}
