// Welbelio.DesktopNotifications: the desktop notification types PlatformServices names (nothing in
// the tree declared them). Only what it calls: a notification type, the manager interface, and one
// manager per desktop that hands the notification to the system's own notifier.
using System.Threading.Tasks;

namespace Welbelio.DesktopNotifications
{
    public enum NotificationType
    {
        Unspecified,
        Information,
        Error,
        Critical,
    }

    public interface INotificationManager
    {
        Task ShowNotification(NotificationType type, string title, string message);
    }
}
