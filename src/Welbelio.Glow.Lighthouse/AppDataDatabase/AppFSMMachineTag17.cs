namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a tag for the FSM
    /// </summary>
    public sealed class AppFSMMachineTag17 : AppFSMMachineTag
    {
        /// <summary>
        /// Pairs a 1.7 machine with a 1.7 bucket tag.
        /// </summary>
        public AppFSMMachine17 FSM { get; set; }
        public AppFSMBucketTag17 Tag { get; set; }
    }
}
