/*
 * WeakHashMap with a default capacity of 16 and a load factor of 0.75.
 */
namespace com.soldetro.common
{
    public class WeakCacheMap : java.util.WeakHashMap
    {
        protected internal const int DefaultCapacity = 16;

        protected internal const float DefaultLoadFactor = 0.75f;

        private const long serialVersionUID = 1L;

        /// <summary>
        /// The given capacity passes through BoundedMap.ComputeThreshold before it reaches the base
        /// map, and the one-argument constructor goes the same way; the no-argument one does not.
        /// </summary>
        public WeakCacheMap(int initialCapacity, float loadFactor) : base(BoundedMap.ComputeThreshold(initialCapacity, loadFactor), loadFactor)
        {
        }

        public WeakCacheMap() : base(DefaultCapacity, DefaultLoadFactor)
        {
        }

        public WeakCacheMap(int initialCapacity) : this(initialCapacity, DefaultLoadFactor)
        {
        }
    }
}
