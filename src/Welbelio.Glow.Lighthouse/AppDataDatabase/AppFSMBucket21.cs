/*
 * Sealed AppFSMBucket subclass that adds no members of its own.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppFSMBucket21 : AppFSMBucket
{
}
