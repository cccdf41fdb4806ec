/*
 * AppFSMBucketTag subtype whose only added member references an AppFSMBucket14.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag14 : AppFSMBucketTag
{
    public AppFSMBucket14 Bucket { get; set; }
}
