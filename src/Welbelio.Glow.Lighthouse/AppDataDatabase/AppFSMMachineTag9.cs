/*
 * Links one AppFSMMachine9 to one AppFSMBucketTag9; either reference may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachineTag9 : AppFSMMachineTag
    {
        public AppFSMMachine9?      FSM    { get; set; }
        public AppFSMBucketTag9?    Tag    { get; set; }
    }
}
