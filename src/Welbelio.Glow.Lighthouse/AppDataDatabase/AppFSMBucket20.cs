/*
 * Sealed subclass of AppFSMBucket declaring nothing beyond what it inherits.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppFSMBucket20 : AppFSMBucket
{
}
