/*
 * Stores values under a total size budget and evicts the least recently used entries first. The
 * key list orders keys from oldest at the front to newest at the end, the dictionary maps each key
 * to its value and size, and currentSize holds the sum of those sizes.
 */
#pragma warning disable
using System.Collections.Generic;
using System.Resources;
using ImageGear.Core;
namespace PageBindings
{
	internal class LruCache<TKey, TValue>
	{
		public LruCache(int capacity)
		{
			this.capacity = capacity;
			this.keys = new List<TKey>();
			this.entries = new ImGearReadOnlyDictionary<TKey, LruCache<TKey, TValue>.Entry>(new Dictionary<TKey, LruCache<TKey, TValue>.Entry>());
		}

		// Each member locks the key list: the thumbnail list's workers share the caches.
		public TValue GetValue(TKey key)
		{
			lock (this.keys)
			{
				TValue value = this.entries[key].Value;
				// A read makes the entry the most recently used.
				this.keys.Remove(key);
				this.keys.Add(key);
				return value;
			}
		}

		public bool Contains(TKey key)
		{
			lock (this.keys)
				return this.entries.ContainsKey(key);
		}

		public void Add(TKey key, TValue value, int size)
		{
			lock (this.keys)
			{
				// For example, with capacity 10, currentSize 8 and size 5, oldest entries go until
				// the sum fits; if every entry goes, the new one is stored even when larger than
				// capacity.
				while (this.currentSize + size > this.capacity && this.keys.Count > 0)
				{
					TKey oldest = this.keys[0];
					this.keys.RemoveAt(0);
					// The size is read before the entry leaves the dictionary.
					int oldestSize = this.entries[oldest].Size;
					this.currentSize -= oldestSize;
					this.entries.LockedRemove(oldest);
				}
				LruCache<TKey, TValue>.Entry entry = new LruCache<TKey, TValue>.Entry
				{
					Value = value,
					Size = size
				};
				this.entries.LockedAdd(key, entry);
				this.keys.Add(key);
				this.currentSize += size;
			}
		}

		public void Remove(TKey key)
		{
			lock (this.keys)
			{
				this.keys.Remove(key);
				// The size must be read before removal so the running total stays equal to the
				// stored sizes.
				int size = this.entries[key].Size;
				this.currentSize -= size;
				this.entries.LockedRemove(key);
			}
		}

		private List<TKey> keys;

		private ImGearReadOnlyDictionary<TKey, LruCache<TKey, TValue>.Entry> entries;

		private int capacity;

		private int currentSize;

		public struct Entry
		{
			public TValue Value;
			public int Size;
		}
	}
}
