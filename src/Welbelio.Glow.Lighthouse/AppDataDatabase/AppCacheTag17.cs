namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a cache tag
    /// </summary>
    public sealed class AppCacheTag17 : AppCacheTag
    {
        /// <summary>
        /// Ties the tag to a cache of the same 1.7 version.
        /// </summary>
        public AppCache17 Cache { get; set; }
    }
}
