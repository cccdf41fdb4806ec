/*
 * Concrete sealed AppFSMBucket subtype that declares no members beyond those inherited.
 */
namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucket13 : AppFSMBucket
{

}
