namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a cache tag
    /// </summary>
    public sealed class AppCacheTag15 : AppCacheTag
    {
        /// <summary>
        /// Ties the tag to a cache of the same 1.5 version.
        /// </summary>
        public AppCache15 Cache { get; set; }
    }
}
