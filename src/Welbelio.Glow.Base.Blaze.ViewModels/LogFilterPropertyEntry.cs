using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

/// <summary>
/// One "property key = value" condition of the log filter, as edited on the filter page.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class LogFilterPropertyEntry
{
    public string? Key { get; set; }

    public string? Value { get; set; }
}
