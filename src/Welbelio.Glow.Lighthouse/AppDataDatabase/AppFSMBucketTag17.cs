namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a tag for an FSM Bucket
    /// </summary>
    public sealed class AppFSMBucketTag17 : AppFSMBucketTag
    {
        /// <summary>
        /// Ties the tag to a bucket of the same 1.7 version.
        /// </summary>
        public AppFSMBucket17 Bucket { get; set; }
    }
}
