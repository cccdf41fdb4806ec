/*
 * Sealed AppFSMBucketTag subtype pointing at an optional AppFSMBucket8 through Bucket.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMBucketTag8 : AppFSMBucketTag
    {
        public AppFSMBucket8? Bucket       { get; set; }
    }
}
