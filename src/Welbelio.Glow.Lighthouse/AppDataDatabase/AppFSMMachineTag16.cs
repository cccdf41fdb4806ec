namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a tag for the FSM
    /// </summary>
    public sealed class AppFSMMachineTag16 : AppFSMMachineTag
    {
        /// <summary>
        /// Pairs a 1.6 machine with a 1.6 bucket tag.
        /// </summary>
        public AppFSMMachine16 FSM { get; set; }
        public AppFSMBucketTag16 Tag { get; set; }
    }
}
