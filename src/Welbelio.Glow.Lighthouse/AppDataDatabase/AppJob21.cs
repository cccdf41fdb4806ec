/*
 * Job subclass keeping tags as AppJobTag21 and serving the base AppJobTag methods by upcasting on
 * read and downcasting on write.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

using System.Collections.Generic;
using System.Linq;

public sealed class AppJob21 : AppJob
{
    public AppJobQueue21 Queue { get; set; }

    public ICollection<AppJobTag21> Tags { get; set; }

    public override void CreateTagList()
    {
        if (Tags == null) {
            Tags = new List<AppJobTag21>();
        }
    }

    public override IEnumerable<AppJobTag> GetTags()
    {
        return Tags?.As<AppJobTag>();
    }

    public override void SetTags(IEnumerable<AppJobTag> tags)
    {
        Tags = tags?.As<AppJobTag21>()?.ToList();
    }

    /// <summary>
    /// When Tags is null nothing is added, not even cast; call CreateTagList before adding.
    /// </summary>
    public override void AddTag(AppJobTag tag)
    {
        Tags?.Add((AppJobTag21)tag);
    }
}
