/*
 * Contract for raising and clearing alerts. The four level methods take a message and auto-close
 * settings, and Alert takes a fully built Alert. OnAlert is the event that passes an Alert to
 * subscribers.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IAlertService
{
    event Action<Alert> OnAlert;

    void Success(string message, bool autoClose = true, int? autoCloseDelay = null);
    void Error(string message, bool autoClose = true, int? autoCloseDelay = null);
    void Info(string message, bool autoClose = true, int? autoCloseDelay = null);
    void Warn(string message, bool autoClose = true, int? autoCloseDelay = null);
    void Alert(Alert alert);
    void Clear(string id = null);
}
