/*
 * Links one AppFSMMachine8 to one AppFSMBucketTag8; either reference may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachineTag8 : AppFSMMachineTag
    {
        public AppFSMMachine8?      FSM    { get; set; }
        public AppFSMBucketTag8?    Tag    { get; set; }
    }
}
