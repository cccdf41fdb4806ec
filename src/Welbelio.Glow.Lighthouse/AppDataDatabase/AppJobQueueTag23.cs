/*
 * AppJobQueueTag subclass that holds a reference to an AppJobQueue23.
 */
using System.Collections.Generic;

using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueueTag23 : AppJobQueueTag
{
	public AppJobQueue23 Queue { get; set; }
}
