namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single final state machine bucket
    /// </summary>
    public sealed class AppFSMBucket15 : AppFSMBucket
    {
    }
}
