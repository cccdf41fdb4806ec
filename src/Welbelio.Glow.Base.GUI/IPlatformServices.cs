/*
 * Gathers the per-platform operations the GUI relies on, on top of process, link and task-bar
 * services. These cover device id, Firebase token, platform kind, notifications, camera
 * permission, key-value configuration, secure storage, and file and folder pickers. The Is* flags
 * derive from PlatformType, and several members have default bodies that implementers may leave
 * out.
 */
using Welbelio.GUI;
using System.ComponentModel;
namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IPlatformServices : IProcessLauncherService, ILinkLauncherService, ITaskBarService
{
    #region constants
    public const string Config_AutoLinkAccount = "auto_link_account";
    public const string Config_SyncCredentials = "sync_credentials";
    #endregion

    #region properties
    public Guid DeviceId { get; }

    public string FirebaseToken { get; }

    public PlatformTypes PlatformType { get; }

    /// <summary>
    /// Default interface member; it reads false unless the implementing type declares its own
    /// CanDeploy.
    /// </summary>
    public bool CanDeploy => false;

    /// <summary>
    /// None of these three checks Windows, so for PlatformTypes.Windows IsBrowser, IsDesktop and
    /// IsMobile are all false.
    /// </summary>
    public bool IsBrowser => PlatformType == PlatformTypes.Web;
    public bool IsDesktop => PlatformType == PlatformTypes.Desktop;
    public bool IsMobile => PlatformType == PlatformTypes.Android;
    #endregion

    #region notifications
    public void CreateNotification(NotificationType type, Microsoft.Extensions.Logging.LogLevel level, string title, string message, IDictionary<string, string> data);
    #endregion

    #region camera
    public Task<bool> CheckCameraPermission();
    #endregion

    #region configuration
    public Task DeleteConfiguration(string key);

    public Task WriteConfiguration(string key, string value);
    /// <summary>
    /// The nullable overloads let a caller store an absent number or flag. The matching Read
    /// methods return int? and bool?.
    /// </summary>
    public Task WriteConfiguration(string key, int? value);
    public Task WriteConfiguration(string key, bool? value);

    public Task<string> ReadConfiguration(string key);
    public Task<int?> ReadConfigurationInt(string key);
    public Task<bool?> ReadConfigurationBool(string key);
    #endregion

    #region secure storage
    public Task SecureStorageWrite(string key, string value);
    public Task<string> SecureStorageRead(string key);
    public Task SecureStorageDelete(string key);
    #endregion

    #region filepicker
    /// <summary>
    /// The picker defaults return a completed task holding null, so a platform without its own
    /// picker yields null instead of paths.
    /// </summary>
    public Task<string[]> OpenFilePickerAsync(FilePickerOpenOptions options) => Task.FromResult<string[]>(null);
    public Task<string> SaveFilePickerAsync(FilePickerSaveOptions options) => Task.FromResult<string>(null);
    #endregion

    #region folderpicker
    public Task<string> FolderPickerAsync(FolderPickerOptions options) => Task.FromResult<string>(null);
    #endregion
}
