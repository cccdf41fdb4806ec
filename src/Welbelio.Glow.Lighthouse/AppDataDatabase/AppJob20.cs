/*
 * Job subclass holding AppJobTag20 tags and mapping them to the base class's AppJobTag-typed
 * methods through casts each way.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

using System.Collections.Generic;
using System.Linq;

public sealed class AppJob20 : AppJob
{
    public AppJobQueue20 Queue { get; set; }

    public ICollection<AppJobTag20> Tags { get; set; }

    public override void CreateTagList()
    {
        if (Tags == null) {
            Tags = new List<AppJobTag20>();
        }
    }

    public override IEnumerable<AppJobTag> GetTags()
    {
        return Tags?.As<AppJobTag>();
    }

    public override void SetTags(IEnumerable<AppJobTag> tags)
    {
        Tags = tags?.As<AppJobTag20>()?.ToList();
    }

    /// <summary>
    /// A null Tags skips both the cast and the Add, so the tag is lost; create the list first.
    /// </summary>
    public override void AddTag(AppJobTag tag)
    {
        Tags?.Add((AppJobTag20)tag);
    }
}
