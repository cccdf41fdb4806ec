/*
 * Links one AppJob22 to one AppJobQueueTag22 on top of the AppJobTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag22 : AppJobTag
{
	public AppJob22 Job { get; set; }
	public AppJobQueueTag22 Tag { get; set; }
}
