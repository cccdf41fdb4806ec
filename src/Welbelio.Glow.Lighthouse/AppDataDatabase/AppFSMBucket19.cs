/*
 * Sealed AppFSMBucket subclass with an empty body and no added members.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;


public sealed class AppFSMBucket19 : AppFSMBucket
{
}
