/*
 * Sealed subclass of AppFSMBucket that adds no members of its own.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppFSMBucket18 : AppFSMBucket
{
}
