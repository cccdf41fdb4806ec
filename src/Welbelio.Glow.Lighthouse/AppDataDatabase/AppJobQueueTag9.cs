/*
 * Sealed AppJobQueueTag subtype tied to an optional AppJobQueue9 through Queue.
 */
using System.Collections.Generic;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobQueueTag9 : AppJobQueueTag
    {
        public AppJobQueue9? Queue      { get; set; }
    }
}
