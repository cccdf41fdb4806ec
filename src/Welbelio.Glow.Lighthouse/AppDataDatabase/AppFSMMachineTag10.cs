/*
 * Links one AppFSMMachine10 to one AppFSMBucketTag10; either reference may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachineTag10 : AppFSMMachineTag
    {
        public AppFSMMachine10?      FSM    { get; set; }
        public AppFSMBucketTag10?    Tag    { get; set; }
    }
}
