/*
 * Purge settings for archives. The date and volume limits start off, with defaults of 360 and 4 to
 * keep.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.Jobs.Archives.Purge;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Metadata
{
	public bool ByDate { get; set; } = false;
	public int Date_OlderThan { get; set; } = 360;
	public bool ByVolume { get; set; } = false;
	public int Volume_KeepLatest { get; set; } = 4;
}
