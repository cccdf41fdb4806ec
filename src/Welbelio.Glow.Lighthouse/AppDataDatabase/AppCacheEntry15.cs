/*
 * Cache entry tied to the 15 set of types: it links to an AppCache15 and keeps a typed
 * AppCacheEntryTag15 collection that base-typed callers read and replace through the overrides
 * below.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single app cache entry (the actual data stored)
    /// </summary>
    public sealed class AppCacheEntry15 : AppCacheEntry
    {
        public AppCache15 Cache { get; set; }
        public ICollection<AppCacheEntryTag15> Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
            {
                var tinner = new List<AppCacheEntryTag15>();
                ICollection<AppCacheEntryTag15> tags = tinner;
                Tags = tinner;
            }
        }

        public override IEnumerable<AppCacheEntryTag> GetTags()
        {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
        {
            Tags = tags?.As<AppCacheEntryTag15>()?.ToList();
        }

        /// <summary>
        /// Does nothing while Tags is null, so call CreateTagList first; a tag of another numbered
        /// type throws InvalidCastException.
        /// </summary>
        public override void AddTag(AppCacheEntryTag tag)
        {
            Tags?.Add((AppCacheEntryTag15)tag);
        }
    }
}
