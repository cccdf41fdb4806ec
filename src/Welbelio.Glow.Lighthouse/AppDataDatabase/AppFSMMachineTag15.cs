namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a tag for the FSM
    /// </summary>
    public sealed class AppFSMMachineTag15 : AppFSMMachineTag
    {
        /// <summary>
        /// Pairs a 1.5 machine with a 1.5 bucket tag.
        /// </summary>
        public AppFSMMachine15 FSM { get; set; }
        public AppFSMBucketTag15 Tag { get; set; }
    }
}
