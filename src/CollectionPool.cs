/*
 * Static pools of collections, one stack for each closed generic type, so ListPool<int> and
 * ListPool<string> never share instances. Get pops a pooled instance or makes a new one, and
 * Recycle clears it and pushes it back. Block wraps Get in an IDisposable whose Dispose recycles
 * the collection.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reusable collections: Get an empty one, Recycle it when done, or Block to have it given back on Dispose.
/// </summary>
public class CollectionPool<TCollection, TItem> where TCollection : class, ICollection<TItem>, new()
{
	private static readonly Stack<TCollection> sPool = new Stack<TCollection>();

	public static TCollection Get()
	{
		return sPool.Count > 0 ? sPool.Pop() : new TCollection();
	}

	public static void Recycle(TCollection collection)
	{
		if (collection == null)
			return;
		collection.Clear();
		sPool.Push(collection);
	}

	public static IDisposable Block(out TCollection collection)
	{
		collection = Get();
		return new Releaser(collection);
	}

	private class Releaser : IDisposable
	{
		private TCollection mCollection;

		public Releaser(TCollection collection)
		{
			mCollection = collection;
		}

		public void Dispose()
		{
			Recycle(mCollection);
			// Nulling the field means a second Dispose hands Recycle a null, which it ignores, so
			// the collection is never pushed twice.
			mCollection = null;
		}
	}
}

public class ListPool<T> : CollectionPool<List<T>, T>
{
}

public class HashSetPool<T> : CollectionPool<HashSet<T>, T>
{
}

public class DictionaryPool<TKey, TValue> : CollectionPool<Dictionary<TKey, TValue>, KeyValuePair<TKey, TValue>>
{
}
