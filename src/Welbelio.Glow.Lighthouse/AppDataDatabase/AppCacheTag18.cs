namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a cache tag
    /// </summary>
    public sealed class AppCacheTag18 : AppCacheTag
    {
        /// <summary>
        /// Ties the tag to a cache of the same 1.8 version.
        /// </summary>
        public AppCache18 Cache { get; set; }
    }
}
