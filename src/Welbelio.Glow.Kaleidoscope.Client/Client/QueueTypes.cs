/*
 * Queue kinds grouped by tens; each broadcast variant is its base value plus one.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope.Client;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum QueueTypes : int
{
	OrderedQueue = 0,
	OrderedBroadcastQueue = 1,

	AsyncQueue = 10,
	AsyncBroadcastQueue = 11,

	SingleMasterQueue = 20,
}
