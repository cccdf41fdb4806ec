/*
 * Purge settings for app state machines, with status filters and optional age and count limits.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppStateMachines.Purge;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Metadata
{
	/// <summary>
	/// By default, Completed, Faulted and Canceled are true and Running is false; the limits start
	/// off, with defaults of 180 and 10000.
	/// </summary>
	public bool Filter_Running { get; set; } = false;
	public bool Filter_Completed { get; set; } = true;
	public bool Filter_Faulted { get; set; } = true;
	public bool Filter_Canceled { get; set; } = true;
	public bool ByDate { get; set; } = false;
	public int Date_OlderThan { get; set; } = 180;
	public bool ByVolume { get; set; } = false;
	public int Volume_KeepLatest { get; set; } = 10000;
}
