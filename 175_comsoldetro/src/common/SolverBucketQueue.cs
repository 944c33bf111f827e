/*
 * Bucket queue for SparseSolver's degree ordering; each key gets a fresh TSNoDuplicateList,
 * whatever its index.
 */
using com.soldetro.util;

namespace com.soldetro.common
{
    internal class SolverBucketQueue : BucketQueue
    {
        internal SolverBucketQueue(int capacity) : base(capacity)
        {
        }

        protected internal override TSNoDuplicateList CreateBucket(int index)
        {
            return new TSNoDuplicateList(16);
        }
    }
}
