/*
 * Empty sealed subclass of AppCache that adds nothing to its base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppCache23 : AppCache
{
}
