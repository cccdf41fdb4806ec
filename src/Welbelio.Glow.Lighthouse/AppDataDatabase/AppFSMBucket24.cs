/*
 * Empty sealed subclass of AppFSMBucket that adds nothing to its base.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucket24 : AppFSMBucket
{
}
