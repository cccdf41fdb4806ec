using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

/// <summary>
/// One "tag key = value" pair, as edited in a list of tags.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class FilterTagEntry
{
    public string? Key { get; set; }

    public string? Value { get; set; }
}
