/*
 * Bucket tag subclass holding a reference to an AppFSMBucket19.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag19 : AppFSMBucketTag
{
    public AppFSMBucket19 Bucket { get; set; }
}
