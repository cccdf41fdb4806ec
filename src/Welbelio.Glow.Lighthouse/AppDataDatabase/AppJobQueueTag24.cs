/*
 * AppJobQueueTag subclass that holds a reference to an AppJobQueue24.
 */
using System.Collections.Generic;

using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueueTag24 : AppJobQueueTag
{
	public AppJobQueue24 Queue { get; set; }
}
