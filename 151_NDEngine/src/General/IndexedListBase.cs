/*
 * Keeps a list of items together with lookup tables that map string or integer keys, computed by
 * the derived class, to the items that carry each key. Add and Remove keep the main list, the
 * membership set and every index in step, while a separate completed set marks items as done.
 * There are two kinds of string index: regular ones, filled on every Add, and delayed ones, filled
 * on Add only when asked or later through UpdateIndex. The three index dictionaries are not
 * created here, so a derived class must assign all of them before Add, Remove, Clear or a lookup
 * runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using NDEngine.General.Managers;
using NDEngine.Utils;

namespace NDEngine.General
{
    public abstract class IndexedListBase<T, StringKeyType, IntKeyType> where T : class
    {
        protected readonly List<T> _devices = new List<T>();

        /// <summary>
        /// Holds the same items as _devices for fast membership tests; Add appends only items that
        /// this set does not already hold.
        /// </summary>
        protected HashSet<T> _checkExistens = new HashSet<T>();

        /// <summary>
        /// Marks items as done; AddCompleted does not require the item to be in the list, but
        /// Remove and Clear drop it from this set.
        /// </summary>
        protected HashSet<T> _completed = new HashSet<T>();

        /// <summary>
        /// The outer key picks an index; the inner dictionary maps a key value to every item that
        /// has it, since several items may share one key.
        /// </summary>
        protected Dictionary<StringKeyType, Dictionary<string, List<T>>> stringIndexes;

        protected Dictionary<StringKeyType, Dictionary<string, List<T>>> stringDelayedIndexes;

        protected Dictionary<IntKeyType, Dictionary<int, List<T>>> intIndexes;

        /// <summary>
        /// A null or empty result leaves the item out of that index.
        /// </summary>
        protected abstract string GetStringKey(StringKeyType type, T obj);

        /// <summary>
        /// A result of zero leaves the item out of that index.
        /// </summary>
        protected abstract int GetIntKey(IntKeyType type, T obj);

        public int GetCount() => _devices.Count;

        /// <summary>
        /// Returns false and changes nothing for an item already present, judged by the set's
        /// equality. Otherwise it files the item in every index whose key is non-empty or non-zero,
        /// creating a bucket on first use.
        /// </summary>
        public bool Add(T device, bool updateDelayedIndex)
        {
            if (_checkExistens.Contains(device))
            {
                return false;
            }

            _devices.Add(device);
            _checkExistens.Add(device);

            foreach (var kvp in stringIndexes)
            {
                var key = GetStringKey(kvp.Key, device);
                if (!string.IsNullOrEmpty(key))
                {
                    List<T> devices = null;
                    if (!kvp.Value.TryGetValue(key, out devices))
                    {
                        devices = new List<T>();
                        kvp.Value[key] = devices;
                    }
                    devices.Add(device);
                }
            }
            // When false, delayed indexes stay untouched and the item becomes findable there only
            // after UpdateIndex.
            if (updateDelayedIndex)
            {
                foreach (var kvp in stringDelayedIndexes)
                {
                    var key = GetStringKey(kvp.Key, device);
                    if (!string.IsNullOrEmpty(key))
                    {
                        List<T> devices = null;
                        if (!kvp.Value.TryGetValue(key, out devices))
                        {
                            devices = new List<T>();
                            kvp.Value[key] = devices;
                        }
                        devices.Add(device);
                    }
                }
            }
            foreach (var kvp in intIndexes)
            {
                var key = GetIntKey(kvp.Key, device);
                if (key != 0)
                {
                    List<T> devices = null;
                    if (!kvp.Value.TryGetValue(key, out devices))
                    {
                        devices = new List<T>();
                        kvp.Value[key] = devices;
                    }
                    devices.Add(device);
                }
            }
            return true;
        }

        public bool Exists(T device)
        {
            return _checkExistens.Contains(device);
        }

        public void Clear()
        {
            _devices.Clear();
            _checkExistens.Clear();
            _completed.Clear();
            foreach (var kvp in stringIndexes)
            {
                kvp.Value.Clear();
            }
            foreach (var kvp in stringDelayedIndexes)
            {
                kvp.Value.Clear();
            }
            foreach (var kvp in intIndexes)
            {
                kvp.Value.Clear();
            }
        }

        public void AddCompleted(T device)
        {
            if (!_completed.Contains(device))
                _completed.Add(device);
        }

        public bool IsCompleted(T device)
        {
            return _completed.Contains(device);
        }

        public void Remove(IEnumerable<T> col)
        {
            if (col != null)
            {
                // The ToList copy lets col be a live bucket returned by GetByStrIndex or
                // GetByIntIndex; removing from it while enumerating it directly would throw.
                foreach (var device in col.ToList())
                {
                    Remove(device);
                }
            }
        }

        /// <summary>
        /// Looks up each bucket with the item's current key values, so if a key changed without
        /// UpdateIndex, the entry under the old key stays behind. Emptied buckets are kept, so a
        /// later lookup can return an empty list instead of null.
        /// </summary>
        public bool Remove(T device)
        {
            if (!_checkExistens.Contains(device))
            {
                return false;
            }

            _checkExistens.Remove(device);
            if (_completed.Contains(device))
                _completed.Remove(device);
            // The return value reflects removal from the main list; index cleanup goes ahead
            // regardless.
            var result = _devices.Remove(device);

            foreach (var kvp in stringIndexes)
            {
                var key = GetStringKey(kvp.Key, device);
                if (!string.IsNullOrEmpty(key))
                {
                    List<T> devices = null;
                    if (kvp.Value.TryGetValue(key, out devices))
                    {
                        devices.Remove(device);
                    }
                }
            }

            foreach (var kvp in stringDelayedIndexes)
            {
                var key = GetStringKey(kvp.Key, device);
                List<T> devices = null;
                if (key != null && kvp.Value.TryGetValue(key, out devices))
                {
                    devices.Remove(device);
                }
            }

            foreach (var kvp in intIndexes)
            {
                var key = GetIntKey(kvp.Key, device);
                List<T> devices = null;
                if (kvp.Value.TryGetValue(key, out devices))
                {
                    devices.Remove(device);
                }
            }
            return result;
        }

        public bool IsEmpty() => (_devices == null) || !_devices.Any();

        /// <summary>
        /// Returns the internal bucket itself, not a copy, or null for an empty key or an unknown
        /// key. When a type exists in both kinds of index, a hit in the regular index wins.
        /// </summary>
        public IEnumerable<T> GetByStrIndex(StringKeyType type, string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            Dictionary<string, List<T>> dictionary = null;
            if (stringIndexes.TryGetValue(type, out dictionary))
            {
                List<T> devices = null;
                if (dictionary.TryGetValue(key, out devices))
                {
                    return devices;
                }
            }
            if (stringDelayedIndexes.TryGetValue(type, out dictionary))
            {
                List<T> devices = null;
                if (dictionary.TryGetValue(key, out devices))
                {
                    return devices;
                }
            }
            return null;
        }

        /// <summary>
        /// Works on delayed indexes only; for a regular index type it does nothing. The caller
        /// passes the key the item had before it changed. For example, oldKey "a" with a new key
        /// "b" moves the item from bucket "a" to bucket "b". If the new key is empty, the item is
        /// only removed.
        /// </summary>
        public void UpdateIndex(StringKeyType type, string oldKey, T device)
        {
            Dictionary<string, List<T>> dictionary = null;
            if (stringDelayedIndexes.TryGetValue(type, out dictionary))
            {
                List<T> oldDevices = null;
                if (!string.IsNullOrEmpty(oldKey) && dictionary.TryGetValue(oldKey, out oldDevices))
                {
                    oldDevices.Remove(device);
                }

                var key = GetStringKey(type, device);
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }
                oldDevices = null;
                if (!dictionary.TryGetValue(key, out oldDevices))
                {
                    oldDevices = new List<T>();
                    dictionary[key] = oldDevices;
                }
                oldDevices.Add(device);
            }
        }

        /// <summary>
        /// The integer version works on the regular integer indexes; an old key of zero skips the
        /// removal, and a new key of zero leaves the item out.
        /// </summary>
        public void UpdateIndex(IntKeyType type, int oldKey, T device)
        {
            Dictionary<int, List<T>> dictionary = null;
            if (intIndexes.TryGetValue(type, out dictionary))
            {
                List<T> oldDevices = null;
                if (oldKey != 0 && dictionary.TryGetValue(oldKey, out oldDevices))
                {
                    oldDevices.Remove(device);
                }

                var key = GetIntKey(type, device);
                if (key == 0)
                {
                    return;
                }
                oldDevices = null;
                if (!dictionary.TryGetValue(key, out oldDevices))
                {
                    oldDevices = new List<T>();
                    dictionary[key] = oldDevices;
                }
                oldDevices.Add(device);
            }
        }

        /// <summary>
        /// Key zero finds nothing here, because Add and UpdateIndex never file an item under zero.
        /// </summary>
        public IEnumerable<T> GetByIntIndex(IntKeyType type, int key)
        {
            Dictionary<int, List<T>> dictionary = null;
            if (intIndexes.TryGetValue(type, out dictionary))
            {
                List<T> devices = null;
                if (dictionary.TryGetValue(key, out devices))
                {
                    return devices;
                }
            }
            return null;
        }

        /// <summary>
        /// The grouping is deferred over the live list, so it sees later changes, and changing the
        /// list while enumerating the grouping throws.
        /// </summary>
        public IEnumerable<IGrouping<int, T>> GroupBy(Func<T, int> func)
        {
            return _devices.GroupBy(func);
        }

        public IEnumerable<IGrouping<string, T>> GroupBy(Func<T, string> func)
        {
            return _devices.GroupBy(func);
        }

        public IEnumerable<IEnumerable<T>> GetAllDevicesByChunk(int chunksize)
        {
            return _devices.Chunk(chunksize);
        }

        /// <summary>
        /// The filter is deferred over the live list; a change to the list during enumeration
        /// throws.
        /// </summary>
        public IEnumerable<T> Where(Func<T, bool> func)
        {
            return _devices.Where(func);
        }

        #region Internal Functionality

        internal void ClearCompletedList()
        {
            _completed.Clear();
        }

        /// <summary>
        /// The action must not add or remove items of this list, or the enumeration throws; a null
        /// action makes the loop a no-op.
        /// </summary>
        internal void HandleDeviceMethodForAllList(Action<T> method)
        {
            foreach (var device in _devices)
            {
                method?.Invoke(device);
            }
        }

        #endregion
    }
}
