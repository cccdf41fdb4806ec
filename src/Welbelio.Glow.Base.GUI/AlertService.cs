using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

/// <summary>
/// IAlertService for the desktop apps: each call builds an Alert and raises OnAlert for the views
/// that show alerts. Clear raises an alert that carries only the id, meaning "remove".
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class AlertService : IAlertService
{
    public event Action<Alert> OnAlert;

    public void Success(string message, bool autoClose = true, int? autoCloseDelay = null)
        => Alert(new Alert { Type = AlertType.Success, Message = message, AutoClose = autoClose, AutoCloseDelay = autoCloseDelay });

    public void Error(string message, bool autoClose = true, int? autoCloseDelay = null)
        => Alert(new Alert { Type = AlertType.Error, Message = message, AutoClose = autoClose, AutoCloseDelay = autoCloseDelay });

    public void Info(string message, bool autoClose = true, int? autoCloseDelay = null)
        => Alert(new Alert { Type = AlertType.Info, Message = message, AutoClose = autoClose, AutoCloseDelay = autoCloseDelay });

    public void Warn(string message, bool autoClose = true, int? autoCloseDelay = null)
        => Alert(new Alert { Type = AlertType.Warning, Message = message, AutoClose = autoClose, AutoCloseDelay = autoCloseDelay });

    public void Alert(Alert alert)
        => OnAlert?.Invoke(alert);

    public void Clear(string id = null)
        => OnAlert?.Invoke(new Alert { Id = id });
}
