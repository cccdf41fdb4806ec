/*
 * Binds an AppCacheEntry to an optional AppCache8 and keeps its AppCacheEntryTag8 links. The
 * overridden tag methods let code written against the base types read, replace and extend that
 * list through As conversions. While Tags is null, AddTag adds nothing, so CreateTagList or
 * SetTags has to supply a list first.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntry8 : AppCacheEntry
    {
        public AppCache8?                     Cache             { get; set; }
        public ICollection<AppCacheEntryTag8> Tags              { get; set; }

        public override void CreateTagList()
        {
            Tags ??= new List<AppCacheEntryTag8>();
        }
        public override IEnumerable<AppCacheEntryTag>? GetTags()
        {
            return Tags?.As<AppCacheEntryTag>();
        }
        public override void SetTags(IEnumerable<AppCacheEntryTag>? tags)
        {
            // Builds a fresh list, so later changes to the passed sequence do not reach Tags; null
            // in gives null Tags.
            Tags = tags?.As<AppCacheEntryTag8>()?.ToList();
        }
        public override void AddTag(AppCacheEntryTag tag)
        {
            // Any tag that is not an AppCacheEntryTag8 throws InvalidCastException.
            Tags?.Add((AppCacheEntryTag8)tag);
        }
    }
}
