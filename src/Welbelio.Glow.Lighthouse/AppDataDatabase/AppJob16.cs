/*
 * Job record of the 16 set: it links to an AppJobQueue16 and keeps a typed collection of
 * AppJobTag16 links that base-typed callers read and replace through the overrides below.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    /// <summary>
    /// Defines a single app job
    /// </summary>
    public sealed class AppJob16 : AppJob
    {
        public AppJobQueue16 Queue { get; set; }

        public ICollection<AppJobTag16> Tags { get; set; }

        public override void CreateTagList()
        {
            if (Tags == null)
            {
                var tinner = new List<AppJobTag16>();
                ICollection<AppJobTag16> tags = tinner;
                Tags = tinner;
            }
        }

        public override IEnumerable<AppJobTag> GetTags()
        {
            return Tags?.As<AppJobTag>();
        }

        public override void SetTags(IEnumerable<AppJobTag> tags)
        {
            Tags = tags?.As<AppJobTag16>()?.ToList();
        }

        /// <summary>
        /// Skips the tag while Tags is null, so call CreateTagList first; another tag type throws
        /// InvalidCastException.
        /// </summary>
        public override void AddTag(AppJobTag tag)
        {
            Tags?.Add((AppJobTag16)tag);
        }
    }
}
