/*
 * Binds an AppCacheEntry to an optional AppCache9 and holds its AppCacheEntryTag9 links. Callers
 * typed to the base classes use the overridden tag methods, which convert through As, to read,
 * replace or extend that list. AddTag is a no-op while Tags is null, so CreateTagList or SetTags
 * must run first.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppCacheEntry9 : AppCacheEntry
    {
        public AppCache9?                     Cache             { get; set; }
        public ICollection<AppCacheEntryTag9> Tags              { get; set; }

        public override void CreateTagList()
        {
            Tags ??= new List<AppCacheEntryTag9>();
        }
        public override IEnumerable<AppCacheEntryTag>? GetTags()
        {
            return Tags?.As<AppCacheEntryTag>();
        }
        public override void SetTags(IEnumerable<AppCacheEntryTag>? tags)
        {
            // A null argument sets Tags to null rather than to an empty list.
            Tags = tags?.As<AppCacheEntryTag9>()?.ToList();
        }
        public override void AddTag(AppCacheEntryTag tag)
        {
            // Casting means a tag of another subclass throws InvalidCastException.
            Tags?.Add((AppCacheEntryTag9)tag);
        }
    }
}
