namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a job tag
    /// </summary>
    public sealed class AppJobTag17 : AppJobTag
    {
        /// <summary>
        /// Pairs a 1.7 job with a 1.7 job queue tag.
        /// </summary>
        public AppJob17 Job { get; set; }
        public AppJobQueueTag17 Tag { get; set; }
    }
}
