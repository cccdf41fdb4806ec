// Welbelio.DesktopNotifications on Windows: shows the notification as a tray balloon through
// PowerShell (System.Windows.Forms.NotifyIcon), with the icon taken from the type.
using System.Diagnostics;
using System.Threading.Tasks;

namespace Welbelio.DesktopNotifications.Windows
{
    public class WindowsNotificationManager : INotificationManager
    {
        public async Task ShowNotification(NotificationType type, string title, string message)
        {
            string icon = type switch
            {
                NotificationType.Critical => "Error",
                NotificationType.Error => "Warning",
                NotificationType.Information => "Info",
                _ => "None",
            };
            string script =
                "Add-Type -AssemblyName System.Windows.Forms; Add-Type -AssemblyName System.Drawing; " +
                "$n = New-Object System.Windows.Forms.NotifyIcon; $n.Icon = [System.Drawing.SystemIcons]::Information; $n.Visible = $true; " +
                "$n.ShowBalloonTip(5000, $args[0], $args[1], [System.Windows.Forms.ToolTipIcon]::" + icon + "); Start-Sleep -Seconds 6; $n.Dispose()";
            var info = new ProcessStartInfo("powershell") { UseShellExecute = false, CreateNoWindow = true };
            info.ArgumentList.Add("-NoProfile");
            info.ArgumentList.Add("-Command");
            info.ArgumentList.Add("& {" + script + "}");
            info.ArgumentList.Add(title ?? string.Empty);
            info.ArgumentList.Add(message ?? string.Empty);
            using var process = Process.Start(info);
            if (process != null)
                await process.WaitForExitAsync();
        }
    }
}
