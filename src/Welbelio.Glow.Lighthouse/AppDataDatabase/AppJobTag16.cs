namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a job tag
    /// </summary>
    public sealed class AppJobTag16 : AppJobTag
    {
        /// <summary>
        /// Pairs a 1.6 job with a 1.6 job queue tag.
        /// </summary>
        public AppJob16 Job { get; set; }
        public AppJobQueueTag16 Tag { get; set; }
    }
}
