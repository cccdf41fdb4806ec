/*
 * Links one AppJob10 to one AppJobQueueTag10; either reference may be null.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJobTag10 : AppJobTag
    {
        public AppJob10?              Job    { get; set; }
        public AppJobQueueTag10?      Tag    { get; set; }
    }
}
