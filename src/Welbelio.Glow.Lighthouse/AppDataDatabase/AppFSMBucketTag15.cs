namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a tag for an FSM Bucket
    /// </summary>
    public sealed class AppFSMBucketTag15 : AppFSMBucketTag
    {
        /// <summary>
        /// Ties the tag to a bucket of the same 1.5 version.
        /// </summary>
        public AppFSMBucket15 Bucket { get; set; }
    }
}
