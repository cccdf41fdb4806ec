/*
 * Ties an AppJob to an optional AppJobQueue8 and keeps its AppJobTag8 links in a nullable
 * collection. Base-typed callers reach that collection through the overridden tag methods, which
 * convert with As.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJob8 : AppJob
    {
        public AppJobQueue8? Queue { get; set; }
        public ICollection<AppJobTag8>? Tags { get; set; }

        public override void CreateTagList()
        {
            Tags ??= new List<AppJobTag8>();
        }
        public override IEnumerable<AppJobTag>? GetTags()
        {
            return Tags?.As<AppJobTag>();
        }
        public override void SetTags(IEnumerable<AppJobTag>? tags)
        {
            Tags = tags?.As<AppJobTag8>()?.ToList();
        }
        public override void AddTag(AppJobTag tag)
        {
            // No effect while Tags is null; a tag of another subclass throws InvalidCastException.
            Tags?.Add((AppJobTag8)tag);
        }
    }
}
