/*
 * Collects callbacks in a QueueTS and runs them on demand; Flush runs one snapshot, while
 * FlushRecursively repeats it so that callbacks queued by earlier callbacks also run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public
sealed class ActionQueueTS
{
	public QueueTS<Action> queue = new QueueTS<Action>();

	public ActionQueueTS() { }

	public int Count { get { return queue.Count; } }

	public void Add(Action Callback)
	{
		queue.Enqueue(Callback);
	}

	public bool Flush()
	{
		if (queue.Count == 0)
			return false;

		var callbacks = queue.GetAndClear();
		foreach (var c in callbacks.WhereNotNull())
			c();
		return true;
	}

	public void FlushRecursively(int maxIterations = int.MaxValue)
	{
		while (queue.Count != 0)
		{
			Flush();

			// The check follows Flush, so a limit of 1 or less still runs one pass.
			maxIterations--;
			if (maxIterations <= 0)
				return;
		}
	}

	public void Clear()
	{
		queue.Clear();
	}

	public IEnumerable<Action> GetAndClear()
	{
		return queue.GetAndClear();
	}
}
