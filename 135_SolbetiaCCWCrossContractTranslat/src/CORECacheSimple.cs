/*
 * Thread-safe in-memory cache keyed by strings that resolves missing values on demand. When a size
 * function for the value type is supplied, it tracks an estimated total size and empties itself
 * once the limit would be exceeded. Dictionary access is under lock(this), while the resolver runs
 * outside the lock.
 */
using Solbetia.CiscoCORE.Translator.Implementation;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Solbetia.CCWCrossContractTranslator
{
    public class CORECacheSimple : ICacheEx, ICache
    {
        double totalSize, maxSize;
        IEnumerable<object> sizeCountMethods;

        public string LogPrefix => "Simple";
        public void ChangePrefix()
        {
            lock (this)
            {
                dic.Clear();
            }
        }

        Dictionary<string, object> dic = new Dictionary<string, object>();

        public CORECacheSimple(int maxSize = 10, IEnumerable<object> sizeCountMethods = null)
        {
            // The limit is given in millions, so the default 10 allows an estimate of 10,000,000.
            this.maxSize = maxSize * 1000000;
            this.sizeCountMethods = sizeCountMethods;
        }
   
        public T GetValue<K, T>(K key, Func<K, string> keyConverter, Func<K, T> valueResolver) where T : class
        {
            // Uses the first delegate that is a Func<T, int>; without one, no size is tracked and
            // nothing is evicted.
            Func<T, int> sizeCountingMethod = sizeCountMethods?.Select(cur => cur as Func<T, int>).FirstOrDefault(cur => (cur != null));

            string id = keyConverter(key);
            object o = null;
            lock (this)
            {
                if (dic.TryGetValue(id, out o))
                {
                    var t = o as T;
                    if (t != null)
                        return t;
                }
            }

            // Concurrent callers may both resolve one key; only the first stored value is kept,
            // and an entry of another type counts as a miss and is not replaced.
            var resValue = valueResolver(key);

            lock (this)
            {
                if (!dic.ContainsKey(id))
                {
                    if (sizeCountingMethod != null)
                    {
                        // Example: a 10-character id and a value sized 1000 give (20 + 1000) *
                        // 1.01 = 1030.2.
                        var i = (id.Length * 2 + sizeCountingMethod(resValue)) * 1.01; //binary + overhead
                        if (totalSize + i > maxSize)
                        {
                            // Eviction drops every entry, and the total restarts at the new
                            // entry's size.
                            dic.Clear();
                            totalSize = i;
                        }
                        else
                        {
                            totalSize += i;
                        }
                    }
                        
                    dic.Add(id, resValue);
                }
            }
            return resValue;
        }
        
    }
}
