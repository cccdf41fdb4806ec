/*
 * Adapts desktop services for a Photino-hosted Blazor app: native file and folder dialogs, desktop
 * notifications, taskbar progress, process and link launching, and key/value configuration. The
 * three picker methods share one flow: fixFilters builds dialog filters, fixStartLocation picks
 * the initial folder, the Photino window shows the dialog, and keepStartLocation stores the chosen
 * folder in a static field that later dialogs in the process start from. SetPhotinoWindow must be
 * called first, or every picker returns null. Configuration calls lock on the instance around the
 * shared ApplicationSettingsBase and swallow any exception.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Welbelio.GUI;
using Welbelio.GUI.Desktop.Services;
using NotificationTypes = Welbelio.Glow.Base.GUI.NotificationType;
using NotificationTypesEx = Welbelio.DesktopNotifications.NotificationType;
using Welbelio.DesktopNotifications;
using System.IO;
using Welbelio.DesktopNotifications.Windows;
using Welbelio.DesktopNotifications.FreeDesktop;

namespace Welbelio.Glow.Base.GUI.Dekstop.Blazor
{
    public class PlatformServices : IPlatformServices, IProcessLauncherService, ILinkLauncherService, ITaskBarService
    {
        private TaskBarService taskbarService;

        /// <summary>
        /// Starts at the user's Documents folder and is updated after each dialog, so the next
        /// dialog opens where the last one ended.
        /// </summary>
        static string lastfilePickerDirLocation = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        private Photino.NET.PhotinoWindow window = null;
        private INotificationManager notificationManager;

        /// <summary>
        /// Uses the caller's location, or the remembered one when null, and returns null if the
        /// folder does not exist or checking it throws, leaving the start folder to the dialog.
        /// </summary>
        private static string fixStartLocation(string location)
        {
            string start = Path.Combine(location ?? lastfilePickerDirLocation);
            try
            {
                if (!Directory.Exists(start))
                    start = null;
            }
            catch
            {
                start = null;
            }
            return start;
        }

        /// <summary>
        /// Caller filters are returned as given, even when empty. Without filters, a default name
        /// such as "report.csv" gives three filters: "report.csv File" matching that exact name,
        /// "csv File" matching csv, and "All Files" matching "*". With no usable default name, only
        /// "All Files" is offered.
        /// </summary>
        private static (string Name, string[]? Extensions)[] fixFilters(List<FilePickerFileFilter> filters, string default_filename)
        {
            (string Name, string[]? Extensions)[] result = filters?.Select(f => (f.Name, f.Extensions?.ToArray())).ToArray();
            if (result != null)
                return result;

            if (!string.IsNullOrWhiteSpace(default_filename) && !string.IsNullOrWhiteSpace(Path.GetExtension(default_filename)))
            {
                var fileExt = Path.GetExtension(default_filename).TrimStart('.');

                result = [
                    (Path.GetFileName(default_filename) + " File", [Path.GetFileName(default_filename)]),
                    (fileExt + " File", [fileExt]),
                    ("All Files", ["*"])
                ];
            }
            else
            {
                result = [
                    ("All Files", ["*"])
                ];
            }
            return result;
        }

        /// <summary>
        /// For a file the containing directory is kept, for a folder the path itself, and only when
        /// that directory exists. Errors are ignored so a bad path never fails the dialog call.
        /// </summary>
        private static void keepStartLocation(string filePath, bool isfolder)
        {
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                try
                {
                    string dir = isfolder ? filePath : Path.GetDirectoryName(filePath);
                    if (Directory.Exists(dir))
                        lastfilePickerDirLocation = dir ?? Environment.CurrentDirectory;
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Appends an extension only when the chosen name has none. For example, "report" with
        /// filters csv and "*" and default name "out.txt" gives candidates ".txt", ".csv", so the
        /// result is "report.txt". A name that already has an extension is returned unchanged.
        /// </summary>
        private static string fixFileExtension(string file, List<FilePickerFileFilter> filters, string default_file = null)
        {
            if (file == null)
                return null;

            // Wildcard entries are dropped and a dot is added, so filter extensions become
            // candidates like ".csv".
            List<string> allowed_exts = filters?.SelectMany(f => f.Extensions ?? new()).Where(e => e != "*").Select(e => "." + e).ToList();
            if (!string.IsNullOrWhiteSpace(default_file))
            {
                string defext = Path.GetExtension(default_file);
                if (!string.IsNullOrWhiteSpace(defext))
                {
                    if (allowed_exts == null)
                        allowed_exts = new();
                    // The default file's extension goes first so it wins over the filter
                    // extensions.
                    allowed_exts.Insert(0, defext);
                }
            }

            string fileExt = Path.GetExtension(file);
            if (string.IsNullOrWhiteSpace(fileExt) && allowed_exts != null && allowed_exts.Count>0 && !allowed_exts.Any(e => e == fileExt))
            {
                file += allowed_exts.FirstOrDefault();
            }

            return file;
        }

        private LinkLauncherService linkLauncher = new LinkLauncherService();
        private ProcessLauncherService processLauncher = new ProcessLauncherService();
        private readonly ApplicationSettingsBase Settings;

        /// <summary>
        /// Fixed values: no device id, no push token, and deployment always allowed on desktop.
        /// </summary>
        public Guid DeviceId => Guid.Empty;

        public PlatformTypes PlatformType => PlatformTypes.Desktop;

        public string FirebaseToken => null;

        public bool CanDeploy => true;

        public PlatformServices(ApplicationSettingsBase Settings)
        {
            this.Settings = Settings;
            // The taskbar service exists only on Windows, so the taskbar methods below do nothing
            // on other platforms.
            if (EnvironmentEx.IsRunningOnWindows)
                taskbarService = new TaskBarService();
            // If the notification manager cannot be created the field stays null, and the catch in
            // CreateNotification absorbs the exception when a notification is later attempted.
            try
            {
                if (EnvironmentEx.IsRunningOnWindows)
                {
                    notificationManager = new WindowsNotificationManager();
                }
                else
                {
                    notificationManager = new FreeDesktopNotificationManager();
                }
            }
            catch { }
        }

        public void SetPhotinoWindow(Photino.NET.PhotinoWindow window)
        {
            this.window = window;
        }
        /// <summary>
        /// Maps the log level one step up: Error or Critical becomes a critical notification,
        /// Warning an error, Information an information notification, and Trace or Debug stays
        /// unspecified. The returned task is discarded, so the call does not wait for the
        /// notification to appear.
        /// </summary>
        public void CreateNotification(Welbelio.Glow.Base.GUI.NotificationType type, 
                                       LogLevel level, 
                                       string title, 
                                       string message, 
                                       IDictionary<string, string> data)
        {
            NotificationTypesEx t = NotificationTypesEx.Unspecified;

            if (level >= LogLevel.Error)
            {
                t = NotificationTypesEx.Critical;
            }
            else if (level >= LogLevel.Warning)
            {
                t = NotificationTypesEx.Error;
            }
            else if (level >= LogLevel.Information)
            {
                t = NotificationTypesEx.Information;
            }

            try
            {
                _  = notificationManager.ShowNotification(t, title, message);
            }
            catch { }
        }

        /// <summary>
        /// Returns null when no window is set or the dialog returns nothing; the first selected
        /// file sets the remembered folder.
        /// </summary>
        public async Task<string[]> OpenFilePickerAsync(FilePickerOpenOptions options)
        {
            var exts = fixFilters(options.Filters, null);
            string start = fixStartLocation(options.StartLocation);
            var files = window?.ShowOpenFile(options.Title, start, options.AllowMultiple, exts);
            keepStartLocation(files?.FirstOrDefault(), false);
            return files;

        }

        public async Task<string> FolderPickerAsync(FolderPickerOptions options)
        {
            string start = fixStartLocation(options.StartLocation);
            // The dialog runs in single-selection mode, so only the first returned path is used.
            var files = window?.ShowOpenFolder(options.Title, start, false);
            string file = files?.FirstOrDefault();
            keepStartLocation(file, true);
            return file;

        }

        /// <summary>
        /// The default file name feeds both the dialog filters and the extension fix, so a name
        /// typed without an extension gets the default file's extension.
        /// </summary>
        public async Task<string> SaveFilePickerAsync(FilePickerSaveOptions options)
        {
            var exts = fixFilters(options.Filters, options.Filename);
            string start = fixStartLocation(options.StartLocation);
            var file = window?.ShowSaveFile(options.Title, start, exts);
            string fileToSave = fixFileExtension(file, options.Filters, options.Filename);
            keepStartLocation(fileToSave, false);
            return fileToSave;
        }

        public void LaunchProcess(string process, string arguments)
        => processLauncher.LaunchProcess(process, arguments);

        public Task<bool> LaunchUrl(string url)
            => linkLauncher.LaunchUrl(url);

        /// <summary>
        /// Desktop has no camera permission prompt, so access is reported as granted.
        /// </summary>
        public Task<bool> CheckCameraPermission()
        {
            return Task.FromResult(true);
        }

        public void SetTaskBarState(TaskbarItemProgressState state)
        {
            taskbarService?.SetTaskBarState(state);
        }

        public void SetTaskBarState(TaskbarItemProgressState state, double value, double max)
        {
            taskbarService?.SetTaskBarState(state, value, max);
        }

        public void SetTaskBarProgress(double value, double max)
        {
            taskbarService?.SetTaskBarProgress(value, max);
        }

        public async Task DeleteConfiguration(string key)
        {
            // Locking the instance serializes every read and write of the shared settings object;
            // setting null clears the value and Save persists it immediately.
            lock(this)
            {
                try
                {
                    Settings[key] = null;
                    Settings.Save();
                }
                catch { }
            }
        }

        public async Task WriteConfiguration(string key, string value)
        {
            lock (this)
            {
                try
                {
                    Settings[key] = value;
                    Settings.Save();
                }
                catch { }
            }
        }

        public async Task WriteConfiguration(string key, int? value)
        {
            lock (this)
            {
                try
                {
                    Settings[key] = value;
                    Settings.Save();
                }
                catch { }
            }
        }

        public async Task WriteConfiguration(string key, bool? value)
        {
            lock (this)
            {
                try
                {
                    Settings[key] = value;
                    Settings.Save();
                }
                catch { }
            }
        }

        public async Task<string> ReadConfiguration(string key)
        {
            lock (this)
                try
                {
                    // The "as" cast gives null both for a missing key and for a value stored under
                    // another type, and any settings error also yields null.
                    return Settings[key] as string;
                }
                catch { return null; }
        }

        public async Task<int?> ReadConfigurationInt(string key)
        {
            lock (this)
                try
                {
                    return Settings[key] as int?;
                }
                catch { return null; }
        }

        public async Task<bool?> ReadConfigurationBool(string key)
        {
            lock (this)
                try
                {
                    return Settings[key] as bool?;
                }
                catch { return null; }
        }

        /// <summary>
        /// Secure storage has no desktop implementation; every call throws NotSupportedException.
        /// </summary>
        public Task SecureStorageWrite(string key, string value)
        {
            throw new NotSupportedException();
        }

        public Task<string> SecureStorageRead(string key)
        {
            throw new NotSupportedException();
        }

        public async Task SecureStorageDelete(string key)
        {
            throw new NotSupportedException();
        }
    }
}
