using System.ComponentModel;

namespace Welbelio.Glow.Firefly;

/// <summary>
/// A configured range: the lower and the upper value of one setting (e.g. a container's CPU).
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class ConfigMinMax<T>
{
    public T Min { get; set; } = default!;

    public T Max { get; set; } = default!;
}
