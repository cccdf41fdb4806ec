/*
 * AppFSMBucketTag subclass that holds a reference to an AppFSMBucket23.
 */
using Welbelio;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public sealed class AppFSMBucketTag23 : AppFSMBucketTag
{
	public AppFSMBucket23 Bucket { get; set; }
}
