/*
 * AppCacheTag subclass that holds a reference to an AppCache24.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheTag24 : AppCacheTag
{
	public AppCache24 Cache { get; set; }
}
