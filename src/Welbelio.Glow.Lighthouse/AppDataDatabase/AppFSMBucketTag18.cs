/*
 * Bucket tag subclass that refers back to an AppFSMBucket18.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag18 : AppFSMBucketTag
{
    public AppFSMBucket18 Bucket { get; set; }
}
