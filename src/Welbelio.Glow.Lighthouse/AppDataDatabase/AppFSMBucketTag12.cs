/*
 * AppFSMBucketTag subtype whose only added member references an AppFSMBucket12.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag12 : AppFSMBucketTag
{
    public AppFSMBucket12 Bucket { get; set; }
}
