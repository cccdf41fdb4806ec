/*
 * AppCacheTag subclass that holds a reference to an AppCache22.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCacheTag22 : AppCacheTag
{
	public AppCache22 Cache { get; set; }
}
