/*
 * Sealed AppFSMBucket subtype adding no members; AppFSMMachine7 and AppFSMBucketTag7 reference it.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMBucket7 : AppFSMBucket
    {
    }
}
