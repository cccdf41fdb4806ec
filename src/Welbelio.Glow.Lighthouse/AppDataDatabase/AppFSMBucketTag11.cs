/*
 * AppFSMBucketTag subtype whose only added member references an AppFSMBucket11.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag11 : AppFSMBucketTag
{
    public AppFSMBucket11 Bucket { get; set; }
}
