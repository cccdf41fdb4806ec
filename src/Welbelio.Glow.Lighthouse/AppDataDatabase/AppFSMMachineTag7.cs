/*
 * Links one AppFSMMachine7 to one AppFSMBucketTag7; either reference may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppFSMMachineTag7 : AppFSMMachineTag
    {
        public AppFSMMachine7?      FSM    { get; set; }
        public AppFSMBucketTag7?    Tag    { get; set; }
    }
}
