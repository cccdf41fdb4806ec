/*
 * Sealed AppFSMBucketTag subtype pointing at an optional AppFSMBucket7 through Bucket.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMBucketTag7 : AppFSMBucketTag
    {
        public AppFSMBucket7? Bucket       { get; set; }
    }
}
