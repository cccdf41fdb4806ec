/*
 * Sealed AppJobQueueTag subtype tied to an optional AppJobQueue7 through Queue.
 */
using System.Collections.Generic;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobQueueTag7 : AppJobQueueTag
    {
        public AppJobQueue7? Queue      { get; set; }
    }
}
