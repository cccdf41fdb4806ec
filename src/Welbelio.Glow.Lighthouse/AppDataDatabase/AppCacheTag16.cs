namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a cache tag
    /// </summary>
    public sealed class AppCacheTag16 : AppCacheTag
    {
        /// <summary>
        /// Ties the tag to a cache of the same 1.6 version.
        /// </summary>
        public AppCache16 Cache { get; set; }
    }
}
