/*
 * Uses the same static stack scheme as CollectionPool, with one stack for each T.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reusable queues, as CollectionPool does for lists (Queue has no ICollection&lt;T&gt;).
/// </summary>
public class QueuePool<T>
{
	private static readonly Stack<Queue<T>> sPool = new Stack<Queue<T>>();

	public static Queue<T> Get()
	{
		return sPool.Count > 0 ? sPool.Pop() : new Queue<T>();
	}

	public static void Recycle(Queue<T> queue)
	{
		if (queue == null)
			return;
		queue.Clear();
		sPool.Push(queue);
	}

	public static IDisposable Block(out Queue<T> queue)
	{
		var got = Get();
		queue = got;
		// The releaser captures the queue in a closure; Dispose runs it once and then drops it, so
		// disposing twice recycles only once.
		return new Releaser(() => Recycle(got));
	}

	private class Releaser : IDisposable
	{
		private Action mRelease;

		public Releaser(Action release)
		{
			mRelease = release;
		}

		public void Dispose()
		{
			mRelease?.Invoke();
			mRelease = null;
		}
	}
}
