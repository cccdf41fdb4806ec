/*
 * Cache entry tied to the 16 set of types: it links to an AppCache16 and keeps a typed
 * AppCacheEntryTag16 collection that base-typed callers read and replace through the overrides
 * below.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single app cache entry (the actual data stored)
    /// </summary>
    public sealed class AppCacheEntry16 : AppCacheEntry
    {
        public AppCache16 Cache { get; set; }
        public ICollection<AppCacheEntryTag16> Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
            {
                var tinner = new List<AppCacheEntryTag16>();
                ICollection<AppCacheEntryTag16> tags = tinner;
                Tags = tinner;
            }
        }

        public override IEnumerable<AppCacheEntryTag> GetTags()
        {
            return Tags?.As<AppCacheEntryTag>();
        }

        public override void SetTags(IEnumerable<AppCacheEntryTag> tags)
        {
            Tags = tags?.As<AppCacheEntryTag16>()?.ToList();
        }

        /// <summary>
        /// Does nothing while Tags is null, so call CreateTagList first; a tag of another numbered
        /// type throws InvalidCastException.
        /// </summary>
        public override void AddTag(AppCacheEntryTag tag)
        {
            Tags?.Add((AppCacheEntryTag16)tag);
        }
    }
}
