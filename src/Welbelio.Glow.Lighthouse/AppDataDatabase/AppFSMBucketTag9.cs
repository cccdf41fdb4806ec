/*
 * Sealed AppFSMBucketTag subtype pointing at an optional AppFSMBucket9 through Bucket.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMBucketTag9 : AppFSMBucketTag
    {
        public AppFSMBucket9? Bucket       { get; set; }
    }
}
