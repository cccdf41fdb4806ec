using System.Collections.Generic;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a job queue tag
    /// </summary>
    public sealed class AppJobQueueTag16 : AppJobQueueTag
    {
        /// <summary>
        /// Ties the tag to a job queue of the same 1.6 version.
        /// </summary>
        public AppJobQueue16 Queue { get; set; }
    }
}
