/*
 * AppCacheTag subclass that holds a reference to an AppCache23.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheTag23 : AppCacheTag
{
	public AppCache23 Cache { get; set; }
}
