/*
 * Links one AppJob8 to one AppJobQueueTag8; either end may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobTag8 : AppJobTag
    {
        public AppJob8?              Job    { get; set; }
        public AppJobQueueTag8?      Tag    { get; set; }
    }
}
