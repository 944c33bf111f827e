/*
 * Priority queue of integer items under integer keys, with one list per key, where PopMin returns
 * the first item of the lowest non-empty list. Insert files an item and records its key in
 * bucketOf, Move pulls the item from that recorded list before reinserting it, and PopMin walks
 * minBucket upward past empty lists. Subclasses supply each list through CreateBucket the first
 * time a key is used.
 */
using com.soldetro.util;
using java.lang;

namespace com.soldetro.common
{
    public abstract class BucketQueue : java.lang.Object
    {
        private int capacity;
        internal int maxBucket;
        private int minBucket;
        /// <summary>
        /// bucketOf is indexed by item and buckets by key, so both items and keys must lie below
        /// capacity.
        /// </summary>
        private int[] bucketOf;
        private TSNoDuplicateList[] buckets;

        public BucketQueue(int capacity)
        {
            this.minBucket = 0;
            this.capacity = capacity;
            this.buckets = new TSNoDuplicateList[this.capacity];
            this.bucketOf = new int[this.capacity];
            this.maxBucket = 0;
        }

        protected internal abstract TSNoDuplicateList CreateBucket(int index);

        public virtual void Insert(int item, int bucket)
        {
            TSNoDuplicateList list = GetBucket(bucket);
            list.add(new Integer(item));
            bucketOf[item] = bucket;
        }

        private TSNoDuplicateList GetBucket(int bucket)
        {
            if (buckets[bucket] == null)
            {
                buckets[bucket] = CreateBucket(bucket);
                maxBucket = System.Math.Max(maxBucket + 1, bucket);
            }
            return buckets[bucket];
        }

        public virtual void Move(int item, int bucket)
        {
            buckets[bucketOf[item]].remove(new Integer(item));
            Insert(item, bucket);
            // Lowering minBucket lets PopMin see an item that was moved below its scan point.
            if (bucket < minBucket)
            {
                minBucket = bucket;
            }
        }

        public virtual int PopMin()
        {
            while (minBucket < maxBucket && (buckets[minBucket] == null || buckets[minBucket].isEmpty()))
            {
                minBucket++;
            }
            return ((Integer)buckets[minBucket].removeFirst()).intValue();
        }
    }
}
