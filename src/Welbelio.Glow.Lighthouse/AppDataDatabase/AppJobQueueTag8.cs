/*
 * Sealed AppJobQueueTag subtype tied to an optional AppJobQueue8 through Queue.
 */
using System.Collections.Generic;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobQueueTag8 : AppJobQueueTag
    {
        public AppJobQueue8? Queue      { get; set; }
    }
}
