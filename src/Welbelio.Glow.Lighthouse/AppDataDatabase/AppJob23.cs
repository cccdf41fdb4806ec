/*
 * AppJob subclass tied to an AppJobQueue23 that exposes its AppJobTag23 collection through the
 * base class's untyped tag methods.
 */
using System.Collections.Generic;
using System.Linq;

using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJob23 : AppJob
{
	public AppJobQueue23 Queue { get; set; }
	public ICollection<AppJobTag23> Tags { get; set; }

	public override void CreateTagList()
	{
		Tags ??= [];
	}
	public override IEnumerable<AppJobTag> GetTags()
	{
		return Tags?.As<AppJobTag>();
	}
	public override void SetTags(IEnumerable<AppJobTag> tags)
	{
		Tags = tags?.As<AppJobTag23>()?.ToList();
	}
	/// <summary>
	/// Does nothing while Tags is null, so call CreateTagList first; a non-null tag of another type
	/// throws InvalidCastException.
	/// </summary>
	public override void AddTag(AppJobTag tag)
	{
		Tags?.Add((AppJobTag23)tag);
	}
}
