/*
 * Job subclass storing AppJobTag19 tags and exposing them through the base AppJobTag methods by
 * casting on read and write.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

using System.Collections.Generic;
using System.Linq;

public sealed class AppJob19 : AppJob
{
    public AppJobQueue19 Queue { get; set; }

    public ICollection<AppJobTag19> Tags { get; set; }

    public override void CreateTagList()
    {
        if (Tags == null) {
            Tags = new List<AppJobTag19>();
        }
    }

    public override IEnumerable<AppJobTag> GetTags()
    {
        return Tags?.As<AppJobTag>();
    }

    public override void SetTags(IEnumerable<AppJobTag> tags)
    {
        Tags = tags?.As<AppJobTag19>()?.ToList();
    }

    /// <summary>
    /// Tags starts null; until CreateTagList or SetTags runs, this call silently drops the tag.
    /// </summary>
    public override void AddTag(AppJobTag tag)
    {
        Tags?.Add((AppJobTag19)tag);
    }
}
