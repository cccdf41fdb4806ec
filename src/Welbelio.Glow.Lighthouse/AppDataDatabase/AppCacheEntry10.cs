/*
 * Binds an AppCacheEntry to an optional AppCache10 and keeps its AppCacheEntryTag10 links. The
 * overridden tag methods let callers that know only the base types read, replace and extend that
 * list through As conversions. AddTag does nothing while Tags is null, so CreateTagList or SetTags
 * must give it a list first.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntry10 : AppCacheEntry
    {
        public AppCache10?                     Cache             { get; set; }
        public ICollection<AppCacheEntryTag10> Tags              { get; set; }

        public override void CreateTagList()
        {
            Tags ??= new List<AppCacheEntryTag10>();
        }
        public override IEnumerable<AppCacheEntryTag>? GetTags()
        {
            return Tags?.As<AppCacheEntryTag>();
        }
        public override void SetTags(IEnumerable<AppCacheEntryTag>? tags)
        {
            // Passing null, or an As result of null, leaves Tags null.
            Tags = tags?.As<AppCacheEntryTag10>()?.ToList();
        }
        public override void AddTag(AppCacheEntryTag tag)
        {
            // A tag of any other AppCacheEntryTag subclass throws InvalidCastException here.
            Tags?.Add((AppCacheEntryTag10)tag);
        }
    }
}
