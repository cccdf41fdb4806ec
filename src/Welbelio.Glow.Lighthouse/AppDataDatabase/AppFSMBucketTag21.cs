/*
 * Bucket tag subclass carrying a reference to an AppFSMBucket21.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag21 : AppFSMBucketTag
{
    public AppFSMBucket21 Bucket { get; set; }
}
