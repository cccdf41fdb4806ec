/*
 * Empty sealed subclass of AppJobQueue that adds nothing to its base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppJobQueue22 : AppJobQueue
{
}
