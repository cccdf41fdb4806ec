/*
 * Job tied to an AppJobQueue12 whose tags are kept as AppJobTag12 items behind base-typed
 * overrides.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJob12 : AppJob
{
    public AppJobQueue12 Queue { get; set; }

    public ICollection<AppJobTag12> Tags { get; set; }

    public override void CreateTagList()
    {
        if (Tags == null)
            Tags = [];
    }

    public override IEnumerable<AppJobTag> GetTags()
    {
        return Tags?.As<AppJobTag>();
    }

    public override void SetTags(IEnumerable<AppJobTag> tags)
    {
        // Null input leaves Tags null; otherwise ToList stores a new list.
        Tags = tags?.As<AppJobTag12>()?.ToList();
    }

    public override void AddTag(AppJobTag tag)
    {
        // No-op until CreateTagList has run; other tag types throw InvalidCastException.
        Tags?.Add((AppJobTag12)tag);
    }
}
