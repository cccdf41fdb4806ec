/*
 * AppFSMBucketTag subclass that holds a reference to an AppFSMBucket22.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag22 : AppFSMBucketTag
{
	public AppFSMBucket22 Bucket { get; set; }
}
