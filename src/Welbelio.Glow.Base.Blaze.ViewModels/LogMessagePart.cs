using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

/// <summary>
/// One piece of a rendered log message: plain text, or (IsKey) the value of a template
/// placeholder, with the property name in Tag and the color it is shown in.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class LogMessagePart
{
    public string Text { get; set; } = "";

    public bool IsKey { get; set; }

    public string? Tag { get; set; }

    public string? Color { get; set; }
}
