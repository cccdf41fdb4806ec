using System.Collections.Generic;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a job queue tag
    /// </summary>
    public sealed class AppJobQueueTag15 : AppJobQueueTag
    {
        /// <summary>
        /// Ties the tag to a job queue of the same 1.5 version.
        /// </summary>
        public AppJobQueue15 Queue { get; set; }
    }
}
