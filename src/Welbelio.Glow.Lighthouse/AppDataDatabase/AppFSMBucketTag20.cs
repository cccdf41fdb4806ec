/*
 * Bucket tag subclass whose Bucket property points to an AppFSMBucket20.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag20 : AppFSMBucketTag
{
    public AppFSMBucket20 Bucket { get; set; }
}
