/*
 * Metrics purge settings hold a single age limit, defaulting to 360, with no switch to turn it
 * off.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.Jobs.Metrics.Purge;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Metadata
{
	public int Date_OlderThan { get; set; } = 360;
}
