// Welbelio.DesktopNotifications on Linux desktops: sends the notification to the freedesktop.org
// notification service through notify-send (libnotify), with the urgency taken from the type.
using System.Diagnostics;
using System.Threading.Tasks;

namespace Welbelio.DesktopNotifications.FreeDesktop
{
    public class FreeDesktopNotificationManager : INotificationManager
    {
        public async Task ShowNotification(NotificationType type, string title, string message)
        {
            string urgency = type switch
            {
                NotificationType.Critical => "critical",
                NotificationType.Error => "normal",
                NotificationType.Information => "normal",
                _ => "low",
            };
            var info = new ProcessStartInfo("notify-send") { UseShellExecute = false };
            info.ArgumentList.Add("--urgency=" + urgency);
            info.ArgumentList.Add("--");
            info.ArgumentList.Add(title ?? string.Empty);
            info.ArgumentList.Add(message ?? string.Empty);
            using var process = Process.Start(info);
            if (process != null)
                await process.WaitForExitAsync();
        }
    }
}
