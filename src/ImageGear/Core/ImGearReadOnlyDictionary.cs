using System;
using System.Collections.Generic;
using System.Linq;

namespace ImageGear.Core
{
    /// <summary>
    /// Read-only wrapper around a dictionary. Lookups are synchronized on the backing dictionary;
    /// public modifying members throw, while internal methods change the backing dictionary under a lock.
    /// </summary>
    public class ImGearReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// The wrapped dictionary is also the lock object for the locked members, so other code
        /// that locks this same instance is serialized with them.
        /// </summary>
        IDictionary<TKey, TValue> Backing;

        #region Constructor

        public ImGearReadOnlyDictionary(IDictionary<TKey, TValue> backingDict)
        {
            // The dictionary is kept by reference, not copied, so changes made through the Locked
            // methods, or by whoever holds the original, show through this wrapper.
            Backing = backingDict;
        }

        #endregion

        #region Public Members

        public bool IsReadOnly
        {
            // This is always true, even though the internal Locked methods can still change the
            // contents.
            get { return true; }
        }

        /// <summary>
        /// The result is taken inside the lock and returned after it is released, so the lock is
        /// held only for the lookup.
        /// </summary>
        public bool ContainsKey(TKey key) { bool b = false; lock (Backing) { b = Backing.ContainsKey(key); } return b; }

        public ICollection<TKey> Keys
        {
            get { return Backing.Keys; }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            bool b = false;
            lock (Backing)
            {
                b = Backing.TryGetValue(key, out value);
            }
            return b;
        }

        public ICollection<TValue> Values
        {
            get { return Backing.Values; }
        }

        public TValue this[TKey key]
        {
            get { lock (Backing) { return Backing[key]; } }
            // Writing through the indexer always throws; internal code sets values with
            // LockedSetItem.
            set { throw new InvalidOperationException(); }
        }

        public bool Contains(KeyValuePair<TKey, TValue> item) { bool b = false; lock (Backing) { b = Backing.Contains(item); } return b; }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            Backing.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return Backing.Count; }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return Backing.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)Backing).GetEnumerator();
        }

        #endregion

        #region Unsupported Members

        /// <summary>
        /// Every public modifying member throws, whatever its arguments, so outside callers can
        /// only read.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            throw new InvalidOperationException();
        }

        public void Add(TKey key, TValue value)
        {
            throw new InvalidOperationException();
        }

        public void Clear()
        {
            throw new InvalidOperationException();
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            throw new InvalidOperationException();
        }

        public bool Remove(TKey key)
        {
            throw new InvalidOperationException();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Adds an entry to the actual dictionary while maintaining its ReadOnly type on public interface for stability.
        /// </summary>
        /// <param name="key">Key being added</param>
        /// <param name="value">Value to be added</param>
        internal void LockedAdd(TKey key, TValue value) { lock (Backing) { Backing.Add(key, value); } }
        /// <summary>
        /// Removes a key from the internal dictionary while maintaining its ReadOnly type on public interface for stability.
        /// </summary>
        /// <param name="key">Key being removed</param>
        internal void LockedRemove(TKey key) { lock (Backing) { Backing.Remove(key); } }
        /// <summary>
        /// Sets the value at the specified key in the internal dictionary.
        /// </summary>
        /// <param name="key">The key to be set</param>
        /// <param name="value">The value to be set at specified key</param>
        internal void LockedSetItem(TKey key, TValue value) { lock (Backing) { Backing[key] = value; } }

        #endregion
    }
}
