/*
 * Ties an AppJob to an optional AppJobQueue7 and keeps its AppJobTag7 links in a nullable
 * collection. Callers typed to the base classes use the overridden tag methods to read and replace
 * that collection.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJob7 : AppJob
    {
        public AppJobQueue7? Queue { get; set; }
        public ICollection<AppJobTag7>? Tags { get; set; }

        public override void CreateTagList()
        {
            Tags ??= new List<AppJobTag7>();
        }
        public override IEnumerable<AppJobTag>? GetTags()
        {
            return Tags?.As<AppJobTag>();
        }
        public override void SetTags(IEnumerable<AppJobTag>? tags)
        {
            Tags = tags?.As<AppJobTag7>()?.ToList();
        }
        public override void AddTag(AppJobTag tag)
        {
            // Skipped while Tags is null; a tag of another subclass throws InvalidCastException.
            Tags?.Add((AppJobTag7)tag);
        }
    }
}
