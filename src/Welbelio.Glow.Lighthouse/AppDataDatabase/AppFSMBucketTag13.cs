/*
 * AppFSMBucketTag subtype whose only added member references an AppFSMBucket13.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag13 : AppFSMBucketTag
{
    public AppFSMBucket13 Bucket { get; set; }
}
