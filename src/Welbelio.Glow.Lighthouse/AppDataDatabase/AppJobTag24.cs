/*
 * Links one AppJob24 to one AppJobQueueTag24 on top of the AppJobTag base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobTag24 : AppJobTag
{
	public AppJob24 Job { get; set; }
	public AppJobQueueTag24 Tag { get; set; }
}
