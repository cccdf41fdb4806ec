/*
 * Links one AppJob7 to one AppJobQueueTag7; either end may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobTag7 : AppJobTag
    {
        public AppJob7?              Job    { get; set; }
        public AppJobQueueTag7?      Tag    { get; set; }
    }
}
