/*
 * Links one AppJob23 to one AppJobQueueTag23 on top of the AppJobTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag23 : AppJobTag
{
	public AppJob23 Job { get; set; }
	public AppJobQueueTag23 Tag { get; set; }
}
