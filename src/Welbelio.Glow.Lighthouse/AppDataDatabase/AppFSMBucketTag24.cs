/*
 * AppFSMBucketTag subclass that holds a reference to an AppFSMBucket24.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag24 : AppFSMBucketTag
{
	public AppFSMBucket24 Bucket { get; set; }
}
