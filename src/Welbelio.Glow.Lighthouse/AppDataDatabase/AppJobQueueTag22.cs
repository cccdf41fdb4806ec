/*
 * AppJobQueueTag subclass that holds a reference to an AppJobQueue22.
 */
using System.Collections.Generic;

using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueueTag22 : AppJobQueueTag
{
	public AppJobQueue22 Queue { get; set; }
}
