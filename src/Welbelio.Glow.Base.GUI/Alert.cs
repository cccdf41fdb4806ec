/*
 * Holds one alert: its kind, message text, whether and after how long it closes itself, and a fade
 * flag.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public class Alert
{
    public string Id { get; set; }
    public AlertType Type { get; set; }
    public string Message { get; set; }
    public bool AutoClose { get; set; }
    public int? AutoCloseDelay { get; set; }
    public bool Fade { get; set; }
}
