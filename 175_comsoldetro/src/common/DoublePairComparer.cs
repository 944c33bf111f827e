namespace com.soldetro.common {

    using com.soldetro.util;

    /// <summary>
    /// Sorts pairs by their first object, a double value.
    /// </summary>
    public class DoublePairComparer : java.lang.Object, java.util.Comparator {

        /// <summary>
        /// </summary>
        /// <param name="obj1"> The first object to compare </param>
        /// <param name="obj2"> The second object to compare
        /// </param>
        public virtual int compare(object obj1, object obj2) {
            double first = (double) ((java.lang.Double)
                                  ((TSConstPair)(TSPair)obj1).getFirstObject()).doubleValue();
            double second = (double) ((java.lang.Double)
                                  ((TSConstPair)(TSPair)obj2).getFirstObject()).doubleValue();

            // Pairs must hold a java.lang.Double first; anything else throws. NaN compares equal
            // to everything.
            if (first < second) {
                return -1;
            } else if (first > second) {
                return 1;
            }
            return 0;
        }

        bool java.util.Comparator.equals(object a) {
            return java.lang.Object.instancehelper_equals((object)this, a);
        }
    }
}
