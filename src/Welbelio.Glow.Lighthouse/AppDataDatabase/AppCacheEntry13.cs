/*
 * Cache entry of an AppCache13, holding AppCacheEntryTag13 items behind the base-typed tag
 * overrides; GetTags yields null while Tags is null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntry13 : AppCacheEntry
    {
        public AppCache13 Cache { get; set; }

        public ICollection<AppCacheEntryTag13> Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
                Tags = new List<AppCacheEntryTag13>();
        }

        public override IEnumerable<AppCacheEntryTag> GetTags()
        {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
        {
            // A null argument leaves Tags null; otherwise ToList stores a new list rather than the
            // caller's sequence.
            Tags = tags?.As<AppCacheEntryTag13>()?.ToList();
        }

        public override void AddTag(AppCacheEntryTag tag)
        {
            // No-op while Tags is null, so call CreateTagList first; a tag of another type throws
            // InvalidCastException.
            Tags?.Add((AppCacheEntryTag13)tag);
        }
    }
}
