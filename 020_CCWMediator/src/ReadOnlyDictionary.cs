using System.Collections.Generic;

namespace CCWMediator
{
    /// <summary>
    /// A look-up table that its subclass fills through <see cref="dictionary"/> and callers only read.
    /// </summary>
    public abstract class ReadOnlyDictionary<TKey, TValue>
    {
        protected readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        public int Count
        {
            get { return dictionary.Count; }
        }

        public bool ContainsKey(TKey key)
        {
            return dictionary.ContainsKey(key);
        }

        public TValue this[TKey key]
        {
            get { return dictionary[key]; }
        }
    }
}
