/*
 * Ties an AppJob to an optional AppJobQueue10 and keeps its AppJobTag10 links in a nullable
 * collection. The overridden tag methods expose that collection to callers as base AppJobTag
 * values through As.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public sealed class AppJob10 : AppJob
    {
        public AppJobQueue10? Queue { get; set; }
        public ICollection<AppJobTag10>? Tags { get; set; }

        public override void CreateTagList()
        {
            Tags ??= new List<AppJobTag10>();
        }
        public override IEnumerable<AppJobTag>? GetTags()
        {
            return Tags?.As<AppJobTag>();
        }
        public override void SetTags(IEnumerable<AppJobTag>? tags)
        {
            Tags = tags?.As<AppJobTag10>()?.ToList();
        }
        public override void AddTag(AppJobTag tag)
        {
            // Does nothing while Tags is null; a tag that is not an AppJobTag10 throws
            // InvalidCastException.
            Tags?.Add((AppJobTag10)tag);
        }
    }
}
