/*
 * Sealed AppJobQueueTag subtype tied to an optional AppJobQueue10 through Queue.
 */
using System.Collections.Generic;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobQueueTag10 : AppJobQueueTag
    {
        public AppJobQueue10? Queue      { get; set; }
    }
}
