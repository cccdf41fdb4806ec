namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a job tag
    /// </summary>
    public sealed class AppJobTag15 : AppJobTag
    {
        /// <summary>
        /// Pairs a 1.5 job with a 1.5 job queue tag.
        /// </summary>
        public AppJob15 Job { get; set; }
        public AppJobQueueTag15 Tag { get; set; }
    }
}
