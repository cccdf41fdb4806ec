using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum NotificationType
{
    /// <summary>
    /// An incident raised by the Lighthouse.
    /// </summary>
    Incident,
    /// <summary>
    /// A short in-app message (snackbar) for low-level notices.
    /// </summary>
    Snackbar,
}
