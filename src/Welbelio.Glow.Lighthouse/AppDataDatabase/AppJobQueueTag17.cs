using System.Collections.Generic;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a job queue tag
    /// </summary>
    public sealed class AppJobQueueTag17 : AppJobQueueTag
    {
        /// <summary>
        /// Ties the tag to a job queue of the same 1.7 version.
        /// </summary>
        public AppJobQueue17 Queue { get; set; }
    }
}
