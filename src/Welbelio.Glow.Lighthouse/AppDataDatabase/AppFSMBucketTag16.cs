namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a tag for an FSM Bucket
    /// </summary>
    public sealed class AppFSMBucketTag16 : AppFSMBucketTag
    {
        /// <summary>
        /// Ties the tag to a bucket of the same 1.6 version.
        /// </summary>
        public AppFSMBucket16 Bucket { get; set; }
    }
}
