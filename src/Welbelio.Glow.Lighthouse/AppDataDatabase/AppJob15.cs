/*
 * Job record of the 15 set: it links to an AppJobQueue15 and keeps a typed collection of
 * AppJobTag15 links that base-typed callers read and replace through the overrides below.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single app job
    /// </summary>
    public sealed class AppJob15 : AppJob
    {
        public AppJobQueue15 Queue { get; set; }

        public ICollection<AppJobTag15> Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
            {
                var tinner = new List<AppJobTag15>();
                ICollection<AppJobTag15> tags = tinner;
                Tags = tinner;
            }
        }

        public override IEnumerable<AppJobTag> GetTags()
        {
            return Tags?.As<AppJobTag>();
        }

        public override void SetTags(IEnumerable<AppJobTag> tags)
        {
            Tags = tags?.As<AppJobTag15>()?.ToList();
        }

        /// <summary>
        /// Skips the tag while Tags is null, so call CreateTagList first; another tag type throws
        /// InvalidCastException.
        /// </summary>
        public override void AddTag(AppJobTag tag)
        {
            Tags?.Add((AppJobTag15)tag);
        }
    }
}
