/*
 * Ties an AppJob to an optional AppJobQueue9 and holds its AppJobTag9 links in a nullable
 * collection. The overridden tag methods let callers typed to AppJob read, replace and extend
 * those links.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJob9 : AppJob
    {
        public AppJobQueue9? Queue { get; set; }
        public ICollection<AppJobTag9>? Tags { get; set; }

        public override void CreateTagList()
        {
            Tags ??= new List<AppJobTag9>();
        }
        public override IEnumerable<AppJobTag>? GetTags()
        {
            return Tags?.As<AppJobTag>();
        }
        public override void SetTags(IEnumerable<AppJobTag>? tags)
        {
            Tags = tags?.As<AppJobTag9>()?.ToList();
        }
        public override void AddTag(AppJobTag tag)
        {
            // Ignored while Tags is null; a tag of another subclass throws InvalidCastException.
            Tags?.Add((AppJobTag9)tag);
        }
    }
}
