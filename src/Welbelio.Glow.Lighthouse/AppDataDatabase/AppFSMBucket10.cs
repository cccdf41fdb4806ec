/*
 * Sealed AppFSMBucket subtype adding no members; AppFSMMachine10 and AppFSMBucketTag10 reference
 * it.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMBucket10 : AppFSMBucket
    {
    }
}
