/*
 * Links one AppJob9 to one AppJobQueueTag9; either end may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobTag9 : AppJobTag
    {
        public AppJob9?              Job    { get; set; }
        public AppJobQueueTag9?      Tag    { get; set; }
    }
}
