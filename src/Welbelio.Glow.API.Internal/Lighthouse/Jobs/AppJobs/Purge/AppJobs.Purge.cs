/*
 * Plain settings, without MessagePack attributes, for purging app jobs: filters on job status and
 * kind, plus optional age and count limits.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.Jobs.AppJobs.Purge;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Metadata
{
	/// <summary>
	/// By default, only Completed, Faulted, Canceled and OneTime are true; Pending, Scheduled,
	/// Running, Failed and Recurring start false.
	/// </summary>
	public bool Filter_Pending { get; set; } = false;
	public bool Filter_Scheduled { get; set; } = false;
	public bool Filter_Running { get; set; } = false;
	public bool Filter_Failed { get; set; } = false;
	public bool Filter_Completed { get; set; } = true;
	public bool Filter_Faulted { get; set; } = true;
	public bool Filter_Canceled { get; set; } = true;
	public bool Filter_OneTime { get; set; } = true;
	public bool Filter_Recurring { get; set; } = false;
	/// <summary>
	/// Both limits start switched off; if enabled, their defaults are 180 for age and 10000 entries
	/// to keep.
	/// </summary>
	public bool ByDate { get; set; } = false;
	public int Date_OlderThan { get; set; } = 180;
	public bool ByVolume { get; set; } = false;
	public int Volume_KeepLatest { get; set; } = 10000;
}
