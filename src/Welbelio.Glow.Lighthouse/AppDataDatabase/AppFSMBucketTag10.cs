/*
 * Sealed AppFSMBucketTag subtype pointing at an optional AppFSMBucket10 through Bucket.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMBucketTag10 : AppFSMBucketTag
    {
        public AppFSMBucket10? Bucket       { get; set; }
    }
}
